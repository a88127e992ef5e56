/*
 * Turns an on-screen joystick into steering and forward or backward movement of a
 * CharacterController on the player, using touch on Android and iOS and the mouse elsewhere, and
 * plays walk, run and idle animations and music calls to match. Each Update refills or drains the
 * energy slider, reads the Z key, and then tracks the touch or click over the joystick texture.
 * While the joystick is held, moveJoyStick computes the knob point, the steering delta and the
 * speed factors, and moveHorseWithRotation applies them. playerSpeed and speed are shared state:
 * moveJoyStick and runWalkAnim rewrite them each frame before the move reads them.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerJoyStickMouse1 : MonoBehaviour
{
    
	public Transform  player;
	public bool isMovingBackWard;
	public GameObject MainCamera;
	/// <summary>
	/// Joystick rest position, taken from this object's transform in Start. Touch and mouse points
	/// are divided by the screen size so they can be compared with it.
	/// </summary>
	Vector3 joystickOrigionalpos;
	/// <summary>
	/// Steering delta set by moveJoyStick. Its z holds the knob's horizontal offset and drives the
	/// rotation.
	/// </summary>
	Vector3 joyDelta;
	Transform joyTrans;
	public bool isJoyStickTouched;
	public bool isrunning;
	float distanceSpeed;
	/// <summary>
	/// Inspector value of playerSpeed, captured in Start before runWalkAnim can overwrite
	/// playerSpeed.
	/// </summary>
	float walkSpeed;
	public string[] AnimationClipsIdle;
	public string[] AnimationClipsWalk;
	Vector3 TouchPosition; //touch Position taking
	CharacterController controller;
	/// <summary>
	/// Finger that grabbed the joystick. It becomes -1 after that touch ends, so an Ended phase
	/// from any other finger leaves the joystick held.
	/// </summary>
	int fingerId ; // fingerid
	public Slider slider;
	AudioListenerScript mAudioScript;
	
	float speed = 1.0f;
	public float playerSpeed = .5f;
	public float maxJoyDelta = .05f;
	/// <summary>
	/// Slot in the idle and walk clip arrays. runactive sets it to 2, runUpactive and empty energy
	/// set it to 1, and runIdleAnim cycles it between 1 and 2.
	/// </summary>
	public int animIndex = 1;
	public bool reduce = false;
	
	void Start()
	{
		// Horse Speed
		slider = GameObject.Find("Slider_Energy").GetComponent<Slider>();
		isrunning = false;
		joyTrans = transform;
		joystickOrigionalpos = transform.position;
		walkSpeed = playerSpeed;
		controller = player.gameObject.GetComponent<CharacterController>();
		
		// Character Animation
		AnimationClipsIdle = new string[] {"idle","idle","idle"};
		AnimationClipsWalk = new string[] {"walk","walk","run"};
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		MainCamera = GameObject.Find("MainCamera");
		mAudioScript.playMusic(-1);
		controller = player.GetComponent<CharacterController>();
		

	}
	
	void Update()
	{
		// Horse Speed
		if( !reduce )
		{
			// At 0.005 per frame the bar gains or loses 0.3 per second at 60 frames per second.
			// Unity's Slider clamps its value to its range, so the bar stops at either end.
			slider.value = slider.value + .005f;
		}
		if(reduce)
		{
			slider.value = slider.value -.005f;
		}
		// When energy runs out, the bar starts refilling, running ends and animIndex goes back to slot 1.
		if( slider.value <= 0 )
		{
			animIndex = 1;
			reduce = false;
			isrunning = false;
		}
		
		// GetKeyDown fires only in the frame of the press, so holding Z after energy runs out does
		// not restart running; the key must be pressed again.
		if(Input.GetKeyDown(KeyCode.Z) )
		{
			runactive();
		}
		else if(Input.GetKeyUp(KeyCode.Z))
		{
			
			runUpactive();
		}
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			// The flag is cleared every frame and set again only if some touch is over the
			// joystick texture. The first such touch wins, and its finger is remembered.
			isJoyStickTouched = false;
			for( int touchId = 0;touchId<Input.touchCount;touchId++)
			{
				// touch mobile code
				if( GetComponent<GUITexture>() != null )
				{	if( GetComponent<GUITexture>().HitTest( Input.GetTouch(touchId).position ) && !isJoyStickTouched )
					{
						TouchPosition = Input.GetTouch(touchId).position;
						isJoyStickTouched = true;
						fingerId = Input.GetTouch(touchId).fingerId;
					}
					
				}
				if(Input.GetTouch(touchId).phase == TouchPhase.Ended)
				{	if( Input.GetTouch(touchId).fingerId == fingerId)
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
		else if( Input.GetMouseButtonDown(0) )
		{
			// A mouse press over the texture grabs the joystick, which stays held across frames
			// until the button is released.
			if( GetComponent<GUITexture>() != null && GetComponent<GUITexture>().HitTest( Input.mousePosition ) )
			{
				isJoyStickTouched = true;
			}
		}
		else if( Input.GetMouseButtonUp(0) )
		{
			isJoyStickTouched = false;
			joyTrans.position = joystickOrigionalpos;
			runIdleAnim();
		}
		if( isJoyStickTouched )
		{
			// If the mouse x reaches the screen width, the joystick is released and idle plays.
			if( Input.mousePosition.x < Screen.width )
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
		
		
		
		float mPosX = Input.mousePosition.x/Screen.width;
		float mPosY = Input.mousePosition.y/Screen.height;
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{	mPosX = ( TouchPosition.x/Screen.width);
			mPosY = ( TouchPosition.y/Screen.height);
		}
		
		
		// The knob offset from the rest point is clamped to maxJoyDelta. With rest (0.1, 0.1) and
		// a touch at (0.2, 0.1), the offset (0.1, 0) becomes (0.05, 0), so JoypointCalc is (0.15,
		// 0.1), joyDelta.z is 0.05 and distanceSpeed is 0.05.
		Vector3 JoypointCalc= Vector3.ClampMagnitude( new Vector3(mPosX-joystickOrigionalpos.x, mPosY-joystickOrigionalpos.y, 0),maxJoyDelta)+joystickOrigionalpos;
		joyDelta = new Vector3(-1*(JoypointCalc.y-joystickOrigionalpos.y),0,JoypointCalc.x-joystickOrigionalpos.x);
		distanceSpeed = Vector3.Distance( JoypointCalc,joystickOrigionalpos);
		
		// This reads the knob position from the previous frame, because Update stores the returned
		// point only after this call.
		if( joyTrans.position.y < .11 )
		{
			isMovingBackWard = true;
		}
		else{
			isMovingBackWard = false;
		}
		// Horse Speed: each step starts at the scene's walking speed; running raises it to 9.
		playerSpeed = walkSpeed;
		// With the default maxJoyDelta of 0.05: under 0.04, or moving backward, gives speed -0.5;
		// 0.04 to 0.07 while walking gives 1; running takes the last branch. Beyond 0.07 while
		// walking, no branch matches and speed keeps its last value.
		if( distanceSpeed < .04 || isMovingBackWard)
		{
			isrunning = false;
			speed = -0.5f;
			print("coming back");
			runWalkAnim(1);
		}
		else if( distanceSpeed >= .04 && distanceSpeed <= .07 && isrunning == false)
		{
			speed = 1.0f;
		}
		else if( isrunning )
		{
			mAudioScript.playMusic(100);
			speed = 3.0f;
			runWalkAnim(2);
		}
		
		return JoypointCalc;
	}
	/// <summary>
	/// Plays the idle clip at animIndex, then steps the index: 1 becomes 2 and 2 wraps to 1, so
	/// repeated releases alternate between slots 1 and 2.
	/// </summary>
	public void runIdleAnim()
	{
		mAudioScript.playMusic(-100);
		player.GetComponent<Animation>().Play( AnimationClipsIdle[animIndex]);
		animIndex++;
		if( animIndex >2)
		{
		animIndex = 1;
		}
	}
	
	/// <summary>
	/// Slot 1 plays walk at normal rate. Slot 2 plays run at double rate and raises playerSpeed,
	/// but only while isrunning; otherwise it does nothing.
	/// </summary>
	public void runWalkAnim(int animIndexX)
	{
		if(animIndexX == 1)
		{
			mAudioScript.playMusic(-100);
			player.GetComponent<Animation>()["walk"].speed = 1.0f;
			player.GetComponent<Animation>().Play( AnimationClipsWalk[animIndexX]);
		}
		else if( animIndexX == 2)
		{
			if( isrunning )
			{
				// This sets the base speed to 9 for this step.
				playerSpeed = 9.0f;
				player.GetComponent<Animation>()["run"].speed = 2.0f;
				player.GetComponent<Animation>().Play( AnimationClipsWalk[animIndexX]);
			}
		}
	}
	
	/// <summary>
	/// Pressing Z starts draining energy, enables running and selects the run slot.
	/// </summary>
	public void runactive()
	{
		reduce = true;
		isrunning = true;
		animIndex = 2;
	}
	
	public void runUpactive()
	{
		reduce = false;
		isrunning = false;
		animIndex = 1;
		
	}
	
	public void moveHorseWithRotation()
	{
		
		// Transform.Rotate takes degrees: joyDelta.z 0.05 at speed 1 turns 1.5 degrees per frame.
		// A negative speed reverses the direction of the turn.
		player.Rotate(player.up * joyDelta.z* speed*30);
		// Distance per second is playerSpeed × speed. That is 0.5 × 1 = 0.5 units walking, 9 × 3 =
		// 27 running, and 0.5 × -0.5 = 0.25 units backward.
		if( isMovingBackWard )
		{
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed *speed));
		}
		else
		{
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed *speed));
		}
	}
}
