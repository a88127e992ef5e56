/*
 * Runs one enemy's behaviour each frame from its distance to Source: it idles beyond 36 units,
 * walks its NavMeshAgent to EnemyHuntPos when closer, plays a one-shot fight cutscene between 30
 * and 35, and swings within 10. Trigger callbacks mark when the Player-tagged collider is in
 * reach. A Source "Take 001" attack in that state sets gotoif, which the next Update turns into
 * slider damage sized by comparing the saved health_level1 with
 * StaticVariables.health_level_tiger. Emptying the slider adds 15 to health_level1, moves the
 * enemy to a random DeerPos and refills the bar. Its own swings tell the object named "red" to
 * update its bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class enemybehaviour1 : MonoBehaviour {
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
	/// Set while the Player-tagged collider is inside this trigger; each registered hit uses it up.
	/// </summary>
	bool isHitReady;
	bool isChasing;
	/// <summary>
	/// Lets OnTriggerStay re-arm isHitReady at most once every 3 seconds.
	/// </summary>
	private bool oneTimeAttack = true;
	bool justonce;
	bool DeathTrue;
	/// <summary>
	/// Bite cooldown flag. Each bite or registered hit clears it, and BiteAgain restores it 4
	/// seconds later.
	/// </summary>
	private bool isBite = true;
	private bool oneDeath = true;
	private bool nowalk;
	/// <summary>
	/// Throttle for the health-bar message: cleared when the message is sent and restored by
	/// WaitForTrue after 3 seconds.
	/// </summary>
	private bool waitingHealth = true;
    /// <summary>
    /// One-shot damage request. A registered hit sets it, and the damage block at the top of the
    /// next Update clears it.
    /// </summary>
    public bool gotoif;
    /// <summary>
    /// Latch that stops fight from restarting; it is cleared only once the player is beyond 36
    /// units.
    /// </summary>
    public bool stp;
    public GameObject elephentlifebar;
    public Slider slider;
    private AudioListenerScript mAudioScript;
    /// <summary>
    /// Starts equal to the slider's refill value of 0.74. The branch for health_level1 above the
    /// threshold lowers the slider but not this field.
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

		// Damage per hit depends on level. Above health_level_tiger it is 0.2, so a full 0.74 bar
		// falls to 0.54, 0.34, 0.14 and empties on the 4th hit. An equal level deals 0.1 (8 hits),
		// and a lower one deals 0.04 (about 19 hits).
		if ((PlayerPrefs.GetInt ("health_level1") > StaticVariables.health_level_tiger) && gotoif == true) {

			slider.value = slider.value - 0.2f;
			gotoif = false;

			if (slider.value <= 0) {
				zebraslider.SetActive (false);
				Red.SetActive (false);
				int level = PlayerPrefs.GetInt ("health_level1");
				level = level + 15;
				PlayerPrefs.SetInt ("health_level1", level);
				// Random.Range with ints excludes the upper bound, so indices 0 to 8 are drawn and
				// DeerPos needs at least 9 entries.
				int spawnIndex = UnityEngine.Random.Range (0, 9);
				gameObject.GetComponent<Animation> ().Play ("run");
				gameObject.transform.position = new Vector3 (DeerPos [spawnIndex].position.x, DeerPos [spawnIndex].position.y, DeerPos [spawnIndex].position.z);
				// Refilled after the move so the next encounter starts from a full bar.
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
				gameObject.GetComponent<Animation> ().Play ("Lion_Run");
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
				gameObject.transform.position = new Vector3 (DeerPos [spawnIndex].position.x, DeerPos [spawnIndex].position.y, DeerPos [spawnIndex].position.z);
				Health=(0.741129f);
				slider.value = 0.74f;

			}

		}
		else if ((PlayerPrefs.GetInt ("health_level1") < StaticVariables.health_level_tiger) && gotoif == true) {

			slider.value = slider.value - 0.04f;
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
				gameObject.transform.position = new Vector3 (DeerPos [spawnIndex].position.x, DeerPos [spawnIndex].position.y, DeerPos [spawnIndex].position.z); 
				Health=(0.741129f);
				slider.value = 0.74f;



			}

		}



		float dist = Vector3.Distance (Source.transform.position, gameObject.transform.position);

        // The low-energy warning needs a lower level, the player within 20 units, and justonce.
        // justonce is set once the player comes within 30 units and cleared beyond 36.
        if (PlayerPrefs.GetInt("health_level1") < StaticVariables.health_level_tiger && dist < 20 && justonce)
        {
            lowenergy.SetActive(true);
        }
        else
        {
            lowenergy.SetActive(false);
        }



		// These checks are independent, so several can apply in one frame; at 15 units, chasing
		// and the 10 to 30 walk both set the destination and the walk clip.
		if (dist<20) {
			isChasing = true;
            zebraslider.SetActive(true);
        }
		// Beyond 36 units everything resets. Setting the agent's destination to its own position
		// halts it, and releasing stp lets a later approach start fight again.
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
        // Between 30 and 35 units the fight cutscene starts once per approach.
        if (dist > 30 && dist < 35 && !stp)
        {
            stp = true;
            StartCoroutine(fight());
        }
		// Within 10 units a swing plays at most every 4 seconds while stopper allows it. nowalk
		// then stops the chase block from replacing the swing with walk.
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
		// isChasing holds from the first approach under 20 units until the player is beyond 36, so
		// the enemy keeps heading to EnemyHuntPos in between.
		if (isChasing) {
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = EnemyHuntPos.position;
			if(!nowalk)
			{
				gameObject.GetComponent<Animation> ().Play ("walk");
			}
			noidle = false;
		}
		
		
		// A player attack counts only while isHitReady is set. Clearing it makes one attack count
		// once, and the damage lands at the top of the next Update through gotoif. A hit also
		// pauses biting for 4 seconds.
		if (Source.GetComponent<Animation> ().IsPlaying ("Take 001") && isHitReady) {
             isHitReady = false;
			gotoif = true;
			if (isBite) Invoke ("BiteAgain", 4.0f);
			isBite = false;

        }
		if (gameObject.GetComponent<Animation> ().IsPlaying ("swing") && waitingHealth) {

			Invoke("WaitForTrue", 3);
			waitingHealth = false;
			// SendMessage calls HealthManagerLion on the object found by the name "red"; the 3
			// second throttle stops repeats while one swing plays.
			GameObject.Find ("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManagerLion");

		
		}



	}

    /// <summary>
    /// Cutscene: disables player input and buttons, shows Source's attack on lioncamera for 4
    /// seconds, then shows this enemy's swing on wolfcamera for the swing clip's length. It then
    /// restores the controls and idles Source. Both waits use scaled time.
    /// </summary>
    IEnumerator fight() {
        walkbtn.SetActive(false);
        attackbtn.SetActive(false);
        controls.GetComponentInChildren<PlayerJoyStick>().isJoyStickTouched = false;
        controls.GetComponentInChildren<PlayerJoyStick>().speed = 0;
        controls.SetActive(false);
        lioncamera.SetActive(true);
        // If the player is inside the trigger when this clip plays, it also satisfies the hit
        // check in Update.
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
		// Only an entering object tagged Player arms the hit; any other collider is ignored.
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
		// While DeathTrue is set, leaving the trigger does not clear isHitReady.
		if (other.GetComponent<Collider>().tag == "Player" && !DeathTrue ) 
		{
            isHitReady = false;
		}
	}
   
	void InitializeDeath()
	{
		// Vibrates the device, passes 12 to playMusic, starts death and clears
		// StaticVariables.CrocodileHealth.
		Handheld.Vibrate();
		mAudioScript.playMusic (12);
		StartCoroutine (death());
		StaticVariables.CrocodileHealth = false;
	}


	IEnumerator Normalizing(){
		StaticVariables.isDeathAppear = false;
		// Waits in scaled time for the length of Source's swing clip, then restores normal time,
		// the main camera and the controls.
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
        // In slow motion at 0.08, the one-second wait below lasts about 12.5 real seconds; the
        // collider is off during it, so no trigger fires.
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
        // The spawn index is drawn here and used after the 6 second pause.
        int outcomes = UnityEngine.Random.Range(0, 9);
		Time.timeScale = 1f;
		SideCamera.SetActive (false);
        // A 90 degree roll lays it on its side until the respawn resets its rotation.
        gameObject.transform.rotation=(Quaternion.Euler(0, 0, 90));

		yield return new WaitForSeconds(6f);
        eatbtn.SetActive(false);
        eatbar.SetActive(false);
		StaticVariables.hidethings = 0;
		stopper = true;
		gameObject.GetComponent<Collider>().enabled = true;
		gameObject.GetComponent<Collider>().isTrigger = true;
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        // It reappears at the chosen DeerPos with collider, trigger and agent switched on again,
        // and then gets a full bar.
        transform.position = new Vector3(DeerPos[outcomes].position.x, DeerPos[outcomes].position.y, DeerPos[outcomes].position.z); 
		gameObject.transform.rotation=(Quaternion.Euler(0, 0, 0));
        Health = (0.741129f);
        slider.value = 0.74f;
    }
	
	IEnumerator deathControl()
	{ 
		// After the die clip, time slows to 0.08, so the 2 second wait lasts about 25 real seconds
		// before normal time and the agent return.
		yield return new WaitForSeconds(gameObject.GetComponent<Animation>()["die"].length);
		Time.timeScale=0.08f;
		gameObject.GetComponent<Animation>().Stop("die");
		yield return new WaitForSeconds(2f);
		Time.timeScale = 1f;
		gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		
		
	}
}
