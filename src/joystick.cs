/*
 * Reads a touch joystick and steers one of the player characters through its CharacterController.
 * Start picks the character: with pl filled, a random index 0 to 4 goes into the static a and the
 * other four pl objects are hidden; otherwise a is 0. FixedUpdate tracks the finger that first
 * touched the joystick texture. moveJoyStick turns that finger's offset into a speed and an
 * animation, and moveHorseWithRotation turns and moves the character. Update drains a stamina
 * slider while running and refills it otherwise.
 */
using UnityEngine;
using System.Collections;

public class joystick : MonoBehaviour 
{

	public UnityEngine.UI.Slider slider; 
	public Transform[] player;
	public GameObject [] pl;
	/// <summary>
	/// Static index into player and pl, shared by every instance.
	/// </summary>
	static public int a=0;

	public bool isMovingBackWard;
	public bool isrunning;
	public bool reduce;
    private AudioScript mAudioScript;

	private Vector3 TouchPosition;
	private Vector3 joystickOrigionalpos;
	private Vector3 joyDelta;
	private Transform joyTrans;
	public static bool isJoyStickTouched;    
	private float distanceSpeed;
	public string[] AnimationClipsIdle;
	public string[] AnimationClipsWalk;

	private CharacterController controller;
	private CharacterController controller1;

	private int fingerId ;
	private int touchToWatch = -1;
	private float speed = 1f;

	public float playerSpeed = 1.5f;
	public float maxJoyDelta = 0.05f;
	public int animIndex = 1;

	void Start () 
	{
		// The branches index pl[0] to pl[4], so a non-empty pl needs at least five entries.
		if(pl.Length>0){
			
			a=Random.Range(0,5);
		
			if(a==0){
				pl[1].SetActive(false);
				pl[2].SetActive(false);
				pl[3].SetActive(false);
				pl[4].SetActive(false);

			}

			if(a==1){
				pl[0].SetActive(false);
				pl[2].SetActive(false);
				pl[3].SetActive(false);
				pl[4].SetActive(false);
				
			}

			if(a==2){
				pl[1].SetActive(false);
				pl[0].SetActive(false);
				pl[3].SetActive(false);
				pl[4].SetActive(false);
				
			}

			if(a==3){
				pl[1].SetActive(false);
				pl[0].SetActive(false);
				pl[2].SetActive(false);
				pl[4].SetActive(false);
				
			}

			if(a==4){
				pl[1].SetActive(false);
				pl[0].SetActive(false);
				pl[3].SetActive(false);
				pl[2].SetActive(false);
				
			}}else{a=0;
		}

		slider.interactable = false;
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		joyTrans = this.transform;
		joystickOrigionalpos = transform.position;
		controller1= player[a].transform.GetComponent<CharacterController> ();
		controller = player[a].gameObject.GetComponent<CharacterController>();
		// These assignments replace any inspector values; walk index 2 is "run2" and index 3 is
		// "Jump".
		AnimationClipsIdle = new string[]{"idle", "idle","idle","idle"};
		AnimationClipsWalk = new string[]{"walk", "walk","run2","Jump"};
		controller = player[a].GetComponent<CharacterController>();

	}
	
	void Update()
	{
	
		// While reduce is set the slider drains 0.003 per frame, otherwise it refills by 0.003.
		// Reaching 0 clears both flags, so running stops when it is empty.
		if (slider.value <= 0f) 
		{
			isrunning=false;
			reduce=false;

		}

		if (reduce) {
			isrunning=true;
			slider.value-=0.003f;

		}

		if (reduce == false) {
			isrunning=false;
			slider.value+=0.003f;
			
		}
	




		if (Input.GetKeyDown("z")) 
			
		{
			
			isrunning=true;
			reduce=true;
		}



		if (Input.GetKeyUp("z")) 
			
		{
			
		
			isrunning=false;
			reduce=false;
		}



	
		

	}

	void FixedUpdate()
	{
		// Takes the first touch over the joystick texture; fingerId keeps its finger and
		// touchToWatch its index, found again each step.
		if(Input.touchCount > 0 && !isJoyStickTouched)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				if(GetComponent<GUITexture>() != null)
				{
					if(GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
					{
						isJoyStickTouched = true;
						touchToWatch = i;
						fingerId = Input.GetTouch(i).fingerId;
						break;
					}
				}
			}
		}
		else if(Input.touchCount == 0 && isJoyStickTouched)
		{
			isJoyStickTouched = false;
			joyTrans.position = joystickOrigionalpos;
			touchToWatch = -1;
			runIdleAnim ();
			print("JoystickTouch");

		}

		if(isJoyStickTouched && Input.touchCount > 0)
		{
			touchToWatch = -1;
			for(int i = 0; i < Input.touchCount; i++)
			{
				if(Input.GetTouch(i).fingerId == fingerId)
					touchToWatch = i;
			}
			// Only the first touch is checked against the screen width; the stick lets go once
			// its finger has lifted.
			if (touchToWatch >= 0 && Input.GetTouch(0).position.x < Screen.width)
			{


				joyTrans.position = moveJoyStick();
				moveHorseWithRotation();

			}
			
			else

			{
				isJoyStickTouched = false;
				joyTrans.position = joystickOrigionalpos;
				runIdleAnim ();


			}
		}
	}
	
	Vector3 moveJoyStick()
	{
		// We need our touch position converted to Unity Coordinates
		float x = Input.GetTouch(touchToWatch).position.x / Screen.width;
		float y = Input.GetTouch(touchToWatch).position.y / Screen.height;
		// Clamp our magnitude within specified bounds
		Vector3 joyCenter = Vector3.ClampMagnitude(new Vector3(x - joystickOrigionalpos.x, y - joystickOrigionalpos.y, 0f), maxJoyDelta) + joystickOrigionalpos;
			
		// Used for Player Movement
		joyDelta = new Vector3(-1 * (joyCenter.y - joystickOrigionalpos.y), 0, joyCenter.x - joystickOrigionalpos.x);
		
		// Used for detecting joystick crossing radius/limit
		distanceSpeed=Vector3.Distance(joyCenter, joystickOrigionalpos);

		// Tests the puck position from the previous step, since joyTrans moves only after this
		// method returns; below 0.11 counts as backward.
		if (joyTrans.position.y < 0.11 && isJoyStickTouched) 
		{
		

			isMovingBackWard=true;

		} 

		else 
		{

			isMovingBackWard=false;

		}


		
		// Offsets under 0.04 also give speed -0.5, so a light push moves the character backward;
		// the clamp keeps distanceSpeed at or below maxJoyDelta.
		if (distanceSpeed < 0.04 || (isMovingBackWard&& isJoyStickTouched))
		{

			
		
			speed = -0.5f;

			print ("coming back");
			runWalkAnim(2);
			mAudioScript.playMusic(6);

			
			
		}
		
		else if (distanceSpeed>= 0.04 && distanceSpeed<=0.07 && !isrunning && isJoyStickTouched ) 
		{

			
						
			speed = 1f;
			
			runWalkAnim(0);
			mAudioScript.playMusic(6);
			
		
		
		
		
		}

		else if (isrunning && !isMovingBackWard&& isJoyStickTouched) 
		{

			// Reached only from 0.04 up and outside the backward zone, since the first branch
			// takes everything else.
			mAudioScript.playMusic(100);
			speed = 3f;
			runWalkAnim(1);
			mAudioScript.playMusic(7);
			mAudioScript.playMusic(7);
			
			
			
		}
		
		else if (distanceSpeed>0.07 && isJoyStickTouched)
		{
			
			
			
			speed = 1f;
			
			runWalkAnim(1);
			
		
		
		}
		
		//Return Joystick Puck Position
		return joyCenter;
	}
	
	public void runIdleAnim () 
	{
		// After each play animIndex advances 1, 2, 3 and wraps back to 1.
		player[a].GetComponent<Animation> ().Play (AnimationClipsIdle[animIndex]); 
		animIndex += 1;

		if (animIndex > 3) 
		{
			animIndex = 1;
		}


	}
	
	public void run () 
	{
		isrunning=true;
		reduce=true;
	}

	public void runup () 
	{
		isrunning = false;
		reduce = false;
	}
	
	/// <summary>
	/// Raises the CharacterController center to y 2 for the jump; the coroutine sets it back to 1
	/// after the "Jump" clip length.
	/// </summary>
	public void JumpButtonClickListener () 
	{
		speed = 5f;
		controller1.center= new Vector3(0,2,0);
		player[a].GetComponent<Animation> ().Stop(); 
		player[a].GetComponent<Animation> ().Play ("Jump");
		StartCoroutine(OnJumpAnimEnd_coRoutine());
	
	}
	
	IEnumerator OnJumpAnimEnd_coRoutine()
	{
		yield return new WaitForSeconds(player[a].GetComponent<Animation>()["Jump"].length);
		controller1.center= new Vector3(0,1f,0);
		yield return null;
	}
	
	public void runWalkAnim (int animIndexX) 
	{
		
		if (animIndexX==1) 
		{
			
			player[a].GetComponent<Animation>()["run"].speed =1f;
		}
		player[a].GetComponent<Animation>().Play (AnimationClipsWalk [animIndexX]);
	}

	public void moveHorseWithRotation () 
	{

		// With the origin at (0.15, 0.15) and a touch at (0.25, 0.15) in viewport units, the
		// offset clamps to 0.05, joyDelta.z is 0.05 and the character turns 1.5 degrees this step.
		player [a].Rotate (player [a].up * joyDelta.z * 30);



		if(isMovingBackWard)
		{
			// Steps along the character's forward axis; playerSpeed 1.5 times speed 1 over a
			// 0.02-second fixed step moves 0.03 units, and a negative speed steps backward.
			controller.Move(player[a].TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed *speed ));
		}
		else
		{
			controller.Move(player[a].TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed *speed ));
		}
		
	}


}
