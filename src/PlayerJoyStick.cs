/*
 * Drives the player from an on-screen stick that has a stamina bar. Update refills or drains the
 * Slider_Energy slider each frame and tracks the finger that first touched the stick's GUITexture.
 * While that finger holds the stick, Update calls moveJoyStick, which turns the touch into a
 * clamped stick offset and picks a speed and clip, and then moveHorseWithRotation, which turns and
 * moves the CharacterController. The run button sets isrunning and reduce, so running drains the
 * bar. An empty bar stops the drain, and a nearly empty one forces walking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerJoyStick : MonoBehaviour
{
		public Transform player;

		public float speed = 1;

		public GameObject runButton;

		public float playerSpeed = 0.5f;

		public float maxJoyDelta = 0.05f;

		public Slider slider;

		/// <summary>
		/// Index into the current touches for the stick's finger, or -1 when there is none;
		/// fingerId is the lasting identity used to find that finger again.
		/// </summary>
		private int touchToWatch = -1;

		private int fingerId = -1;
	
		private CharacterController controller;
	
		/// <summary>
		/// Next idle clip index; runIdleAnim cycles it through 1 and 2.
		/// </summary>
		int animIndex = 1;

		public GameObject MainCamera;
	
		bool isMovingBackWard;

		Vector3 joystickOrigionalpos;

		Vector3 joyDelta;
		Transform joyTrans;

		public bool reduce = false;

		public bool isJoyStickTouched;

		public bool isrunning;

		float distanceSpeed;

		/// <summary>
		/// The scene's walking speed, saved from playerSpeed at Start because sprinting overwrites
		/// playerSpeed.
		/// </summary>
		float walkSpeed;

		public GameObject AttackButton;

		string[] AnimationClipsIdle = new string[] { "idle", "idle", "idle" };

		string[] AnimationClipsWalk = new string[] { "walk", "walk", "run" };

		AudioListenerScript mAudioScript;

		public bool isWallAppear = false;
	
		void Start ()
		{

				slider = GameObject.Find ("Slider_Energy").GetComponent<Slider> ();

				slider.interactable = false;

				joyTrans = transform;
	
				joystickOrigionalpos = transform.position;

				walkSpeed = playerSpeed;

				controller = player.gameObject.GetComponent<CharacterController> ();

				mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();

				controller = player.GetComponent<CharacterController> ();

				mAudioScript.playMusic (-1);

				if (runButton != null) {
						runButton.GetComponent<DialogButton> ().TouchDown_Click_Event += runactive;
						runButton.GetComponent<DialogButton> ().TouchUp_Click_Event += runUpactive;
				}
	
		}
		
		void Update ()
		{

				// The bar moves 0.0021 per frame: up when not running, down while reduce is set.
				if (!reduce) {
						slider.value = slider.value + 0.0021f;

				}

				if (reduce) {
						slider.value = slider.value - 0.0021f;
				}

				// An empty bar ends the drain, so it starts refilling on the next frame, and the
				// idle cycle restarts at 1.
				if (slider.value <= 0) {
			         animIndex =1;
						reduce = false;
				}


				if (!StaticVariables.game_Pause) {

						// touchToWatch is the index of the stick's touch; it is found again each
						// frame by the fingerId, as indices shift when other touches come or go.
						if (Input.touchCount > 0 && !isJoyStickTouched) {
								for (int i=0; i<Input.touchCount; i++) {
										if (!(GetComponent<GUITexture>() == null) && GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position)) {
												isJoyStickTouched = true;
												touchToWatch = i;
												fingerId = Input.GetTouch (i).fingerId;
												break;
										}
								}
						}
						else if (Input.touchCount == 0 && isJoyStickTouched) {
								
								// All touches are gone: the stick returns to its rest position and
								// an idle clip plays.
								isJoyStickTouched = false;

										joyTrans.position = joystickOrigionalpos;

										touchToWatch = -1;
							
										runIdleAnim ();

										print ("JoystickTouch");
						}
			
						if (isJoyStickTouched) {
								touchToWatch = -1;
								// Looks the finger up by fingerId; if it is no longer down,
								// touchToWatch stays -1 and the stick is released below.
								for (int i=0; i<Input.touchCount; i++) {
										if (Input.GetTouch (i).fingerId == fingerId)
												touchToWatch = i;
								}
								if (Input.touchCount > 0) {
										// Touch 0 is tested here while touchToWatch is used to
										// move; once the stick's finger has lifted the stick lets go.
										if (touchToWatch >= 0 && (Input.GetTouch (0).position.x) < Screen.width ) {
												joyTrans.position = moveJoyStick ();
												moveHorseWithRotation ();
										} else {
												isJoyStickTouched = false;
												joyTrans.position = joystickOrigionalpos;
												runIdleAnim ();
										}

								}
						}
				}

		}

		Vector3 moveJoyStick ()
		{
				// Touch position as a fraction of screen size, compared with the stick's own
				// position as if both were in that same fraction-of-screen space.
				float inputX = Input.GetTouch (touchToWatch).position.x / Screen.width;
				float inputY = Input.GetTouch (touchToWatch).position.y / Screen.height;

				// The offset is clamped to maxJoyDelta. With the stick at (0.1, 0.1) and the touch
				// at (0.2, 0.1), the offset (0.1, 0) clamps to (0.05, 0), so joyCenter is (0.15,
				// 0.1), joyDelta.z is 0.05 and distanceSpeed is 0.05.
				Vector3 joyCenter = Vector3.ClampMagnitude (new Vector3 (inputX - joystickOrigionalpos.x, inputY - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;  

				joyDelta = new Vector3 (-1.0F * (joyCenter.y - joystickOrigionalpos.y), 0, joyCenter.x - joystickOrigionalpos.x);
				distanceSpeed = Vector3.Distance (joyCenter, joystickOrigionalpos);

				// Reads the stick's position from the previous frame, since the new joyCenter is
				// assigned only after this method returns; a height below 0.11 counts as pulling
				// back.
				if (joyTrans.position.y < 0.11) {

						isMovingBackWard = true;					

				} else {

						isMovingBackWard = false;
				}

				if (!isJoyStickTouched) {
						reduce = false;
				}

				// Each step starts at the scene's walking speed; sprinting raises it to 7 below.
				playerSpeed = walkSpeed;

				// A short pull-back while not running reverses at half speed. Index 0 matches
				// neither branch of runWalkAnim, so no new clip starts.
				if (distanceSpeed < 0.04 && isMovingBackWard && !isrunning) {
						speed = -0.5f;
						print ("coming back");
						runWalkAnim (0); 
			
				} else {

						// A nearly empty bar cancels running until the run button is pressed
						// again.
						if (slider.value <= 0.05f) {

					
								isrunning = false;
					
								speed = 1.0f;
					
								runWalkAnim (1);

						} else if (distanceSpeed >= 0.04 && !isMovingBackWard && !isrunning) {

								speed = 1.0f;
					
								runWalkAnim (1);
			

						} else if (isrunning && !isMovingBackWard) {

								mAudioScript.playMusic (100);


								// Running uses speed 2.5, and runWalkAnim sets playerSpeed to 7,
								// so the player covers 17.5 units per second.
								speed = 2.5f;
						
								runWalkAnim (2);
						}

				}

				// When no branch matches, as with a long pull-back while walking, speed keeps its
				// value from the last frame.
				return joyCenter;
		} //End of JoyStickMovement
	
		public void runIdleAnim ()
		{
				mAudioScript.playMusic (-100);

				// Plays index 1 or 2 of the idle clips and then advances the index, wrapping 2
				// back to 1.
				player.GetComponent<Animation> ().Play (AnimationClipsIdle [animIndex]);

				animIndex++;

				if (animIndex > 2) {
						animIndex = 1;
				}

		}
	
		public void runWalkAnim (int animIndexX)
		{
				if (animIndexX == 1) {

						mAudioScript.playMusic (-100);
						

						player.GetComponent<Animation> () ["walk"].speed = 1f;

						player.GetComponent<Animation> ().Play (AnimationClipsWalk [animIndexX]);

				} else if (animIndexX == 2 && isrunning) {

						// Sprinting sets playerSpeed to 7 for this step.
						playerSpeed = 7;

						player.GetComponent<Animation> () ["run"].speed = 1f;
					
						player.GetComponent<Animation> ().Play (AnimationClipsWalk [animIndexX]);

				}
		}

		public void runactive (GameObject sender)
		{
				reduce = true;

				isrunning = true;
		}

		public void runUpactive (GameObject sender)
		{
				reduce = false;

				isrunning = false;
		}

		/// <summary>
		/// Same effect as releasing the run button, for callers that have no sender.
		/// </summary>
		public void runFalseCheck ()
		{
				reduce = false;
		
				isrunning = false;
		}
	
		IEnumerator tired ()
		{
				yield return new WaitForSeconds (20);
			
				MainCamera.GetComponent<CameraFilterPack_Blur_Focus> ().enabled = false;
				MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2> ().enabled = true;
		}

		IEnumerator tiredup ()
		{
				yield return new WaitForSeconds (1);

				MainCamera.GetComponent<CameraFilterPack_Distortion_Dream2> ().enabled = false;
		}

		public void moveHorseWithRotation ()
		{
				// Turns by joyDelta.z * speed * 10 degrees per frame, which is 0.5 in the example
				// above, then steps forward by deltaTime * playerSpeed * speed. A negative speed
				// reverses both the turn and the step.
				player.Rotate (player.up * joyDelta.z * speed * 10);

				if (isMovingBackWard) {

						controller.Move (player.TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed * speed));

				} else {

						controller.Move (player.TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed * speed));
				}		
		}
}
