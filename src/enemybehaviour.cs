/*
 * Enemy behaviour keyed on distance to Source. Within 20 units it chases EnemyHuntPos; between 10
 * and 30 it walks there; the first time the distance falls between 30 and 35 it plays a
 * howl-and-intro cutscene; beyond 36 it idles and re-arms that cutscene. Within 10 it bites every
 * 4 seconds, and while the bite clip plays it damages the player through the "red" object at most
 * once per 3 seconds. It takes a hit when Source plays "Lion_Attack_Start" while the player is in
 * its trigger; the damage depends on the saved health_level compared with
 * StaticVariables.health_level_tiger. At zero the death coroutine sets hidethings, runs a
 * slow-motion death and a 6-second eat window, then respawns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class enemybehaviour : MonoBehaviour {
	
	public Transform EnemyHuntPos;
	public Transform[] DeerPos;
	public GameObject Source, Red, Black,zebraslider;
	public GameObject SideCamera,MainCamera,Controls,AttackButton;
	
	
	private bool isHitReady;
	private bool oneTimeAttack = true;
	private bool isChasing;
	private bool isBite = true;
	private bool oneDeath = true;
	private bool DeathTrue;
	private bool waitingHealth = true;
	private bool nowalk;
	private bool noidle = true;

	public bool gotoif;
	/// <summary>
	/// Reduced alongside the slider, but only slider.value decides death here.
	/// </summary>
	private float Health = 0.741129f;
	public bool stp=false;
	public bool stopper =true;
	
	public GameObject elephentlifebar;
	
	public Slider slider;
	private AudioListenerScript mAudioScript;
	public GameObject eatbtn;
	public GameObject attackbtn,lioncamera,wolfcamera,walkbtn,controls,eatbar,lowenergy;
	// Use this for initialization
	void Start () {
		
		lioncamera.SetActive (false);
		wolfcamera.SetActive (false);
		lowenergy.SetActive (false);
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		slider = GameObject.Find ("Slider_tiger").GetComponent<Slider> ();
		slider.interactable = false;
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();
		zebraslider.SetActive (false);
		elephentlifebar.SetActive (false);
	}

	void BiteAgain() {
		isBite = true;
		
	}

	// Update is called once per frame
	void Update () {
		int health = PlayerPrefs.GetInt ("health_level");
		// Damage per hit is 0.2 when stronger, 0.1 when equal and 0.04 when weaker; from 0.74 that
		// is 4, 8 or 19 hits to reach zero.
		if (health > StaticVariables.health_level_tiger && gotoif) {
			slider.value = slider.value - 0.2f;
			Health =Health-0.2f;
			gotoif=false;
			if (slider.value <= 0.00f) {
				zebraslider.SetActive (false);
							Red.SetActive (false);
				// Each kill saves +15 to health_level.
				health = health + 15;
				PlayerPrefs.SetInt ("health_level", health);
				this.gameObject.GetComponent<Animation> ().Play ("die");
				InitializeDeath ();
				
			}
		} else if (health == StaticVariables.health_level_tiger && gotoif) {
			slider.value = slider.value - 0.1f;
			Health =Health-0.1f;
			gotoif=false;
			if (slider.value <= 0.00f) {
				zebraslider.SetActive (false);
				Red.SetActive (false);
				health = health + 15;
				PlayerPrefs.SetInt ("health_level", health);
				this.gameObject.GetComponent<Animation> ().Play ("die");
				InitializeDeath ();
				
			}
		} else if (health < StaticVariables.health_level_tiger && gotoif) {
			slider.value = slider.value - 0.04f;
			Health =Health-0.04f;
			gotoif=false;
			if (slider.value <= 0.00f) {
				zebraslider.SetActive (false);
				Red.SetActive (false);
				health = health + 15;
				PlayerPrefs.SetInt ("health_level", health);
				this.gameObject.GetComponent<Animation> ().Play ("die");
				InitializeDeath ();
				
			}
		} else if (slider.value <= 0.00f) {
		}
		float dist = Vector3.Distance (Source.transform.position, this.gameObject.transform.position);
		// The low-energy warning shows only when weaker than the enemy and within 20 units.
		if (health < StaticVariables.health_level_tiger && dist < 20) {
			lowenergy.SetActive (true);
				} else {
			lowenergy.SetActive(false);		
		}
		if (dist < 20) {
			
			isChasing = true;
			zebraslider.SetActive(true);
				}
		// Leaving beyond 36 clears stp, so the intro cutscene can play again on the next approach.
		if (dist > 36) {
			stp=false;
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = gameObject.transform.position;
			gameObject.GetComponent<Animation> ().Play ("idle");
			zebraslider.SetActive(false);
			isChasing = false;
		}
		// This band overlaps the chase branch; isChasing, once set under 20, stays true until the
		// distance exceeds 36.
		if (dist > 10 && dist <= 30) {
						GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = EnemyHuntPos.position;
						gameObject.GetComponent<Animation> ().Play ("walk2");
				}

		if(dist>30 && dist<35 && stp==false){
			stp=true;
			StartCoroutine(fight());
		}

		// BiteAgain re-arms the bite after 4 seconds; stopper blocks bites while the death
		// sequence runs.
		if (dist <= 10 && isBite && stopper) {
			isBite = false;
			// Nothing in this class clears nowalk, so after the first bite the chase branch no
			// longer replays "walk2".
			nowalk=true;
						if (!DeathTrue) {
								this.transform.LookAt(Source.transform);
								gameObject.GetComponent<Animation> ().Play ("attackNail");
								mAudioScript.playMusic(786);
						
						}
			Invoke ("BiteAgain", 4.0f);
		}
		if (dist > 10 && dist>20 && noidle) {
	
			noidle=false;
		}
		
		if (isChasing) {
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = EnemyHuntPos.position;
			if(nowalk == false){
			gameObject.GetComponent<Animation> ().Play ("walk2");
			}
			noidle=false;
		}
		
		
		// A landed hit also holds off the next bite for 4 seconds.
		if (Source.GetComponent<Animation> ().IsPlaying ("Lion_Attack_Start") && isHitReady) {
			isHitReady = false;
			gotoif = true;
			if (isBite) Invoke ("BiteAgain", 4.0f);
			isBite = false;
			
		}
		// waitingHealth and WaitForTrue limit player damage to one HealthManagerTiger message
		// every 3 seconds while the bite clip plays.
		if (gameObject.GetComponent<Animation> ().IsPlaying ("attackNail") && waitingHealth) {
			Invoke("WaitForTrue", 3f);
			waitingHealth = false;
		
			GameObject.Find("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManagerTiger");
		}
	}
	
	
	
	
	void WaitForTrue() {
		waitingHealth = true;
	}
	
	
	
	
	/// <summary>
	/// Hides the controls, shows the lion camera for the howl, then this object's camera for its
	/// "Take 001" clip, then restores the controls.
	/// </summary>
	IEnumerator fight(){
		walkbtn.SetActive (false);
		attackbtn.SetActive (false);
		controls.SetActive (false);
		lioncamera.SetActive (true);
		Source.GetComponent<Animation>().Play("Lion_Howl");
		mAudioScript.playMusic (111);
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Howl"].length);
		wolfcamera.SetActive (true);
		lioncamera.SetActive (false);
		mAudioScript.playMusic (111);
		gameObject.GetComponent<Animation>().Play ("Take 001");
		yield return new WaitForSeconds(gameObject.GetComponent<Animation>()["Take 001"].length);
		wolfcamera.SetActive (false);
		controls.SetActive (true);
		walkbtn.SetActive (true);
		attackbtn.SetActive (true);
	}

	
	void OnTriggerEnter(Collider other) {
		
		
		if (other.GetComponent<Collider> ().tag == "Player") {
			isHitReady = true;
			
		}
	}
	/// <summary>
	/// While the player stays inside, hit readiness is re-armed once every 3 seconds.
	/// </summary>
	void OnTriggerStay(Collider other) {
		
		
		if (other.GetComponent<Collider> ().tag == "Player" && oneTimeAttack) {
			oneTimeAttack=false;
			isHitReady = true;
			
			
			Invoke("AgainAttack" ,3f);
		}
	}
	
	void AgainAttack()
	{
		oneTimeAttack = true;
	}
	
	void OnTriggerExit(Collider other) {
		if (other.GetComponent<Collider> ().tag == "Player" && !DeathTrue) {
			isHitReady = false;
		}
	}
	
	
	void InitializeDeath()
	{
		Handheld.Vibrate ();
		mAudioScript.playMusic (12);
		StartCoroutine (death ());
		// Clearing CrocodileHealth stops the space key in attackbuttonscriptlion from attacking on
		// levels outside its list.
		StaticVariables.CrocodileHealth = false;
		
		
		
		
	}
	
	IEnumerator Normalizing()
	{
		
		StaticVariables.isDeathAppear = false;
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale=1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("Lion_Idle");
	}
	
	
	
	
	
	
	
	
	
	IEnumerator death()
	{
		// hidethings 1 makes attackbuttonscriptlion move the attack button away until it is reset
		// to 0 below.
		StaticVariables.hidethings =1;
		stopper = false;
		// At timeScale 0.08 the wait for the "die" clip lasts 12.5 times its length in real
		// seconds.
		Time.timeScale=0.08f;
		// The controls shift to x -9 during the death, then to -2.25 while the eat button is
		// shown.
		controls.transform.position = new Vector3 (-9f, -11.5f, 2.337217f);
		SideCamera.SetActive (true);
		this.gameObject.GetComponent<Collider>().enabled = false;
		this.gameObject.GetComponent<Collider>().isTrigger = false;
		
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["die"].length);
		eatbar.SetActive (true);
		eatbtn.SetActive (true);
		controls.transform.position = new Vector3 (-2.25f, -11.5f, 2.337217f);
		this.gameObject.GetComponent<Animation> ().Stop ();
		// Random.Range(0, 9) yields 0 to 8, so DeerPos needs at least nine entries.
		int i = Random.Range (0, 9);
		Time.timeScale = 1f;
		SideCamera.SetActive (false);
		// The body lies on its side (z 90) during the 6-second eat window, then respawns upright.
		this.gameObject.transform.rotation = Quaternion.Euler (0, 0, 90); 
		yield return new WaitForSeconds (6);
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		StaticVariables.hidethings=0;
		stopper = true;
		
		this.gameObject.GetComponent<Collider> ().enabled = true;
		this.gameObject.GetComponent<Collider> ().isTrigger = true;
		this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
		this.transform.position = new Vector3 (DeerPos [i].position.x, DeerPos [i].position.y, DeerPos [i].position.z);
		this.gameObject.transform.rotation = Quaternion.Euler (0, 0, 0);
		Health = 0.741129f;
		// Resets both the bar scale and the slider to full.
		slider.value = 0.74f;
	}
	
	IEnumerator deathControl()
	{
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["die"].length);
		Time.timeScale=0.08f;
		this.gameObject.GetComponent<Animation> ().Stop ("die");
		yield return new WaitForSeconds(2);
		Time.timeScale=1f;
		this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
	}
	
	
	
}
