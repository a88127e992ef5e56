/*
 * Runs the main menu. Start unfreezes time, starts the menu music, subscribes to the touch-down
 * and touch-up events of five buttons, and shows the music-off sprite when sound is disabled. Each
 * handler exists twice, as a public parameterless method and as a private one taking the sender,
 * which the DialogButton events call, and both do the same work. Press plays the click sound; on
 * release, play loads TigerSelection and sound toggles StaticVariables.soundsEnabled.
 */
using UnityEngine;



public class MainMenuScene : MonoBehaviour
{
	public GameObject play;
	public GameObject sound;
	public GameObject rateus;
	public GameObject moreapp;
	public GameObject fbLike;
	
	//scripts
	private AudioListenerScript mAudioScript;
	public GameObject Player;

	
	void Awake ()
	{
		
	}
	
	void Start ()
	{
		// Time.timeScale is global and survives scene loads. The level's game-over step sets it to
		// 0, so it is restored here before anything else.
		Time.timeScale = 1;
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioListenerScript>(); 
		mAudioScript.playMusic(-1);
		play.GetComponent<DialogButton> ().TouchDown_Click_Event += playCLickEvent;
		play.GetComponent<DialogButton> ().TouchUp_Click_Event += playUpCLickEvent;
		
		sound.GetComponent<DialogButton> ().TouchDown_Click_Event += soundCLickEvent;
		sound.GetComponent<DialogButton> ().TouchUp_Click_Event += soundUpCLickEvent;
		
		rateus.GetComponent<DialogButton> ().TouchDown_Click_Event += rateusCLickEvent;
		rateus.GetComponent<DialogButton> ().TouchUp_Click_Event += rateusUpCLickEvent;
		
		moreapp.GetComponent<DialogButton> ().TouchDown_Click_Event += moreappsCLickEvent;
		moreapp.GetComponent<DialogButton> ().TouchUp_Click_Event += moreappsUpCLickEvent;
		
		fbLike.GetComponent<DialogButton> ().TouchDown_Click_Event += fbLikeCLickEvent;
		fbLike.GetComponent<DialogButton> ().TouchUp_Click_Event += fbLikeUpCLickEvent;
		
		// Only the off state is applied here; when sound is on, the sprite already assigned in the
		// scene stays.
		if (!StaticVariables.soundsEnabled) {
			sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("musicoff", typeof(Sprite)) as Sprite;
			
		}
	}

	void OnApplicationQuit()
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
	}

	void Update ()
	{
		
	}

	
	public void playCLickEvent ()
	{
		mAudioScript.playButtonClickSound(); 
	}
	
	
	public void playUpCLickEvent ()
	{
		Application.LoadLevel("TigerSelection"); 
	}
	private void playCLickEvent (GameObject Sender)
	{
		mAudioScript.playButtonClickSound(); 
	}
	
	private void playUpCLickEvent (GameObject Sender)
	{
		Application.LoadLevel("TigerSelection"); 
	}	
	public void soundCLickEvent ()
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	public void soundUpCLickEvent ()
	{
		
		// Turning sound off calls playMusic(-2) and loads the musicoff sprite, and turning it on
		// calls playMusic(-1) and loads music. Both sprites come from a Resources folder; a
		// missing one loads as null and clears the button's sprite.
		if (StaticVariables.soundsEnabled) {
			StaticVariables.soundsEnabled = false;
			mAudioScript.playMusic(-2);
			sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("musicoff", typeof(Sprite)) as Sprite;
		} else {
			StaticVariables.soundsEnabled = true;
			mAudioScript.playMusic(-1);
			sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("music", typeof(Sprite)) as Sprite;
		}
		
	}
	
	private void soundCLickEvent (GameObject Sender)
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	/// <summary>
	/// This repeats the public toggle, so any change to one must be copied to the other.
	/// </summary>
	private void soundUpCLickEvent (GameObject Sender)
	{
		
		if (StaticVariables.soundsEnabled) {
			StaticVariables.soundsEnabled = false;
			mAudioScript.playMusic(-2);
			sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("musicoff", typeof(Sprite)) as Sprite;
		} else {
			StaticVariables.soundsEnabled = true;
			mAudioScript.playMusic(-1);
			sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("music", typeof(Sprite)) as Sprite;
		}
	}
	
	public void rateusCLickEvent ()
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	public void rateusUpCLickEvent ()
	{
	}
	private void rateusCLickEvent (GameObject Sender)
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	private void rateusUpCLickEvent (GameObject Sender)
	{
	}	
	public void moreappsCLickEvent ()
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	public void moreappsUpCLickEvent ()
	{
	}
	
	private void moreappsCLickEvent (GameObject Sender)
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	private void moreappsUpCLickEvent (GameObject Sender)
	{
	}	
	
	
	private void fbLikeCLickEvent (GameObject Sender)
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	
	private void fbLikeUpCLickEvent (GameObject Sender)
	{
		
	}
}
