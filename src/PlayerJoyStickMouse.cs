/*
 * Moves the player from an on-screen stick, driven by touch on Android and iOS and by the mouse
 * elsewhere. Update decides each frame whether the stick is held. While it is, moveJoyStick turns
 * the pointer into a clamped offset, picks one of three speeds and sets the run clip's playback
 * rate, and moveHorseWithRotation turns and moves the CharacterController. Releasing the stick, or
 * moving past a quarter of the screen width, sends it back to rest and plays an idle clip. There
 * is no stamina bar; speed depends only on how far the stick is pushed.
 */
using UnityEngine;
public class PlayerJoyStickMouse : MonoBehaviour
{
    public Transform player;

    private float speed = 1;

    public float playerSpeed = 0.5f;

    public float maxJoyDelta = 0.05f;

    private CharacterController controller;
    
    /// <summary>
    /// Idle clip index; runIdleAnim cycles it through 1 and 2.
    /// </summary>
    public int animIndex = 1;

    public bool isMovingBackWard = false;
    public GameObject MainCamera;
    
    Vector3 joystickOrigionalpos;

    Vector3 joyDelta;
    Transform joyTrans;
    public bool isJoyStickTouched = false;
    float distanceSpeed;


    /// <summary>
    /// Start reassigns both arrays, so any values set on these public fields in the inspector are
    /// replaced.
    /// </summary>
    public string[] AnimationClipsIdle = new string[] { "Lion_Idle", "Lion_Idle", "Lion_Idle" };

    public string[] AnimationClipsWalk = new string[] { "Lion_Run", "Lion_Run", "Lion_Run" };

    Vector3 TouchPosition;
    
    AudioListenerScript mAudioScript;
    
    void Start()
    {
        joyTrans = transform;
        joystickOrigionalpos = transform.position;
        controller = player.gameObject.GetComponent<CharacterController>();
        AnimationClipsIdle = new string[] { "Lion_Idle", "Lion_Idle", "Lion_Idle" };

        AnimationClipsWalk = new string[] { "Lion_Run", "Lion_Run", "Lion_Run" };
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();

        controller = player.GetComponent<CharacterController>();
    }

    /// <summary>
    /// Finger holding the stick; set to -1 after it lifts.
    /// </summary>
    private int fingerId;

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Reset each frame, so on touch devices the stick counts as held only while some touch
            // lies over its GUITexture in this frame. The first such touch wins and supplies
            // TouchPosition.
            isJoyStickTouched = false;
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (!(GetComponent<GUITexture>() == null))
                {                    
                    if (GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !isJoyStickTouched)
                    {
                        TouchPosition = Input.GetTouch(i).position;
                        isJoyStickTouched = true;
                        fingerId = Input.GetTouch(i).fingerId;
                    }
                }

                // When the stick's finger lifts, the stick goes back to rest and idle plays; a
                // later touch in the same loop can still mark it held.
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (Input.GetTouch(i).fingerId == fingerId)
                    {
                        isJoyStickTouched = false;
                        joyTrans.position = joystickOrigionalpos;
                        fingerId = -1;
                        runIdleAnim();

                        print("JoystickTouch");
                    }
                }
            }
        }
        else
        {

            // On the mouse path, the stick is marked held only on the frame the button is pressed
            // over the texture, and stays held until the button comes up, wherever the cursor
            // moves.
            if (Input.GetMouseButtonDown(0))
            {
                if (!(GetComponent<GUITexture>() == null) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
                {
                    isJoyStickTouched = true;
                }
            }

            else if (Input.GetMouseButtonUp(0))
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;                
                runIdleAnim();
            }
        }

        if (isJoyStickTouched)
        {
            // Past a quarter of the screen width the stick is released; on touch devices the
            // stick's own touch is tested, as the mouse position may follow another finger.
            if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ? TouchPosition.x : Input.mousePosition.x) < Screen.width / 4)
            {
                joyTrans.position = moveJoyStick();
                moveHorseWithRotation();
            }
            else
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;
                runIdleAnim();
            }
        }
    }



    Vector3 moveJoyStick()
    {
        float inputX = Input.mousePosition.x / Screen.width;
        float inputY = Input.mousePosition.y / Screen.height;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            inputX = TouchPosition.x / Screen.width;
            inputY = TouchPosition.y / Screen.height;
        }
        // Because z is 0, the clamped offset's length equals distanceSpeed. With the default
        // maxJoyDelta of 0.05, distanceSpeed never exceeds 0.05, so the fastest tier below needs a
        // larger maxJoyDelta.
        Vector3 joyCenter = Vector3.ClampMagnitude(new Vector3(inputX - joystickOrigionalpos.x, inputY - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;

        joyDelta = new Vector3(-1.0F * (joyCenter.y - joystickOrigionalpos.y), 0, joyCenter.x - joystickOrigionalpos.x);
        distanceSpeed = Vector3.Distance(joyCenter, joystickOrigionalpos);

        // Reads the stick's position from the previous frame, since the new joyCenter is assigned
        // only after this method returns; a height below 0.11 counts as pulling back.
        if (joyTrans.position.y < 0.11)
        {

            isMovingBackWard = true;

        }
        else
        {

            isMovingBackWard = false;
        }

        // There are three tiers. Below 0.04, or when pulled back, the player reverses at half
        // speed. From 0.04 to 0.07 it walks at speed 1. Above 0.07 it runs at speed 3 with the
        // clip five times faster. A distanceSpeed of 0.045, for example, walks.
        if (distanceSpeed < 0.04 || isMovingBackWard)
        {
            speed = -0.5f;
            print("coming back");
            runWalkAnim(0);

        }
        else
        {
            if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07)
            {

                speed = 1.0f;

                runWalkAnim(0);
            }
            else if (distanceSpeed > 0.07)
            {

                mAudioScript.playMusic(100);

                speed = 3.0f;

                runWalkAnim(1);

            }
        }

        return joyCenter;
    }
    //End of JoyStickMovement
    public void runIdleAnim()
    {
        // Cycles animIndex 1, 2, 1, and so on over AnimationClipsIdle.
        mAudioScript.playMusic(-100);

        player.GetComponent<Animation>().Play(AnimationClipsIdle[animIndex]);
        animIndex++;
        if (animIndex > 2)
        {
            animIndex = 1;
        }

    }
    public void runWalkAnim(int animIndexX)
    {
        // With the default arrays, indexes 0 and 1 both select Lion_Run; only the playback rate
        // differs, 1 or 5.
        if (animIndexX == 1)
        {

            player.GetComponent<Animation>()["Lion_Run"].speed = 5f;


        }
        else
        {
            player.GetComponent<Animation>()["Lion_Run"].speed = 1f;
        }
        



        player.GetComponent<Animation>().Play(AnimationClipsWalk[animIndexX]);

    }
    public void moveHorseWithRotation()
    {
        // Turns joyDelta.z * speed * 10 degrees and steps deltaTime * playerSpeed * speed forward;
        // with speed -0.5, both the turn and the step go the other way.
        player.Rotate(player.up * joyDelta.z * speed * 10);

        if (isMovingBackWard)
        {
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
        }
        else
        {
            controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
        }
    }
}
