/*
 * Drives the player's attack, eat and skip buttons and the eat meter. Start subscribes listeners
 * that take a GameObject to each DialogButton's touch-down and touch-up events. The attack
 * handlers set StaticVariables flags, may slow Time.timeScale and play an attack clip; Normalizing
 * then restores the time scale and the idle clip once that clip's length has passed. Eat presses
 * and releases only set flags, and Update turns these into per-frame changes of slider2, which
 * move the main slider once slider2 reaches 0.74. Update also positions the attack button from
 * StaticVariables.hidethings and treats the space key as an attack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class attackbuttonscriptlion : MonoBehaviour {

	public GameObject SideCamera, MainCamera, Controls, AttackButton,eatbutton,Player,Bars,Skip;
	public GameObject attack, sliderhidden,pausebtn,pauseobj;

	private AudioListenerScript mAudioScript;
	public Slider slider, slider2;
	public bool check;
	public bool eating;
	public bool backwrd;
	public float valueattack,valuecontrol;
	
	// Use this for initialization
	void Start () {
		// The pause panel starts hidden; only PauseUpClickListener shows it.
		pauseobj.SetActive (false);
		valueattack = attack.transform.position.x;
		valuecontrol = Controls.transform.position.x;
		// Any inspector value is replaced by the scene object named "Slider"; it is made
		// non-interactable so only code moves it.
		slider = GameObject.Find ("Slider").GetComponent<Slider> ();
		slider.interactable = false;
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		if(AttackButton != null)
		{
			// Eat and skip have only GameObject-parameter listeners, so these events take a
			// GameObject, and method-group conversion binds the GameObject overloads here rather
			// than the parameterless public ones.
			AttackButton.GetComponent<DialogButton>().TouchDown_Click_Event += AttackButtonClickListener;
			AttackButton.GetComponent<DialogButton>().TouchUp_Click_Event += AttackButtonUpClickListener;
		}
		
		if(eatbutton != null)
		{
			eatbutton.GetComponent<DialogButton>().TouchDown_Click_Event += EatClickListener;
			eatbutton.GetComponent<DialogButton>().TouchUp_Click_Event += EatUpClickListener;
		}
		
		if(Skip!=null)
		{
			Skip.GetComponent<DialogButton>().TouchDown_Click_Event += SkipClickListener;
			Skip.GetComponent<DialogButton>().TouchUp_Click_Event += SkipUpClickListener;
		}
	}
	public void PauseClickListener(){
		Debug.Log("in down..");
		mAudioScript.playButtonClickSound();
	}
	public void PauseUpClickListener(){
		ConsoliAds.Instance.ShowInterstitial(2);
		Debug.Log("in up..");
		// Time scale 0 freezes scaled-time coroutines and animation until something sets it back.
		Time.timeScale=0;
		pauseobj.SetActive (true);
	}
	public void AttackButtonClickListener()
	{
	}

	void AttackButtonClickListener(GameObject sender)
	{

		mAudioScript.playMusic(111);

	}

	
	public void AttackButtonUpClickListener()
	{StaticVariables.CrocodileHealth=false;
		StaticVariables.TigerAttack=true;
		// Half-speed time lasts until Normalizing sets it back to 1 after the attack clip.
		Time.timeScale=0.5f;
	mAudioScript.playMusic(111);
		Player.GetComponent<Animation>().Play("Lion_Attack_Start");
		StartCoroutine(Normalizing());
	}

	void EatClickListener(GameObject sender)
	{
		slider2 = GameObject.Find ("Slider_eat").GetComponent<Slider> ();
		slider2.interactable = false;
		Player.GetComponent<Animation>().Play("Lion_Eat");
		eating = true;
		backwrd=false;
		// If the eat bar is already at the 0.74 threshold, check makes the next Update reset it
		// and fill the main bar to 1.
		if (slider2.value >= 0.74f) {
			
			check	= true;
		}
	
		StartCoroutine (eat ());



	}

	void EatUpClickListener(GameObject sender)
	{

		slider2 = GameObject.Find ("Slider_eat").GetComponent<Slider> ();
		slider2.interactable = false;
		// On release Update drains slider2 by 0.05 per frame instead of filling it.
		backwrd=true;
		eating=false;
		if (slider2.value >= 0.74f) {
			
			check	= true;
		}
	}

	/// <summary>
	/// Levels 2, 4, 6, 7 and 9 get a claw attack with sound 6; levels 1, 3, 5 and 8 get the full
	/// lion attack at normal speed; any other level does nothing.
	/// </summary>
	void AttackButtonUpClickListener(GameObject sender)
	{

		if (Application.loadedLevelName == "Level2" || Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level9" ) {
			print("sound nail");
			mAudioScript.playMusic(6);
			Player.GetComponent<Animation>().Play ("attackNail");
		}
		
		
		
		if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level8") {
			StaticVariables.CrocodileHealth=false;
			StaticVariables.TigerAttack=true;
			
			Time.timeScale=1f;
			
			Player.GetComponent<Animation>().Play("Lion_Attack_Start");
			StartCoroutine(Normalizing());
		}
		
	}

	void SkipClickListener(GameObject sender)
	{
	}
	
	void SkipUpClickListener(GameObject sender)
	{
		Skip.SetActive(false);
		Time.timeScale=1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Player.GetComponent<Animation>().Play("Lion_Idle");
	}

	IEnumerator eat(){


		// WaitForSeconds counts scaled time, so the idle clip waits for the whole eat clip even
		// when time is slowed.
		yield return new WaitForSeconds(Player.GetComponent<Animation>()["Lion_Eat"].length);
		Player.GetComponent<Animation>().Play("Lion_Idle");

	

	}
	
	IEnumerator Normalizing()
	{
		
		// At timeScale 0.5 this wait lasts twice the clip's length in real seconds.
		yield return new WaitForSeconds(Player.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale=1f;
		Player.GetComponent<Animation>().Play("Lion_Idle");
	}

	// Update is called once per frame
	void Update () {
		// hidethings is set to 1 while an enemy's death sequence runs, which moves the attack
		// button to x 12; 0 puts it back at a fixed spot.
		if(StaticVariables.hidethings == 1){
			attack.transform.position = new Vector3(12f,eatbutton.transform.position.y,eatbutton.transform.position.z);
		}
		if(StaticVariables.hidethings == 0){
			attack.transform.position = new Vector3(7.17f,-4.12f,3.64f);
		}
			
			if (!eatbutton.activeSelf) {
				slider2.value=0;
			}
			if (backwrd) {
				slider2.value-=0.05f;
			}
			// Holding eat adds 0.01 per frame, so from 0 it takes 74 frames to reach 0.74, which
			// stops eating and adds 0.3 to the main bar.
			if (eating) {
			slider2.value+=0.01f;
			if (slider2.value >= 0.74f) {
					
					eating=false;
					slider.value+=0.3f;
				}
			}
			// A pending check, or the eat button being hidden, resets the meter: a full eat bar is
			// traded for a full main bar (1), and the eating flags clear.
			if(check || !eatbutton.activeSelf) {
				if(slider2.value>=0.74f){
					slider2.value = 0f;
					slider.value = 1f;
				}
				eating = false;
				check = false;
			}
				// A full eat bar hides the eat button, so on the next frame the !activeSelf branch
				// zeroes slider2.
				if (slider2.value >= 0.74f) {
					eatbutton.SetActive(false);
					sliderhidden.SetActive(false);
				}
			
			if (Input.GetKeyDown ("space")) {
			
			
			if (Application.loadedLevelName == "Level2" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level4"|| Application.loadedLevelName == "Level9") {
				Player.GetComponent<Animation>().Play ("attackNail");
			}
			
		
			
			
			
			// Space also attacks on any level while CrocodileHealth is true; it plays the "attack"
			// clip, but Normalizing still waits for the length of "Lion_Attack_Start".
			if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level8" || StaticVariables.CrocodileHealth) {
				StaticVariables.CrocodileHealth=false;
				StaticVariables.TigerAttack=true;
				
			Time.timeScale=0.5f;
			
			Player.GetComponent<Animation>().Play("attack");
				StartCoroutine(Normalizing());
			}
			
		}
		}


}
