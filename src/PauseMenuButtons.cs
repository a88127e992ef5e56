/*
 * Handles the pause-menu and level-up buttons. The press handlers play the click sound. The
 * release handlers either load the main menu, reload the current scene, or hide a panel, show the
 * controls and set timeScale to 1 so play resumes.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour
{

	public GameObject MainMenuButton, restart, PauseObj, Controls, resume,levelup;

		AudioListenerScript mAudioScript;

		GameObject btnClick;
		void  Start ()
		{
				mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();
		}

		public void MainMenuClickListener ()
		{
				mAudioScript.playButtonClickSound ();
		}

		public void MainMenuUpClickListener ()
		{
		    ConsoliAds.Instance.ShowInterstitial(0);
				StaticVariables.score = 0;
				StaticVariables.game_Pause = false;
				Application.LoadLevel ("MainMenuScene");
		}

		public void restartClickListener ()
		{
				mAudioScript.playButtonClickSound ();
		}

		/// <summary>
		/// The reload restarts MainScript, whose Start sets timeScale to 1, so restart needs no
		/// time reset of its own.
		/// </summary>
		public void restartUpClickListener ()
		{
				StaticVariables.score = 0;

				StaticVariables.game_Pause = false;

				PauseObj.SetActive (false);
				Controls.SetActive (true);
				Application.LoadLevel (Application.loadedLevel);

		}

		public void resumeClickListener ()
		{
			PauseObj.SetActive(false);
			mAudioScript.playButtonClickSound ();
			Time.timeScale = 1;

		}

		public void levelupClickListener ()
		{

				levelup.SetActive (false);
				Controls.SetActive (true);

				Time.timeScale = 1;

				StaticVariables.game_Pause = false;

		}

		public void resumeUpClickListener ()
		{
				PauseObj.SetActive (false);
				Controls.SetActive (true);

				Time.timeScale = 1;

				StaticVariables.game_Pause = false;

		}
}
