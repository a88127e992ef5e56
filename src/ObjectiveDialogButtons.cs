/*
 * Closes an objective dialog from its OK button. Touch-down plays the click sound; touch-up hides
 * the dialog and shows the controls and pause button again.
 */
using UnityEngine;

public class ObjectiveDialogButtons : MonoBehaviour
{

		public GameObject OK;

		public GameObject Controls;
	
		public GameObject objectiveDialog;

		public GameObject pauseButton;

		AudioListenerScript mAudioScript;
	
		GameObject btnClick;

		void  Start ()
		{

				mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();

				// With no OK button assigned, nothing is subscribed and the dialog cannot be
				// closed from here.
				if (OK != null) {
						OK.GetComponent<DialogButton> ().TouchDown_Click_Event += restartClickListener;
						OK.GetComponent<DialogButton> ().TouchUp_Click_Event += restartUpClickListener;

				} 

		}

		void restartClickListener (GameObject sender)
		{
				mAudioScript.playButtonClickSound ();
		}

		void restartUpClickListener (GameObject sender)
		{


				objectiveDialog.SetActive (false);
				Controls.SetActive (true);

			    pauseButton.SetActive (true);  

		}
}
