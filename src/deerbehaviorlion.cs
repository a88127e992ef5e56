/*
 * Prey behaviour around Source: within 20 units the animal runs to a random DeerPos waypoint with
 * its NavMeshAgent, and beyond 20 it stops and idles. When the player touches its trigger, death
 * counts an ad cycle and, within 6 units, plays a slow-motion kill. The kill is followed by a
 * 5-second eat window, a +5 to the saved health_level and a respawn at a random waypoint. Hits
 * landed while Source plays "Lion_Attack_Start" shrink the Red life bar through gotoif in Update.
 * SkipUpClickListener ends the kill cutscene early and opens the eat window, using intslider so
 * death does not reopen it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class deerbehaviorlion : MonoBehaviour {

 
	/// <summary>
	/// Indexed with Random.Range(0, 9), which yields 0 to 8, so at least nine waypoints are needed.
	/// </summary>
	public Transform[] DeerPos;
	public Transform DeerHunt;
	public Transform attackplace;
	public GameObject Source,runbut,skip,levelUp;
	public Slider slider, slidermain,slider2;
	int i;
	cyvozarunonlyjoy joyStick;
	public GameObject SideCamera,MainCamera,Controls,AttackButton;
	private int Score;
	public UnityEngine.AI.NavMeshAgent mNavMeshAgent;
	

	private bool isHitReady;
	public bool oneTimeAttack = true;
	private bool oneIndex;
	private bool isNavMesh;
	public bool isDeerRun;
	public bool waitingHealth = true;
	private bool onecounter = true;
	
	private AudioListenerScript mAudioScript;
	
	public GameObject zebralifebar,Red,zebraslider,eatbtn,eatbar;

	public bool gotoif;
	/// <summary>
	/// Doubles as the x scale of the Red bar; 0.741129 is full width.
	/// </summary>
	private float Health = 0.741129f;
	public int intslider=0;
	
	private PlayerJoyStickMouse1 ps;
	void Start()
	{
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		AttackButton.SetActive(true);
		slidermain = GameObject.Find ("Slider").GetComponent<Slider> ();
		slider = GameObject.Find ("Slider_horsebar").GetComponent<Slider> ();
		slider.interactable = false;
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();
		joyStick = GameObject.Find ("JoyStick").GetComponent<cyvozarunonlyjoy> ();
	
	
		zebraslider.SetActive (false);
		zebralifebar.SetActive (false);

	}

	// Update is called once per frame
	void Update () {
		int health = PlayerPrefs.GetInt ("health_level");
		// gotoif is raised once per player attack clip that starts while isHitReady is set, so
		// each attack deals one decrement here.
		if (health > StaticVariables.health_level_horse && gotoif) {
						
			// Each hit takes 0.07 off the bar scale: a full 0.741129 drops to about 0.041 after
			// ten hits.
			Health =Health-0.07f;
			gotoif=false;
			// Death here depends on the horsebar slider's value, not on Health.
			if (slider.value <= 0.00f) {
							zebraslider.SetActive (false);
							zebralifebar.SetActive (false);
							this.gameObject.GetComponent<Animation> ().Play ("death");
				PlayerPrefs.SetInt ("health_level", health);
				InitializeDeath ();
				
			}
			if (zebralifebar.activeSelf) {
								Red.GetComponent<RectTransform>().localScale = new Vector3(Health,0.71f,1);
							}
				} 

		float distance = Vector3.Distance (Source.transform.position, (this.gameObject.transform.position));
		
		
		// A distance of exactly 20 matches neither branch, so the previous state holds.
		if (distance < 20 && distance > 0) {
			
					isDeerRun = true;
			zebralifebar.SetActive (true);
							zebraslider.SetActive (true);
				}
				if (distance > 20) {
						isDeerRun = false;
			zebralifebar.SetActive(false);
			zebraslider.SetActive (false);
						// Setting the destination to its own position halts the agent.
						GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = gameObject.transform.position;
						gameObject.GetComponent<Animation> ().Play ("idle");
					
				}

		// oneIndex is re-armed only by the arrival check below, so a new waypoint is chosen once
		// per completed run rather than every frame.
		if (isDeerRun && oneIndex) {
			oneIndex=false;
			i = Random.Range(0,9);
			gameObject.GetComponent<Animation>().Play ("run");
			// A time of 0 makes iTween turn the deer instantly.
			iTween.LookTo (gameObject,DeerPos [i].position, 0f);
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination =  DeerPos[i].position;
			
			isDeerRun=false;
		}
		if (Source.GetComponent<Animation> ().IsPlaying ("Lion_Attack_Start") && isHitReady) {
			isHitReady = false;

			gotoif = true;
		
		}
		

		// The standard NavMeshAgent arrival test is skipped while isNavMesh marks a kill in
		// progress.
		if (!isNavMesh && !mNavMeshAgent.pathPending && mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance) {
			if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f)
			{
				oneIndex=true;
				gameObject.GetComponent<Animation>().Play ("idle");
			}
		}

	}
	void WaitForTrue() {
		waitingHealth = true;
	}
	void OnTriggerEnter(Collider other) {
			
		
		if (other.GetComponent<Collider> ().tag == "Player") {
						isNavMesh = true;
						
						isHitReady = true;
						print ("collided");
				StartCoroutine (death());
				}
		}
	
	IEnumerator death()
	{
		// The static ad counter is shared with horsebehaviorlion: two contacts increment it and
		// the third, at 2, shows an interstitial and level-up panel and resets it to 0.
		if (horsebehaviorlion.ad == 2) {
			ConsoliAds.Instance.ShowInterstitial(3);
			levelUp.SetActive(true);
			horsebehaviorlion.ad = 0;
		} else {
			horsebehaviorlion.ad++;
		}
		// health_level is read before the waits, so the later +5 is added to this value even if
		// Skip saved a higher one meanwhile.
		int level = PlayerPrefs.GetInt("health_level");
		float distance = Vector3.Distance(Source.transform.position, this.gameObject.transform.position);
		// Only contact within 6 units counts as a kill; otherwise the flags are cleared and the
		// deer carries on.
		if (distance <= 6) {
			StaticVariables.runvoice = 1;
			// At timeScale 0.1 the wait below lasts ten times the attack clip's length in real
			// seconds.
			Time.timeScale = 0.1f;
			AttackButton.SetActive(false);
			SideCamera.SetActive(true);
			Controls.SetActive(false);
			runbut.SetActive (false);
			skip.SetActive (true);
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			
			gameObject.GetComponent<Animation>().Play("death");
			Source.GetComponent<Animation>().Play ("Lion_Attack_Start");
			gameObject.GetComponent<Collider>().enabled = false;
			gameObject.GetComponent<Collider>().isTrigger = false;
			
			yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
			gameObject.transform.rotation = Quaternion.Euler(0,0,0);
			Time.timeScale=1f;
			skip.SetActive (false);

			// intslider is 1 when Skip has already shown the eat UI.
			if (!eatbtn.activeSelf && intslider == 0) {
				
				eatbtn.SetActive (true);
					eatbar.SetActive(true);
			}
			StaticVariables.runvoice = 0;
			yield return new WaitForSeconds(5);
			eatbtn.SetActive(false);
			eatbar.SetActive(false);
			intslider = 0;
			level = level + 5;
			// Example: with health_level 10, Skip writes 15, and this line also writes 10 + 5 =
			// 15, so a skipped kill still nets +5.
			PlayerPrefs.SetInt("health_level", level);
			Source.GetComponent<Animation>().Play("Lion_Idle");
			AttackButton.SetActive(true);
			SideCamera.SetActive(false);
			Controls.SetActive(true);
			runbut.SetActive (true);
			StartCoroutine(Normalizing());
			i = Random.Range(0,9);
			gameObject.GetComponent<Collider>().enabled = true;
			gameObject.GetComponent<Collider>().isTrigger = true;
			// Respawns at a random waypoint with full Health; re-enabling the collider and agent
			// lets the cycle start again.
			transform.position = new Vector3(DeerPos[i].position.x , DeerPos[i].position.y, DeerPos[i].position.z);
			Health = 0.741129f;
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
			isNavMesh = false;
		} else {
			isNavMesh = false;
			isHitReady = false;
		}
	}

	/// <summary>
	/// Ends the kill cutscene at once, opens the eat UI and adds 5 to the saved health_level.
	/// </summary>
	public void SkipUpClickListener()
	{ int health = PlayerPrefs.GetInt ("health_level");
	skip.SetActive(false);
		Time.timeScale=1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		SideCamera.SetActive(false);
		AttackButton.SetActive(true);
		Source.GetComponent<Animation>().Play("Lion_Idle");
		eatbtn.SetActive (true);
		eatbar.SetActive (true);
		intslider = 1;
		runbut.SetActive (true);
		skip.SetActive (false);
		health = health + 5;
		PlayerPrefs.SetInt ("health_level",health);

	}

	void InitializeDeath()
	{
		Handheld.Vibrate ();
	}
	
	/// <summary>
	/// Restores cameras, controls and the lion's idle clip one attack-clip length after it starts.
	/// </summary>
	IEnumerator Normalizing()
	{
		
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale=1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("Lion_Idle");

	}

}
