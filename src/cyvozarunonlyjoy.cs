/*
 * Moves a player character from an on-screen joystick knob and a hold-to-run button, and drains or
 * refills an energy slider as it goes. Update claims a touch on the knob's GUITexture and tracks
 * that finger by fingerId. For each tracked frame it calls moveJoyStick, which clamps the knob and
 * picks a speed multiplier and a walk or run clip; moveHorseWithRotation then turns and moves the
 * CharacterController. The run button's touch-down and touch-up events set isrunning and reduce,
 * which both the energy code and the speed choice read. Start must run first, since it finds the
 * slider, the audio script and the controller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class cyvozarunonlyjoy: MonoBehaviour {

    public Transform player; // the player object
    private CharacterController controller;
    public GameObject MainCamera, runButton;
    /// <summary>
    /// Multiplier on playerSpeed that moveJoyStick sets each frame: -0.5 backward, 1 walking, 3
    /// running. Its sign also reverses the turn direction in moveHorseWithRotation.
    /// </summary>
    private float speed = 1.0f;
    public float playerSpeed = 0.5f;
    public float maxJoyDelta = 0.05f;
    /// <summary>
    /// Index of the tracked touch in this frame's Input touches, or -1 when there is none. Touch
    /// indices can shift between frames, so Update looks it up again from fingerId.
    /// </summary>
    private int touchToWatch = -1;
    private int fingerId = -1;
    private bool isMovingBackWard;
    /// <summary>
    /// Knob rest position, taken from the transform in Start. moveJoyStick compares it with touch
    /// positions divided by screen size, so it uses the same 0 to 1 screen fractions.
    /// </summary>
    private Vector3 joystickOrigionalpos;
    private Vector3 joyDelta;
    public Slider slider;
    private Transform joyTrans;
    public bool reduce;
    public bool isJoyStickTouched;
    public bool isrunning;
    private float distanceSpeed;
    /// <summary>
    /// Inspector value of playerSpeed, saved so that each joystick step can undo the raise to 7
    /// that running applies.
    /// </summary>
    private float walkSpeed;
    public GameObject AttackButton;
    /// <summary>
    /// Index into the clip arrays. runIdleAnim cycles it between 1 and 2, the run button sets 2,
    /// and release or empty energy sets 1.
    /// </summary>
    private int animIndex = 1;
    private string[] AnimationClipsIdle;
    private string[] AnimationClipsWalk;
    private AudioListenerScript mAudioScript;

    public bool isWallAppear;
    // Use this for initialization
    void Start() {
        // The inspector slider is replaced by the object named Slider_Energy and made
        // non-interactive so touches cannot drag it.
        slider = GameObject.Find("Slider_Energy").GetComponent<Slider>();
        slider.interactable = false;
        joyTrans = transform;
        // Captured before any touch moves the knob, so every reset returns to this point.
        joystickOrigionalpos = transform.position;
        walkSpeed = playerSpeed;
        controller = player.gameObject.GetComponent<CharacterController>();
        AnimationClipsIdle = new string[] { "Lion_Idle", "Lion_Idle", "Lion_Idle" };
        AnimationClipsWalk = new string[] { "Lion_Walk", "Lion_Walk", "Lion_Run" };
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        controller = player.GetComponent<CharacterController>();
        mAudioScript.playMusic(-1);
        if (runButton != null)
        {
            // Holding the run button calls runactive and releasing it calls runUpactive; with no
            // runButton assigned, neither handler is bound.
            runButton.GetComponent<DialogButton>().TouchDown_Click_Event += runactive;
            runButton.GetComponent<DialogButton>().TouchUp_Click_Event += runUpactive;
        }
    }

    // Update is called once per frame
    void Update() {

        // Energy changes by 0.0021 each frame, not scaled by time. The Slider keeps its value
        // within its range, so a full bar of 1 empties in about 476 frames of running.
        if (!reduce)
        {
            slider.value = slider.value + 0.0021f;
        }

        if (reduce)
        {
            slider.value = slider.value - 0.0021f;
        }
        // Empty energy ends the drain and switches back to refilling, even while the button is
        // still held.
        if(slider.value<=0)
        {
            animIndex = 1;
            reduce = false;
        }


        // While the run button is hidden, running is cancelled again every frame.
        if (!runButton.activeSelf)
        {
            runFalseCheck();
        }
        
       
        if (!StaticVariables.game_Pause)
        {


            // The knob is claimed by the first touch whose position falls inside the GUITexture;
            // fingerId keeps that finger, and touchToWatch its touch index, found again each frame.
            if (Input.touchCount > 0 && !isJoyStickTouched)
            {
                //get joystick knob
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (GetComponent<GUITexture>() != null)
                    {
                        if (GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
                        {
                            isJoyStickTouched = true;
                            touchToWatch = i;
                            fingerId = Input.GetTouch(i).fingerId;
                            break;
                        }
                    }
                }
            }
            else if (Input.touchCount == 0 && isJoyStickTouched)
            {
                //reset
                isJoyStickTouched = false;
                // All fingers have lifted, so the knob returns to rest and the idle clip plays.
                joyTrans.position = joystickOrigionalpos;
                touchToWatch = -1;
                runIdleAnim();
                print("JoystickTouch");
            }



            if (isJoyStickTouched && Input.touchCount > 0)
            {
                // Cleared first so that a lifted finger leaves -1 and the else branch below
                // releases the knob.
                touchToWatch = -1;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).fingerId == fingerId)
                        touchToWatch = i;
                }

                //track touch position with joystick; it lets go once its finger has lifted

                if(touchToWatch >= 0 && Input.GetTouch(0).position.x<Screen.width)
                {
                // The knob is placed after moveJoyStick returns, so its backward test, which reads
                // joyTrans.position, sees the previous frame's knob.
                joyTrans.position = moveJoyStick();
                moveHorseWithRotation();
                }
                else
                {
                    isJoyStickTouched=false;
                     joyTrans.position=joystickOrigionalpos;
                     runIdleAnim();
                }
            }

        }
    }

    Vector3 moveJoyStick()
    {
        //get joy delta within clamped magnitude
        float xPos = Input.GetTouch(touchToWatch).position.x / Screen.width;
        float yPos = Input.GetTouch(touchToWatch).position.y / Screen.height;
        // Example: with origin (0.1, 0.1) and a touch at 20% of width and 10% of height, the
        // offset (0.1, 0) is clamped to length 0.05. joyCenter becomes (0.15, 0.1), joyDelta.z is
        // 0.05 and distanceSpeed is 0.05, which selects forward walking.
        Vector3 joyCenter = Vector3.ClampMagnitude(new Vector3(xPos - joystickOrigionalpos.x, yPos - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;


        // The rightward offset becomes the z turn input; moveHorseWithRotation reads only z.
        joyDelta = new Vector3(-1 * (joyCenter.y - joystickOrigionalpos.y), 0, joyCenter.x - joystickOrigionalpos.x);



        distanceSpeed = Vector3.Distance(joyCenter, joystickOrigionalpos);

        // A knob held below 0.11 of the screen height counts as pulling back.
        if (joyTrans.position.y < 0.11)
        {
            isMovingBackWard = true;
        }
        else
        {
            isMovingBackWard = false;
        }

        if(!isJoyStickTouched)
        {
            reduce = false;
        }


        // A small pull back walks backward at half speed; low energy (0.05 or less) forces
        // walking; running at speed 3 needs the run flag, forward stick and runvoice at 0.
        // Each step starts at the scene's walking speed; running raises it to 7.
        playerSpeed = walkSpeed;
        if (distanceSpeed < 0.04 && isMovingBackWard && !isrunning)
        {


            speed = -0.5f;
            print("coming back");
            runWalkAnim(0);

        }
        else if(slider.value<=0.05f)
        {
           // This case is checked before the forward and run cases, so at 0.05 energy or less
           // running is switched off and the player walks at speed 1 even with the button held.
           isrunning=false;
            speed = 1.0f;
            runWalkAnim(1);
        }
        else if (distanceSpeed >= 0.04 && !isMovingBackWard && !isrunning)
        {
            speed = 1.0f;
            runWalkAnim(1);
        }

        else if (isrunning && !isMovingBackWard && StaticVariables.runvoice==0 )
        {
            mAudioScript.playMusic(100);
            speed = 3.0f;
            runWalkAnim(2);
        }
        // When none of the four cases matches, speed and the playing clip keep their previous
        // values.
        return joyCenter;
    }


    public void runFalseCheck()
    {
      
        reduce = false;
        isrunning = false;
        animIndex = 1;
    }


    /// <summary>
    /// Plays the idle clip for the current index, then steps the index 1 to 2 to 1; every idle
    /// entry names the same clip.
    /// </summary>
    public void runIdleAnim()
    {
        mAudioScript.playMusic(-100);
        player.GetComponent<Animation>().Play(AnimationClipsIdle[animIndex]);
        animIndex++;
        if(animIndex>2)
        {
            animIndex = 1;
        }
    }
   public void runWalkAnim(int animIndexX)
    {
        if (animIndexX == 1)
        {
            mAudioScript.playMusic(-100);
            player.GetComponent<Animation>()["Lion_Walk"].speed = 1.0f;
            player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);
        }
        else if (animIndexX == 2 && isrunning)
        {

            // Both the run clip and the raise to 7 require isrunning, so a cancelled run changes
            // nothing here.
            playerSpeed = 7.0f;
            player.GetComponent<Animation>()["Lion_Run"].speed = 1.0f;
            player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);
        }
    }

    public void runactive(GameObject sender)
    {
        
        reduce = true;
        isrunning = true;
        animIndex = 2;
    }

    public void runUpactive(GameObject sender)
    {
       
        reduce = false;
        isrunning = false;
        animIndex = 1;
    }
       
   
    /// <summary>
    /// After 20 seconds of scaled time, swaps the camera's blur filter for the dream distortion
    /// filter; tiredup turns that distortion off after one second.
    /// </summary>
    IEnumerator tired()
    {

        yield return new WaitForSeconds(20f);
        MainCamera.GetComponent<CameraFilterPack_Blur_Focus>().enabled = false;
        MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2>().enabled = true;
    }

    IEnumerator tiredup()
    {

        yield return new WaitForSeconds(1f);
        MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2>().enabled = false;

    }


    public void moveHorseWithRotation()
    {
            // The turn is joyDelta.z times speed times 10 degrees per frame. A full 0.05 rightward
            // pull turns 0.5 degrees when walking and 1.5 when running, and the direction reverses
            // when backing up.
            player.Rotate(player.up * joyDelta.z * speed * 10);

       
       
        if (isMovingBackWard) {

            // Moves along the player's forward axis by deltaTime times playerSpeed times speed; a
            // negative speed makes this a backward step. CharacterController.Move applies
            // collisions.
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));

        }
        else {

            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
        }
    }

}
