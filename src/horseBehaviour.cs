/*
 * Runs a fleeing animal chased by Source. Each frame it measures the distance to Source. Between 6
 * and 20 units it runs to a random DeerPos point, beyond 20 it halts, and it idles once the
 * NavMeshAgent stops. A trigger from a "Player"-tagged collider starts death(). With Source within
 * 6 units, death() plays a slowed kill scene, offers the eat controls, adds 7 to the
 * "health_level1" preference and respawns the animal. Releasing Skip ends the scene early through
 * SkipUpClickListener.
 */
using UnityEngine;
using System.Collections;

public class horseBehaviour : MonoBehaviour {

	/// <summary>
	/// Sets the width of the Red bar; each damaging hit takes 0.070 off and a respawn restores this
	/// starting value.
	/// </summary>
	private float Health = 0.741129f;


	private bool onecounter = true;

	public bool waitingHealth = true;

	public bool oneTimeAttack = true;

	public Transform[] DeerPos;

	public Transform DeerHunt;

	public Transform attackplace;

	public GameObject Source;

	public GameObject runnbut;

	public GameObject skip;

	public UnityEngine.UI.Slider slider; 

	public UnityEngine.UI.Slider slidermain; 

	int i;

	public int intslider;

	PlayerJoyStick joyStick;

	public GameObject SideCamera;

	public GameObject MainCamera;

	public GameObject Controls;

	public GameObject AttackButton;

	public GameObject Bars;

	public GameObject levelUp;

	int Score;





	public UnityEngine.AI.NavMeshAgent mNavMeshAgent;

	
	/// <summary>
	/// A Player hit sets isHitReady, and the first frame Source then plays "Take 001" turns it into
	/// gotoif. isNavMesh holds from the hit until death() finishes, so the arrival check skips.
	/// oneIndex allows one new flee target per stop.
	/// </summary>
	private bool isHitReady;
	private bool oneIndex ;
	private bool isNavMesh ;
	public bool isDeerRun ;

	AudioListenerScript mAudioScript;

	public GameObject zebralifebar;
	public GameObject Red;
	public GameObject zebraslider;

	public GameObject eatbtn; 
	public GameObject eatbar;

	public bool gotoif=false;


	private PlayerJoyStickMouse1 ps;




	// Use this for initialization
	void Start () {
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
		if(skip!=null)
		{
			skip.GetComponent<DialogButton>().TouchDown_Click_Event += SkipClickListener;
			skip.GetComponent<DialogButton>().TouchUp_Click_Event += SkipUpClickListener;
		}

		AttackButton= GameObject.Find("attackbutton");
		AttackButton.SetActive(true);
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		joyStick = GameObject.Find ("JoyStick").GetComponent<PlayerJoyStick> ();
		zebraslider.SetActive (false);
		zebralifebar.SetActive (false);
	}

	void Update()
	{

		int level = PlayerPrefs.GetInt("health_level1");
		
		// Damage is applied once per hit, and only while the stored level exceeds
		// StaticVariables.health_level_horse; the level itself is written back unchanged.
		if (level > StaticVariables.health_level_horse && gotoif == true)
		{
			Health -= 0.070f;
			gotoif=false;
			GetComponent<Animation>().Play("death");
			
			PlayerPrefs.SetInt("health_level1", level);
			InitializeDeath();
			
			if (zebralifebar.activeSelf) 
			{
				Red.GetComponent<RectTransform>().localScale = new Vector3 (Health, 0.71f, 1f);
			}
			
		}
		
		float dist = Vector3.Distance (Source.transform.position, gameObject.transform.position);
		
		// Within 6 units neither branch runs, which leaves movement to the trigger and death();
		// exactly 20 units also changes nothing.
		if (dist < 20f && dist >6f) 
		{
			isDeerRun =true;
			zebralifebar.SetActive (true);
			zebraslider.SetActive (true);
		}
		
		if(dist > 20f) 
		{
			isDeerRun=false;
			zebralifebar.SetActive (false);
			zebraslider.SetActive (false);
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination=this.gameObject.transform.position;
			gameObject.GetComponent<Animation>().Play ("horse_looking_around");
		}
		
		if (isDeerRun && oneIndex)
		{
			oneIndex=false;
			// Integer Random.Range excludes its upper bound, so DeerPos[0] to DeerPos[8] can be
			// picked and DeerPos needs at least 9 entries.
			i=Random.Range(0,9);
			gameObject.GetComponent<Animation>().Play ("horse_trot");
			
			
			iTween.LookTo(this.gameObject,DeerPos[i].position, 0f );
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination=DeerPos[i].position;
			
			isDeerRun=false;
		}
		
		
		
		if (Source.GetComponent<Animation>().IsPlaying("Take 001") && isHitReady) 
		{
			isHitReady=false;
			
			gotoif=true;
			
		}

		if (!isNavMesh && !mNavMeshAgent.pathPending && mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
		{
			
			if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f)
			{
				// Re-arming oneIndex here is what lets the next flee pick a new DeerPos point.
				oneIndex=true;
				gameObject.GetComponent<Animation>().Play ("idle");
			}
		}
		
	}

	void WaitForTrue()
	{
		waitingHealth = true;
	}
	void OnTriggerEnter (Collider other) 
	{
		
		if (other.GetComponent<Collider>().tag == "Player")

		{
			isNavMesh=true;
			isHitReady=true;



			Debug.Log ("collided");

			StartCoroutine(death());
		}
	}
	
	IEnumerator death()
	{


		// The static counter on horsebehaviorlion counts every Player trigger: from 0 it goes to
		// 1, then 2, and the third call shows an interstitial and levelUp and resets it to 0.
		if (horsebehaviorlion.ad == 2) {
			ConsoliAds.Instance.ShowInterstitial (3);
			levelUp.SetActive (true);
			horsebehaviorlion.ad = 0;
		} else
			horsebehaviorlion.ad++;
		
		// Read before the waits, so the value saved later is this earlier one plus 7, e.g. 100
		// becomes 107.
		int level=PlayerPrefs.GetInt("health_level1");


		float distance = Vector3.Distance (Source.transform.position, gameObject.transform.position);
		if (distance <= 6f) 
		{
			// WaitForSeconds runs on scaled time, so at 0.30 a 1-second "Take 001" keeps the scene
			// up for about 3.3 real seconds.
			Time.timeScale = 0.30f;
			mAudioScript.stopWalkingSound();
			AttackButton.SetActive(false);
			SideCamera.SetActive(true);
			Controls.SetActive(false);
			runnbut.SetActive(false);
			skip.SetActive(true);

			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

			gameObject.GetComponent<Animation>().Play ("death");
			Source.GetComponent<Animation>().Play ("Take 001");

			// Turned off so no further trigger restarts death() while this scene runs.
			GetComponent<Collider>().enabled=false;
			GetComponent<Collider>().isTrigger=false;

			yield return new WaitForSeconds (Source.GetComponent<Animation>()["Take 001"].length);
			Time.timeScale = 1f;
			skip.SetActive(false);
			
			Controls.SetActive(true);
		      
		       runnbut.SetActive(true);
		       AttackButton.SetActive(true);
			
			
			// intslider is 1 when Skip was released, which has already shown the eat controls;
			// otherwise they appear here.
			if (!eatbtn.activeSelf && intslider == 0) {
				eatbtn.SetActive (true);
				eatbar.SetActive (true);
				

			}

			gameObject.transform.rotation = Quaternion.Euler(0, 0,0);
			
			SideCamera.SetActive(false);
			
			yield return new WaitForSeconds (5f);

			eatbtn.SetActive(false);
			eatbar.SetActive(false);
			intslider=0;

			level = level + 7;
			PlayerPrefs.SetInt("health_level1", level);
			Source.GetComponent<Animation>().Play ("idle");
			StartCoroutine(Normalizing());
			
			i=Random.Range(0,9);
			
			GetComponent<Collider>().enabled=true;
			GetComponent<Collider>().isTrigger=true;
			
			transform.position = new Vector3(DeerPos[i].position.x, DeerPos[i].position.y, DeerPos[i].position.z);
			Health = 0.741129f;
			
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
			
			isNavMesh=false;
		} else {
			isNavMesh=false;
			isHitReady=false;
		}
	}




	void SkipClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound ();
		
	}
	
	/// <summary>
	/// Ends the kill scene on release. It restores normal time, the cameras and the controls. It
	/// shows the eat controls and sets intslider so death() won't show them again. It also adds 7
	/// to "health_level1".
	/// </summary>
	void SkipUpClickListener(GameObject sender) {
	


		mAudioScript.stopWalkingSound ();
		int level = PlayerPrefs.GetInt ("health_level1");

		mAudioScript.stopWalkingSound();
		skip.SetActive(false);
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		eatbtn.SetActive(true); 
		eatbar.SetActive(true);
		intslider = 1;

		SideCamera.SetActive(false);
		
		 AttackButton.SetActive(true);
		   Source.GetComponent<Animation>().Play ("idle");
		   runnbut.SetActive(true);
		   skip.SetActive(false); StartCoroutine(Normalizing());
		
		level = level + 7;
		PlayerPrefs.SetInt("health_level1", level);
	}
	
	IEnumerator LookAtEnemy(Transform target_transform)
	{
		yield return null; 
	}
	
	/// <summary>
	/// Waits one more "Take 001" length, then forces normal time, the main camera, the controls and
	/// Source's idle clip.
	/// </summary>
	IEnumerator Normalizing()
	{

		yield return new WaitForSeconds (Source.GetComponent<Animation>()["Take 001"].length);
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play ("idle");
		
	}
	
	
	
	void InitializeDeath()
	{
		Handheld.Vibrate();
	}


}
