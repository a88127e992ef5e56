/*
 * Runs a level's rules and HUD. Start resets the shared statics and hooks up the pause and camera
 * buttons. Update runs every frame: it copies the kill count to the HUD, hides or shows the
 * controls depending on which panels are open or whether the attack clip is playing, checks for a
 * win or a loss, and counts the timer down. A win waits out the attack clip in WaitAttackAnim and
 * then shows the success panel; it may also raise the stored unlocked level. A loss reaches
 * WaitForDeathAnim three seconds later, which freezes time and shows the fail panel.
 * Time.timeScale is the shared pause state: pausing and losing set it to 0, and PauseMenuButtons
 * sets it back to 1.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
public class MainScript : MonoBehaviour
{
		public GameObject ObjSuccess;

		public GameObject ObjFail;

		public GameObject PauseButton, PauseObject, Bars, Buttons;

		public GameObject Player;

		public GameObject AttackButton;

		public GameObject Objective;

		public GameObject Controls, Skip;

		AudioListenerScript mAudioScript;

		/// <summary>
		/// Number of kills the level requires; the win test passes once
		/// StaticVariables.NoofAnimalsDied reaches it.
		/// </summary>
		public int DeerDied;  

		/// <summary>
		/// Seconds left, counted down in Update and clamped at 0.
		/// </summary>
		public float TargetTime;

		public TextMesh TimeText;

		public TextMesh NoDeerDied;

		/// <summary>
		/// Both flags make their block run once, because Update keeps firing the end checks on
		/// every later frame.
		/// </summary>
		bool onetimeDie = true;

		bool onetimeSound = true;

		/// <summary>
		/// Set on winning; it stops the countdown.
		/// </summary>
		bool TimePause;

		public GameObject changeCameraToFace;
		public GameObject changeCameraView;
		public GameObject pivot;

		public Camera mainCamera;
		public Camera faceCamera;
		
		void  Start ()
		{
		
				// Pausing and losing leave timeScale at 0, and PauseMenuButtons' restart reloads
				// the scene without resetting it, so Start restores normal time here.
				Time.timeScale = 1;

				StaticVariables.resetValues ();

				mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();

				mAudioScript.playMusic (-1);

				PauseButton.GetComponent<DialogButton> ().TouchDown_Click_Event += pauseButtonClickListener;
				PauseButton.GetComponent<DialogButton> ().TouchUp_Click_Event += pauseButtonUpClickListener;


				changeCameraToFace.GetComponent<DialogButton> ().TouchDown_Click_Event += changeCameraDownClickListener;
				changeCameraToFace.GetComponent<DialogButton> ().TouchUp_Click_Event += changeCameraUpClickListener;
				
				changeCameraView.GetComponent<DialogButton> ().TouchDown_Click_Event += changeCameraViewDownClickListener;
				changeCameraView.GetComponent<DialogButton> ().TouchUp_Click_Event += changeCameraViewUpClickListener;

		}

		public void  pauseButtonClickListener (GameObject Sender)
		{

				mAudioScript.playButtonClickSound ();
				mAudioScript.playMusic (-100);
		}

		/// <summary>
		/// Pausing happens on release: time stops and the pause panel opens. Update still runs at
		/// timeScale 0, so it hides the HUD on the next frame.
		/// </summary>
		public void  pauseButtonUpClickListener (GameObject Sender)
		{

				Time.timeScale = 0;
				PauseObject.SetActive (true);
				mAudioScript.playMusic (-100);
		}

		public void changeCameraDownClickListener (GameObject Sender)
		{
				mAudioScript.playButtonClickSound ();
		}

		public void changeCameraUpClickListener (GameObject Sender)
		{

				// Keeps only the yaw and adds a quarter turn, so 270 becomes 360, the same facing
				// as 0; the x and z angles are reset to 0.
				pivot.transform.eulerAngles = new Vector3 (0, pivot.transform.eulerAngles.y + 90, 0);
		
		}
	
		public void changeCameraViewDownClickListener (GameObject Sender)
		{
				mAudioScript.playButtonClickSound ();
		}
	
		public void changeCameraViewUpClickListener (GameObject Sender)
		{
				// Swaps which camera is enabled, so after each press exactly one of the two is on.
				if (mainCamera.enabled) {

						mainCamera.enabled = false;
						faceCamera.enabled = true;
				} else {

						mainCamera.enabled = true;
						faceCamera.enabled = false;
				}
		}

		void  Update ()
		{
				NoDeerDied.text = StaticVariables.NoofAnimalsDied.ToString ();
				// Any open panel, the attack clip or the skip object hides the controls, radar and
				// camera buttons. This runs every frame, so closing the panel brings them back on
				// the next frame.
				if (PauseObject.activeInHierarchy || Objective.activeInHierarchy || ObjSuccess.activeInHierarchy || ObjFail.activeInHierarchy || Player.GetComponent<Animation> ().IsPlaying ("attack") || Skip.activeInHierarchy) {
						Player.GetComponent<RadarSystem> ().enabled = false;
						Controls.SetActive (false);
						AttackButton.SetActive (false);
						PauseButton.SetActive (false);  
						Bars.SetActive (false);

						changeCameraToFace.SetActive (false);
						changeCameraView.SetActive (false);
				} else if (!PauseObject.activeInHierarchy || !Objective.activeInHierarchy || !ObjSuccess.activeInHierarchy || !ObjFail.activeInHierarchy || !Player.GetComponent<Animation> ().IsPlaying ("attack") || !Skip.activeInHierarchy) {
						Player.GetComponent<RadarSystem> ().enabled = true;
						Bars.SetActive (true);
						Controls.SetActive (true);
						AttackButton.SetActive (true);
						PauseButton.SetActive (true);

						changeCameraToFace.SetActive (true);
						changeCameraView.SetActive (true);

				}

				// Win test: the player is alive, has at least DeerDied kills, and has time left.
				// For example, DeerDied 3 with 3 kills and 10 s left passes.
				if ((StaticVariables.mHealth > 0 && DeerDied <= StaticVariables.NoofAnimalsDied && TargetTime > 0)) {
						TimePause = true;

						// Unlocks the next level, capped at 9 and never lowering the stored value.
						// SelectedLevel 3 gives 4, which is written only if UnlockedLevels is
						// below 4.
						int unlocked_levels = PlayerPrefs.GetInt ("SelectedLevel") + 1;

						int last_unlocked_level = PlayerPrefs.GetInt ("UnlockedLevels");

						if (unlocked_levels <= 9 && last_unlocked_level < unlocked_levels) {

								PlayerPrefs.SetInt ("UnlockedLevels", unlocked_levels);
						}

						// Runs on every frame the win test holds, since TimePause freezes
						// TargetTime; onetimeSound keeps the success sound and the music change to
						// a single play.
						StartCoroutine (WaitAttackAnim ());
				}
		
				// Loss: time ran out short of the kill target, or health is gone; a health loss
				// also plays the die clip once.
				if ((DeerDied > StaticVariables.NoofAnimalsDied && TargetTime <= 0) || StaticVariables.mHealth <= 0) {

						mAudioScript.playMusic (4);

						if (StaticVariables.mHealth <= 0 && onetimeDie) {
								
								onetimeDie = false;
								mAudioScript.playMusic (5);
								Player.GetComponent<Animation> ().Play ("die");
						}
			
						// Invoke counts scaled time, so WaitForDeathAnim runs three game seconds
						// later.
						Invoke ("WaitForDeathAnim", 3f);
			
				}

				// The clock stops while the success, pause or objective panel is open or the
				// attack clip plays. Time.deltaTime is already 0 while timeScale is 0.
				if (!ObjSuccess.activeInHierarchy && !PauseObject.activeInHierarchy && !Objective.activeInHierarchy && !Player.GetComponent<Animation> ().IsPlaying ("attack")) {
						if (!TimePause)
								TargetTime -= Time.deltaTime;
						if (TargetTime < 0) {
								TargetTime = 0;
						}

						TimeText.text = ToMinutesAndSeconds (TargetTime);
				}
		}
	
		IEnumerator WaitAttackAnim ()
		{

				// Waits for the attack clip's length so the win panel appears after the final
				// strike finishes; WaitForSeconds follows timeScale.
				yield return new WaitForSeconds (Player.GetComponent<Animation> () ["attack"].length);

				GameObject.Find ("HudCamera").GetComponent<AudioSource> ().Stop ();

				if (onetimeSound) {
						onetimeSound = false;
						if (StaticVariables.soundsEnabled) {

								GameObject.Find ("LevelSuccess").GetComponent<AudioSource> ().Play ();
						}

						mAudioScript.playMusic (-100);

				}

				ObjSuccess.SetActive (true);
		}

		void  WaitForDeathAnim ()
		{

				mAudioScript.playMusic (-100);

				GameObject.Find ("HudCamera").GetComponent<AudioSource> ().Stop ();

				if (onetimeSound) {
						onetimeSound = false;

						if (StaticVariables.soundsEnabled) {
								GameObject.Find ("LevelFail").GetComponent<AudioSource> ().Play ();
						}
				}

				// Freezing time stops the countdown and all scaled waits until timeScale is set
				// back to 1 or the scene reloads.
				Time.timeScale = 0;

				ObjFail.SetActive (true);

		}

		/// <summary>
		/// Gives minutes and seconds, e.g. 125.7 becomes "02:05".
		/// </summary>
		string ToMinutesAndSeconds (float seconds)
		{
				var t = seconds % 60;
				var m = (int)seconds / 60;

				return string.Format ("{0}:{1}", ToDualDigit (m), ToDualDigit ((int)t));
		}

		/// <summary>
		/// Spoken form: 90 gives "01 Min, 30 Sec", while whole minutes drop the seconds part.
		/// </summary>
		string ToMinutesSeconds (float seconds)
		{
				var t = seconds % 60;
				var m = (int)seconds / 60;

				if (!ToDualDigit ((int)t).Equals ("00")) {
						return string.Format ("{0} Min, {1} Sec", ToDualDigit (m), ToDualDigit ((int)t));
				} else {
						return string.Format ("{0} Mintues", ToDualDigit (m));
				}
		}
	
		/// <summary>
		/// Pads one-digit values: 5 gives "05", 12 stays "12".
		/// </summary>
		string ToDualDigit (int value)
		{

				if (value < 10) {

						return "0" + value;
				}

				return string.Empty + value;

		}
}
