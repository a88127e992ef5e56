/*
 * Gives an animal hunted by a lion Source the same flee-and-kill behaviour. It flees to a random
 * DeerPos point between 8 and 20 units and halts beyond 20. On a Player trigger within 6 units it
 * plays a kill scene slowed to 0.1, driven by "Lion_Attack_Start". The kill adds 7 to the
 * "health_level" preference right after the attack clip. It then shows the eat controls for 5
 * seconds, restores the controls and respawns the animal.
 */
using UnityEngine;
using System.Collections;

public class horsebehaviorlion : MonoBehaviour {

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

	/// <summary>
	/// Counts death() calls here and in horseBehaviour, which uses this same static field; every
	/// third call shows an interstitial and levelUp.
	/// </summary>
	public static int ad=0;

	public UnityEngine.UI.Slider slider; 

	public UnityEngine.UI.Slider slidermain; 

	int i;

	public int intslider;

	cyvozarunonlyjoy joyStick;

	public GameObject SideCamera;

	public GameObject MainCamera;

	public GameObject Controls;

	public GameObject AttackButton;

	public GameObject Bars;

	public GameObject levelUp;

	int Score;





	public UnityEngine.AI.NavMeshAgent mNavMeshAgent;

	
	/// <summary>
	/// isHitReady marks a pending Player hit, isNavMesh pauses the arrival check until death()
	/// ends, and oneIndex allows one flee target per stop.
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
		AttackButton.SetActive(true);
		// Looks up the scene object named "Slider" and locks it against user input.
		slidermain = GameObject.Find ("Slider").GetComponent<UnityEngine.UI.Slider> ();
		slidermain.interactable = false;  
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		joyStick = GameObject.Find ("JoyStick").GetComponent<cyvozarunonlyjoy> ();
		zebraslider.SetActive (false);
		zebralifebar.SetActive (false);
	}

	void Update()
	{

		int level = PlayerPrefs.GetInt("health_level");
		
		// One damage step per hit, and only while the stored "health_level" is above
		// StaticVariables.health_level_horse.
		if (level > StaticVariables.health_level_horse && gotoif == true)
		{
			Health -= 0.070f;
			gotoif=false;
			GetComponent<Animation>().Play("death");
			
			PlayerPrefs.SetInt("health_level", level);
			InitializeDeath();
			
			if (zebralifebar.activeSelf) 
			{
				Red.GetComponent<RectTransform>().localScale = new Vector3 (Health, 0.71f, 1f);
			}
			
		}
		
		float dist = Vector3.Distance (Source.transform.position, gameObject.transform.position);
		
		// Between 6 and 8 units neither branch applies, and within 6 units the trigger and death()
		// take over.
		if (dist < 20f && dist >8f) 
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
			// Integer Random.Range excludes 9, so DeerPos[0] to DeerPos[8] can be picked.
			i=Random.Range(0,9);
			gameObject.GetComponent<Animation>().Play ("horse_trot");
			
			
			iTween.LookTo(this.gameObject,DeerPos[i].position, 0f );
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination=DeerPos[i].position;
			
			isDeerRun=false;
		}
		
		
		
		// The kill scene starting "Lion_Attack_Start" on Source is what turns a pending hit into
		// gotoif.
		if (Source.GetComponent<Animation>().IsPlaying("Lion_Attack_Start") && isHitReady) 
		{
			isHitReady=false;
			
			gotoif=true;
			
		}

		if (!isNavMesh && !mNavMeshAgent.pathPending && mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance)
		{
			
			if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f)
			{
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

		if (ad == 2) {
			ConsoliAds.Instance.ShowInterstitial (3);
			levelUp.SetActive (true);
			ad = 0;
		} else
			ad++;


		int level=PlayerPrefs.GetInt("health_level");


		float distance = Vector3.Distance (Source.transform.position, gameObject.transform.position);
		if (distance <= 6f) 
		{
			// runvoice stays 1 for the slowed scene. At timeScale 0.1 the scaled wait below lasts
			// ten times the clip in real time, e.g. 10 seconds for a 1-second clip.
			StaticVariables.runvoice = 1;
			Time.timeScale = 0.1f;
			AttackButton.SetActive(false);
			SideCamera.SetActive(true);
			Controls.SetActive(false);
			runnbut.SetActive(false);
			skip.SetActive(true);

			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

			gameObject.GetComponent<Animation>().Play ("death");
			Source.GetComponent<Animation>().Play ("Lion_Attack_Start");

			GetComponent<Collider>().enabled=false;
			GetComponent<Collider>().isTrigger=false;
			
			yield return new WaitForSeconds (Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
			Time.timeScale = 1f;
			skip.SetActive(false);

			gameObject.transform.rotation = Quaternion.Euler(0, 0,0);
			
			// Saved here, before the eat window, using the value read at the start of death().
			level=level+7;
			PlayerPrefs.SetInt("health_level", level);

			// Skipped when Skip was released, since SkipUpClickListener has already shown the eat
			// controls and set intslider to 1.
			if (!eatbtn.activeSelf && intslider == 0) {
				eatbtn.SetActive (true);
				eatbar.SetActive (true);
				

			}
			
			StaticVariables.runvoice = 0;
		      yield return new WaitForSeconds (5f);

			eatbtn.SetActive(false);
			eatbar.SetActive(false);
			intslider=0;

			Source.GetComponent<Animation>().Play ("Lion_Idle");
			
			AttackButton.SetActive(true);
			SideCamera.SetActive(false);
			Controls.SetActive(true);
			// Normalizing waits another attack-clip length before forcing normal time and the main
			// camera again.
			runnbut.SetActive(true);     StartCoroutine(Normalizing());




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




	/// <summary>
	/// Touch-down on Skip does nothing; the work happens on release.
	/// </summary>
	void SkipClickListener(GameObject sender) {
		
	}
	
	/// <summary>
	/// Ends the scene on release. It restores normal time, the main camera and the controls, and
	/// plays Lion_Idle on Source. It also shows the eat controls, sets intslider to 1 and adds 7 to
	/// "health_level".
	/// </summary>
	void SkipUpClickListener(GameObject sender) {
		int level=PlayerPrefs.GetInt("health_level");
		skip.SetActive(false);
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		SideCamera.SetActive(false);
		
		AttackButton.SetActive(true);
		Source.GetComponent<Animation>().Play ("Lion_Idle");
		eatbtn.SetActive(true); 
		eatbar.SetActive(true);
		intslider = 1;
		skip.SetActive(false);
		level=level+7;
		PlayerPrefs.SetInt("health_level", level);
	}
	
	IEnumerator LookAtEnemy(Transform target_transform)
	{
		yield return null; 
	}
	
	void InitializeDeath()
	{
		Handheld.Vibrate();
	}
	
	IEnumerator Normalizing()
	{
		
		yield return new WaitForSeconds (Source.GetComponent<Animation>()["Lion_Attack_Start"].length);
		Time.timeScale = 1f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play ("Lion_Idle");
		
	}
	
	


}
