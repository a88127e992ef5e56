/*
 * Runs the level picker. Start makes at least three levels count as unlocked, wires the back,
 * video and level buttons, and hides the first N children of DarkButtons, where N is the unlocked
 * count. Pressing any button plays the click sound; releasing a level button loads its scene only
 * when the button's Tagging is below the unlocked count.
 */
using UnityEngine;
using ChartboostSDK;

	public class LevelClickListeners : MonoBehaviour
	{
		public GameObject Level1;
		public GameObject Level2;
		public GameObject Level3;	
		public GameObject Level4;	
		public GameObject Level5;
		public GameObject Level6;	
		public GameObject Level7;
		public GameObject Level8;
		public GameObject Level9;
		public GameObject Back;
		public GameObject watchVideo;
		private AudioListenerScript mAudioScript;

		void Update()
		{
		
		}

		void Start()
		{

			
			// GetInt returns 0 for a missing key, so the first run stores 3.
			int level = PlayerPrefs.GetInt("UnlockedLevels");
			if(level==0)
			{
				level = 3;
				PlayerPrefs.SetInt("UnlockedLevels",level);
			}
			mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
			Back.GetComponent<DialogButton> ().TouchDown_Click_Event += BackClickListener;
			Back.GetComponent<DialogButton> ().TouchUp_Click_Event += BackUpClickListener;

			watchVideo.GetComponent<DialogButton> ().TouchDown_Click_Event += watchVideoDown;
			watchVideo.GetComponent<DialogButton> ().TouchUp_Click_Event += watchVideoUp;
			mAudioScript.playMusic (-1);
			GameObject bar = GameObject.Find ("DarkButtons");

			int unlockedlevels = PlayerPrefs.GetInt ("UnlockedLevels");
			GameObject brightbutn = GameObject.Find ("BrightButtons");
			// Every child of BrightButtons needs a DialogButton component, because the
			// subscription goes through GetComponent.
			for (int j = 0; j < brightbutn.transform.childCount; j++) {
				brightbutn.transform.GetChild(j).GetComponent<DialogButton>().TouchDown_Click_Event += LevelClickListener;
				brightbutn.transform.GetChild(j).GetComponent<DialogButton>().TouchUp_Click_Event += LevelUpClickListener;
			}

			// Hides DarkButtons children 0 to unlockedlevels-1 in hierarchy order, so DarkButtons
			// needs at least that many children or GetChild throws.
			for(int i = 0; i < unlockedlevels; i++)
			{
					bar.transform.GetChild(i).gameObject.SetActive(false);

				
			}
		}

		private void AddClickListerToButton(GameObject button)
		{
			int level = PlayerPrefs.GetInt("UnlockedLevels");
		
		}
		
		private void LevelClickListener(GameObject sender)
		{
			
			mAudioScript.playButtonClickSound(); 
		}
		
		private void LevelUpClickListener(GameObject sender)
		{
			int level = PlayerPrefs.GetInt("UnlockedLevels");
			int number = sender.GetComponent<DialogButton>().Tagging;
			// With 3 unlocked, Tagging 2 passes and sets currentLevel to 3, while Tagging 3 is
			// ignored. The button's name must parse as an integer, and the scene loaded is Level
			// plus that name, so a button named 3 loads Level3.
			if(number<level)
			{
				print("tagging "+number+ "UnlockedLevels" +level );
				StaticVariables.currentLevel=number+1;
				GameObject.Find("loading").GetComponent<SpriteRenderer>().enabled = true;
				PlayerPrefs.SetInt("SelectedLevel",int.Parse(sender.name));
				Application.LoadLevel("Level"+sender.name); 
			}
			else
			{
				return;
			}
		}
		
		private void BackClickListener(GameObject sender)
		{
			
			
			mAudioScript.playButtonClickSound(); 
			
			
		}
		
		private void BackUpClickListener(GameObject sender)
		{

			Application.LoadLevel("TigerSelection");

		}
		private void watchVideoDown(GameObject sender)
		{
			
			
			mAudioScript.playButtonClickSound(); 
			
			
		}
		
		private void watchVideoUp(GameObject sender)
		{



		}
	}
