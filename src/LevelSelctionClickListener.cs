/*
 * Handles the OK and back buttons of a level-selection screen. Pressing either one plays the click
 * sound, and releasing OK hides the locked-level dialog.
 */
using UnityEngine;

	public class LevelSelctionClickListener : MonoBehaviour
	{
		//buttons
		public GameObject lockeddialog;
		/// <summary>
		/// Both buttons need a DialogButton component, which Start subscribes to.
		/// </summary>
		public GameObject OK;
		public GameObject back;
		private GameObject[] levelbutton;
		private AudioScript mAudioScript;
		void Start()
		{
			// This screen looks up AudioScript rather than the AudioListenerScript the other menus
			// use, so HudCamera here must carry that component.
			mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>(); 
			mAudioScript.playMusic(-1);
			int tiger=PlayerPrefs.GetInt("cad");
			OK.GetComponent<DialogButton> ().TouchDown_Click_Event += okClickEvent;
			OK.GetComponent<DialogButton> ().TouchUp_Click_Event += okUpClickEvent;
			
			back.GetComponent<DialogButton> ().TouchDown_Click_Event += backClickEvent;
			back.GetComponent<DialogButton> ().TouchUp_Click_Event += backUpClickEvent;
		}



		private void levelClickEvent (GameObject Sender)
		{
				
			mAudioScript.playButtonClickSound(); 
			
			
		}
		
		
		private void levelUpClickEvent (GameObject Sender)
		{
		}
		
		
		private void okClickEvent (GameObject Sender)
		{
			
			mAudioScript.playButtonClickSound(); 
			
			
		}
		
		private void okUpClickEvent (GameObject Sender)
		{
			
			
			lockeddialog.SetActive(false);
			
			
			
		}
		
		private void backClickEvent (GameObject Sender)
		{
			
			mAudioScript.playButtonClickSound(); 
			
		}
		
		private void backUpClickEvent (GameObject Sender)
		{
			
			
		}
		// Update is called once per frame
		void Update ()
		{
		
		}
	}
