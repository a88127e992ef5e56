/*
 * Each frame reads the distance from Source to choose a state. Beyond 36 units it stands idle,
 * from 10 to 30 it walks its NavMeshAgent toward EnemyHuntPos, between 30 and 35 it runs the fight
 * cutscene once, and within 10 it turns to Source and swings. Player-tagged trigger contact arms
 * isHitReady, and a Source "Take 001" attack while armed sets gotoif. The next Update spends
 * gotoif on slider damage chosen by comparing health_level1 with
 * StaticVariables.health_level_tiger. Emptying the slider adds 15 to health_level1 and refills.
 * Its own swings send HealthManagerLion to the object named "red".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

/// <summary>
/// Second enemy variant. Like the first, it takes 0.04 per bite when the player's level is below
/// health_level_tiger, and every zero-health path moves it to a random DeerPos.
/// </summary>
public class enemybehaviour2 : MonoBehaviour {
	public Transform EnemyHuntPos;
	public Transform[] DeerPos;
	public GameObject Source;
	public GameObject lioncamera;
	public GameObject wolfcamera;
	public GameObject Red;
	public GameObject Black;
	public GameObject zebraslider;

	public GameObject SideCamera;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	/// <summary>
	/// True from the moment the Player-tagged collider enters the trigger until it leaves or one
	/// hit is counted.
	/// </summary>
	bool isHitReady;
	bool isChasing;
	/// <summary>
	/// Cooldown guard for OnTriggerStay, reopened by AgainAttack after 3 seconds.
	/// </summary>
	private bool oneTimeAttack = true;
	bool justonce;
	bool DeathTrue;
	/// <summary>
	/// Allows a swing when true; bites and counted hits clear it, and BiteAgain sets it again after
	/// 4 seconds.
	/// </summary>
	private bool isBite = true;
	private bool oneDeath = true;
	private bool nowalk;
	/// <summary>
	/// Keeps the swing-to-health-bar message from firing more than once per 3 seconds.
	/// </summary>
	private bool waitingHealth = true;
    /// <summary>
    /// Carries one counted hit from the check near the end of Update to the damage block at the
    /// start of the next one.
    /// </summary>
    public bool gotoif;
    /// <summary>
    /// Becomes true when fight starts and false again only once the player is more than 36 units
    /// away.
    /// </summary>
    public bool stp;
    public GameObject elephentlifebar;
    public Slider slider;
    private AudioListenerScript mAudioScript;
    /// <summary>
    /// Tracks the slider loss in all three damage branches and is reset to 0.741129 together with
    /// the slider's 0.74.
    /// </summary>
    private float Health = 0.741129f;
    private bool noidle = true;
    public GameObject eatbtn, attackbtn, walkbtn, controls,eatbar, lowenergy;
	public bool stopper = true;
    // Use this for initialization
    void Start()
    {
        
        lioncamera.SetActive(false);
        wolfcamera.SetActive(false);
        lowenergy.SetActive(false);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
        slider.interactable = false;
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        zebraslider.SetActive(false);
        elephentlifebar.SetActive(false);
    }

	void BiteAgain() {
		isBite = true;
	}
	
	// Update is called once per frame
	void Update () {

		// Higher level than health_level_tiger: 0.2 per hit, so a full 0.74 bar reads 0.54, 0.34,
		// 0.14 and then empties on the 4th hit. An equal level takes 0.1 (8 hits), and a lower
		// level takes about 19 hits.
		if ((PlayerPrefs.GetInt ("health_level1") > StaticVariables.health_level_tiger) && gotoif == true) {

			slider.value = slider.value - 0.2f;
			Health= Health- 0.2f;
			gotoif = false;

			if (slider.value <= 0) {
				zebraslider.SetActive(false);
				Red.SetActive(false);
				int level = PlayerPrefs.GetInt ("health_level1");
				level = level + 15;
				PlayerPrefs.SetInt ("health_level1", level);
				// The int overload of Random.Range never returns 9, so the index runs 0 to 8 and
				// DeerPos must hold at least 9 entries.
				int spawnIndex = UnityEngine.Random.Range (0, 9);
				gameObject.GetComponent<Animation> ().Play ("run");
				// The agent is switched on before the move, so it can steer from the new position.
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
				gameObject.transform.position= new Vector3(DeerPos[spawnIndex].position.x, DeerPos[spawnIndex].position.y, DeerPos[spawnIndex].position.z) ;
				Health=(0.741129f);
				slider.value = 0.74f;

			}

		} else if ((PlayerPrefs.GetInt ("health_level1") == StaticVariables.health_level_tiger) && gotoif == true) {
			slider.value = slider.value - 0.1f;
			Health= Health-0.1f;
			gotoif = false;


			if (slider.value <= 0) {
				zebraslider.SetActive(false);
				Red.SetActive(false);
				int level = PlayerPrefs.GetInt ("health_level1");
				level = level + 15;
				PlayerPrefs.SetInt ("health_level1", level);
				int spawnIndex = UnityEngine.Random.Range (0, 9);
				gameObject.GetComponent<Animation> ().Play ("run");
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
				gameObject.transform.position= new Vector3(DeerPos[spawnIndex].position.x, DeerPos[spawnIndex].position.y, DeerPos[spawnIndex].position.z) ;
				Health=(0.741129f);
				slider.value = 0.74f;

			}

		}
		else if ((PlayerPrefs.GetInt ("health_level1") < StaticVariables.health_level_tiger) && gotoif == true) {
			slider.value = slider.value - 0.04f;
			Health= Health-0.04f;
			gotoif = false;


			if (slider.value <= 0) {
				zebraslider.SetActive(false);
				Red.SetActive(false);
				int level = PlayerPrefs.GetInt ("health_level1");
				level = level + 15;
				PlayerPrefs.SetInt ("health_level1", level);
				int spawnIndex = UnityEngine.Random.Range (0, 9);
				gameObject.GetComponent<Animation> ().Play ("run");
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
				gameObject.transform.position= new Vector3(DeerPos[spawnIndex].position.x, DeerPos[spawnIndex].position.y, DeerPos[spawnIndex].position.z) ;
				Health=(0.741129f);
				slider.value = 0.74f;

			}

		}



		
		float dist = Vector3.Distance (Source.transform.position, gameObject.transform.position);

        // Shown only for a lower level, within 20 units, and after justonce has been set by an
        // approach inside 30 units; otherwise it is hidden every frame.
        if (PlayerPrefs.GetInt("health_level1") < StaticVariables.health_level_tiger && dist < 20 && justonce)
        {
            lowenergy.SetActive(true);
        }
        else
        {
            lowenergy.SetActive(false);
        }




		// None of these range checks excludes another, so one frame can both start chasing and
		// enter the 10 to 30 walk.
		if (dist<20) {
			isChasing = true;
            zebraslider.SetActive(true);
        }
		// Past 36 units the agent's goal becomes its own position, which stops it; stp and
		// justonce are released for the next approach.
		if (dist>36) {
			stp = false;
			
			justonce=false;
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = gameObject.transform.position;
			gameObject.GetComponent<Animation> ().Play ("idle");
			zebraslider.SetActive(false);
			isChasing = false;
		}

		if(dist>10 && dist<=30)
		{
			 
			justonce = true;
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = EnemyHuntPos.position;
			gameObject.GetComponent<Animation> ().Play ("walk");
		}
        // The 30 to 35 band triggers fight only while stp is clear, so a single approach plays it
        // once.
        if (dist > 30 && dist < 35 && !stp)
        {
            stp = true;
            StartCoroutine(fight());
        }
		// Close range: faces Source and swings, with BiteAgain reopening the next swing after 4
		// seconds; stopper can block this entirely.
		if(dist<=10 && isBite && stopper)
		{
			isBite = false;
			nowalk = true;

			if (!DeathTrue) {
				transform.LookAt (Source.transform);
				gameObject.GetComponent<Animation> ().Play ("swing");
			}
			Invoke ("BiteAgain", 4.0f);
		}
		if (dist > 10 && dist > 20 && noidle)
        {
            noidle = false;
        }
		// Once chasing, the destination is refreshed each frame; after the first swing, nowalk
		// stops the walk clip from overriding it.
		if (isChasing) {
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = EnemyHuntPos.position;
			if(!nowalk)
			{
				gameObject.GetComponent<Animation> ().Play ("walk");
			}
			noidle = false;
		}
		
		
		// Source's attack clip counts as a hit only while armed. Disarming here and arming gotoif
		// means the damage applies at the top of the next Update, and biting pauses for 4 seconds.
		if (Source.GetComponent<Animation> ().IsPlaying ("Take 001") && isHitReady) {
             isHitReady = false;
			gotoif = true;
			if (isBite) Invoke ("BiteAgain", 4.0f);
			isBite = false;

        }
		if (gameObject.GetComponent<Animation> ().IsPlaying ("swing") && waitingHealth) {

			Invoke("WaitForTrue", 3);
			waitingHealth = false;
			// Sends HealthManagerLion to the object named "red"; WaitForTrue reopens this after 3
			// seconds.
			GameObject.Find ("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManagerLion");

		
		}



	}

    /// <summary>
    /// Sequence run from Update: hides the buttons and controls, zeroes the joystick speed, and
    /// shows Source attacking on lioncamera for 4 seconds. It then shows this enemy's swing on
    /// wolfcamera and restores everything after the clip length.
    /// </summary>
    IEnumerator fight() {
        walkbtn.SetActive(false);
        attackbtn.SetActive(false);
        controls.GetComponentInChildren<PlayerJoyStick>().isJoyStickTouched = false;
        controls.GetComponentInChildren<PlayerJoyStick>().speed = 0;
        controls.SetActive(false);
        lioncamera.SetActive(true);
        // If isHitReady is set at this point, this attack clip also registers a hit in Update.
        Source.GetComponent<Animation>().Play("Take 001");
        mAudioScript.playMusic(111);
        yield return new WaitForSeconds(4);
        wolfcamera.SetActive(true);
        lioncamera.SetActive(false);
        gameObject.GetComponent<Animation>().Play("swing");
        mAudioScript.playMusic(507);
        yield return new WaitForSeconds(gameObject.GetComponent<Animation>()["swing"].length);
        wolfcamera.SetActive(false);
        controls.SetActive(true);
        walkbtn.SetActive(true);
        attackbtn.SetActive(true);
        Source.GetComponent<Animation>().Play("idle");
    }
    void WaitForTrue() {
		waitingHealth = true;
	}
	void OnTriggerEnter (Collider other)
	{
		// Arms a hit only for a collider tagged Player.
		if ( other.GetComponent<Collider>().tag == "Player" ) 
		{
            isHitReady = true;
        }
        
	}

    void OnTriggerStay(Collider other) {
		if ( other.GetComponent<Collider>().tag == "Player"  && oneTimeAttack==true) 
		{ oneTimeAttack = false;
            isHitReady = true;
            Invoke("AgainAttack",3.0f);
        }
	}
	void AgainAttack() {
	oneTimeAttack=true;
	}

	void OnTriggerExit (Collider other)
	{
		// A set DeathTrue keeps isHitReady armed after exit.
		if (other.GetComponent<Collider>().tag == "Player" && !DeathTrue ) 
		{
            isHitReady = false;
		}
	}
   
	void InitializeDeath()
	{
		// Vibrates the handheld, passes 12 to playMusic, starts death, and sets
		// StaticVariables.CrocodileHealth to false.
		Handheld.Vibrate();
		mAudioScript.playMusic (12);
		StartCoroutine (death());
		StaticVariables.CrocodileHealth = false;
	}


	IEnumerator Normalizing(){
		StaticVariables.isDeathAppear = false;
		// The wait is the length of Source's swing clip in scaled time; after it, normal speed and
		// the main view return.
		yield return new WaitForSeconds (Source.GetComponent<Animation>()["swing"].length);
		Time.timeScale=1f;
		SideCamera.SetActive (false);
		MainCamera.SetActive (true);
		Controls.SetActive (true);
		Source.GetComponent<Animation> ().Play ("idle");
	}
 
	
	IEnumerator death()
	{
        mAudioScript.stopWalkingSound();
        // Slows time to 0.08, so the one-second wait below takes about 12.5 real seconds while the
        // collider stays disabled.
        Time.timeScale = 0.08f;
		controls.transform.position=new Vector3(-9f, -11.5f, 2.337217f) ;
		SideCamera.SetActive (true);
		gameObject.GetComponent<Collider>().enabled = false;
		gameObject.GetComponent<Collider>().isTrigger = false;
		yield return new WaitForSeconds(1f);
        eatbar.SetActive(true);
        eatbtn.SetActive(true);
        controls.transform.position = new Vector3(-2.25f , -11.5f, 2.337217f);
        gameObject.GetComponent<Animation>().Stop();
        // Chosen before the 6 second pause and used for the respawn after it.
        int outcomes = UnityEngine.Random.Range(0, 9);
		Time.timeScale = 1f;
		SideCamera.SetActive (false);
        // Rolled 90 degrees onto its side during the pause.
        gameObject.transform.rotation=(Quaternion.Euler(0, 0, 90));

		yield return new WaitForSeconds(6f);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
		StaticVariables.hidethings = 0;
		stopper = true;
		gameObject.GetComponent<Collider>().enabled = true;
		gameObject.GetComponent<Collider>().isTrigger = true;
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        // Respawns at the chosen DeerPos after collider, trigger and agent are re-enabled, then
        // the rotation and bar are reset.
        transform.position = new Vector3(DeerPos[outcomes].position.x, DeerPos[outcomes].position.y, DeerPos[outcomes].position.z); 
		gameObject.transform.rotation=(Quaternion.Euler(0, 0, 0));
        Health = (0.741129f);
        slider.value = 0.74f;
    }
	
	IEnumerator deathControl()
	{ 
		// Waits for the die clip, then slows time to 0.08, so the 2 second wait spans about 25
		// real seconds before normal time and the agent return.
		yield return new WaitForSeconds(gameObject.GetComponent<Animation>()["die"].length);
		Time.timeScale=0.08f;
		gameObject.GetComponent<Animation>().Stop("die");
		yield return new WaitForSeconds(2f);
		Time.timeScale = 1f;
		gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		
		
	}
}
