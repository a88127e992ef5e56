/*
 * Drives the player's attack, eat and pause buttons and the two on-screen sliders. Start wires the
 * attack button's press and release events to sounds and the attack animation. The eat press and
 * release only set the eating and backwrd flags, and Update moves the eat slider each frame from
 * those flags, turning a full eat bar into a boost of the main slider. Attack animations drop time
 * to half speed, and Normalizing restores it after the clip length.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AttackButtonScript : MonoBehaviour {
	

    public GameObject SideCamera, MainCamera, Controls,eatbutton;
    public GameObject AttackButton;
    public GameObject attack;
    public GameObject Player, Bars,Skip;
	public GameObject  runbut;
	public GameObject pauseobj;
	public GameObject sliderhidden;

    private AudioListenerScript mAudioScript;
	public Slider slider,slider2;
	public bool eating,backwrd,check;
    private DeerBahaviour db;
    // Use this for initialization
    void Start () {
		pauseobj.SetActive (false);

		slider = GameObject.Find("Slider").GetComponent<Slider>();


        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();

        if (AttackButton != null)
        {
            AttackButton.GetComponent<DialogButton>().TouchDown_Click_Event += AttackButtonClickListener;
            AttackButton.GetComponent<DialogButton>().TouchUp_Click_Event += AttackButtonUpClickListener;
        }
    }




   public void EatClickListener()
    {		slider2 = GameObject.Find("Slider_eat").GetComponent<Slider>();
		// The eat slider is made non-interactive so only Update moves it; check is set when the
		// bar is already full, so Update's check block fills the main slider.
		slider2.interactable = false;	

		Player.GetComponent<Animation>().Play("idle");
		eating = true;
		backwrd = false;
        if(slider2.value >= 0.74f)
        {
            check = true;
        } 

		StartCoroutine (eat ());


    }
    IEnumerator eat()
    {
        yield return new WaitForSeconds(Player.GetComponent<Animation>()["idle"].length);
        Player.GetComponent<Animation>().Play("idle");
    }

    public void EatUpClickListener()
    {
		backwrd = true;
		eating=false;
        if (slider2.value >= 0.74f)
        {
            check = true;
        }
    }
	public void PauseClickListener(){
		Debug.Log ("in down..");
		mAudioScript.playButtonClickSound ();

	}
	public void PauseUpClickListener(){
     ConsoliAds.Instance.ShowInterstitial(2); 
		Debug.Log ("in up..");
		// A time scale of 0 freezes frame-scaled motion and every WaitForSeconds until another
		// call sets it back.
		Time.timeScale = 0;
		pauseobj.SetActive (true);
	}
    public void AttackButtonClickListener()
    {
        mAudioScript.playMusic(111);
    }
    private void AttackButtonClickListener(GameObject sender)
    { 
        mAudioScript.playMusic(111);
    }



    public void AttackButtonUpClickListener()
    {
        mAudioScript.playMusic(6);
        Player.GetComponent<Animation>().Play("Take 001");
        StartCoroutine(Normalizing());
    }

    private void AttackButtonUpClickListener(GameObject sender)
    {
        mAudioScript.playMusic(6);
        Player.GetComponent<Animation>().Play("Take 001");
        StartCoroutine(Normalizing());
    }
    private void SkipClickListener(GameObject sender)
    {
       
 
    }


    public void SkipUpClickListener()
    {
        Skip.SetActive(false);
        Time.timeScale = 1;
        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Controls.SetActive(true);
        runbut.SetActive(true);
        AttackButton.SetActive(true);
        mAudioScript.stopWalkingSound();
        Player.GetComponent<Animation>().Play("idle");
    }

    IEnumerator Normalizing()
    {
        // WaitForSeconds counts scaled time, so at time scale 0.5 a 1-second clip keeps the slow
        // motion for 2 real seconds.
        yield return new WaitForSeconds(Player.GetComponent<Animation>()["Take 001"].length);
        Time.timeScale = 1;
        SideCamera.SetActive(false);
        Player.GetComponent<Animation>().Play("idle");
		
       
    }
		
	void Update(){

		if (!eatbutton.activeSelf) {
			slider2.value = 0;	
		}
			
		if (backwrd) {
			slider2.value -= 0.05f;
		}


		// Holding eat adds 0.01 per frame, so from 0 the bar reaches 0.74 after 74 frames; that
		// ends eating and adds 0.3 to the main slider.
		if (eating) {
			slider2.value += 0.01f;
			if (slider2.value >= 0.74f) {
				eating = false;
				slider.value += 0.3f;
			}
		}


		// If the bar is full and check is set, or the eat button is hidden, the eat bar resets and
		// the main slider is set to full; the flags clear either way.
		if (check || !eatbutton.activeSelf) {
			if (slider2.value >= 0.74f) {
				slider2.value =0;
				slider.value = 1;

			}
			eating = false;
			check = false;
		}

		// A full bar that was not reset this frame hides the eat button; on the next frame the
		// first block zeroes the bar and the check block only clears flags.
		if (slider2.value >= 0.74f) {
			eatbutton.SetActive (false);
			sliderhidden.SetActive (false);
		}
			


        // Space plays the attack at half speed and sets the shared tiger-attack flags; Normalizing
        // brings time back to 1.
        if (Input.GetKeyDown("space"))
        {
			Player.GetComponent<Animation>().Play("Take 001");
            StaticVariables.CrocodileHealth = false;
			StaticVariables.TigerAttack = true;
			Time.timeScale = 0.5f;
			StartCoroutine(Normalizing());
        }


    }

    
   
}
