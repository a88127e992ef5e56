/*
 * Drives a wolf against the Source object. It chases once within 50 units, bites within 5, loses
 * health when Source hits it during "attackNail", and on death runs a slowed side-camera sequence
 * before restoring the game view. Timing relies on flags that Invoke re-arms: isBite after 4 s,
 * waitingHealth after 5 s and oneTimeAttack after 5 s. The trigger callbacks set isHitReady, which
 * Update consumes.
 */
using UnityEngine;
using System.Collections;

public class WolfBehaviour : MonoBehaviour {
	
	// Follow
	public Transform EnemyHuntPos;
	public GameObject Source;
	public GameObject Red;
	public GameObject Black;
	private bool oneTimeAttack = true;
	bool isHitReady;
	bool isChasing;
	bool isBite = true;
	bool DeathTrue = false;
	
	bool oneDeath = true;
	//
	public GameObject SideCamera;
	// Automatic Assining
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	bool isStoprun = false;
	public GameObject Skip;
	bool waitingHealth = true;
	float Health = 100.0f;
	private AudioListenerScript mAudioScript;

	void Start () {
		
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
		
	}
	
	void BiteAgain()
	{
		print("come here");
		isBite = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		float distance = Vector3.Distance(Source.transform.position, gameObject.transform.position);
		if( distance < 50 )
		{
			// Run 
			isChasing = true;
		}
		
		// After a bite, isBite stays false until BiteAgain runs 4 s later. isStoprun is only ever
		// set true in this class, so after the first bite Update no longer plays idle or run.
		if( distance <=5 )
		{
			if( isBite )
			{
				isBite = false;
				mAudioScript.playMusic(1);
				
				// Set Attack
				if( !DeathTrue)
				{
					isStoprun = true;
					gameObject.GetComponent<Animation>().Play( "attack" );
				}
				Invoke("BiteAgain",4.0f);
			}
			
			
		}
		if( distance > 50 && !isStoprun)
		{
			gameObject.GetComponent<Animation>().Play( "idle" );
		}
		// isChasing is never cleared in this class, so after the first approach the NavMeshAgent
		// keeps heading to EnemyHuntPos.
		if( isChasing )
		{
			if( !isStoprun)
			{
				gameObject.GetComponent<Animation>().Play( "run" );
			}
			GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
			
		}
		// A hit counts only while Source plays "attackNail" and a trigger contact has set
		// isHitReady. Clearing the flag limits each contact to one hit.
		if( Source.GetComponent<Animation>().IsPlaying( "attackNail") && isHitReady )
		{
			isHitReady = false;
			// Two hits kill from 100. The red bar width is Health/1000, so 50 health gives 0.05.
			// The bar is hidden only if Health goes below zero.
			Health = Health-50.0f;
			float newX;
			
			newX = Health  ;
			newX /= 1000;
			if( newX < 0 )
			{
				Red.SetActive(false);
			}
			Red.transform.localScale = new Vector3( newX ,0.1f,0.1f);
			// Being hit also holds off the next bite for 4 s.
			if( isBite ) Invoke("BiteAgain",4.0f);
			isBite = false;
			if( Health <=0)
			{
				isBite = false;
				DeathTrue = true;
				Health = 0f;
				if( oneDeath )
				{
					oneDeath = false;
					gameObject.GetComponent<Animation>().Play( "death");
					InitializeDeath();
				}
			}
		}
		// Final Shoot
		if(gameObject.GetComponent<Animation>().IsPlaying("attack") && waitingHealth)
		{
			// While the attack clip plays, the player loses 10 health at most once every 5 s, and
			// the HealthBarManagerTiger on the object named red is asked to refresh.
			Invoke("WaitForTrue",5.0f);
			waitingHealth = false;
			StaticVariables.mHealth  = StaticVariables.mHealth - 10;
			GameObject.Find("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManager");
		}
	}
	
	void WaitForTrue()
	{
		waitingHealth = true;
	}
	// if Collder
	void OnTriggerEnter (Collider other)
	{
		if( other.GetComponent<Collider>().tag == "Player")
		{
			isHitReady = true;
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		if( other.GetComponent<Collider>().tag == "Player" )
		{
			// While the player stays inside the trigger, a hit is re-armed at most once every 5 s
			// through AgainAttack.
			if( oneTimeAttack )
			{
				oneTimeAttack = false;
				isHitReady = true;
				Invoke ("AgainAttack", 5.0f);
			}
		}
	}
	
	void AgainAttack()
	{
		oneTimeAttack = true;
	}
	void OnTriggerExit (Collider other)
	{
		if( other.GetComponent<Collider>().tag == "Player")
		{
			isHitReady = false;
			
			gameObject.GetComponent<Animation>().Play( "run" );
		}
	}
	void InitializeDeath()
	{
		// Halving timeScale slows the kill sequence. The HUD stays hidden and Skip stays shown
		// until Normalizing restores them.
		Handheld.Vibrate();
		Time.timeScale = .5f;
		SideCamera.SetActive(true);
		MainCamera.SetActive( false);
		Controls.SetActive(false);
		Bars.SetActive(false);
		Skip.SetActive(true);
		
		AttackButton.SetActive(false);
		Source.GetComponent<Animation>().Play("attack" );
		
		StaticVariables.isDeathAppear = true;
		StaticVariables.NoofAnimalsDied ++;
		gameObject.GetComponent<Animation>().Play("death");
		Destroy (gameObject,3.0f);
		StaticVariables.CrocodileHealth = false;
		StartCoroutine(Normalizing());
	}
	
	IEnumerator Normalizing()
	{
		// StartCoroutine runs this part at once, so isDeathAppear is cleared in the same call that
		// set it.
		StaticVariables.isDeathAppear = false;
		// WaitForSeconds uses scaled time, so at timeScale 0.5 a 1 s attack clip keeps the side
		// camera on for 2 s of real time.
		yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
		Time.timeScale = 1.0f;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Bars.SetActive(true);
		Skip.SetActive(false);
		Controls.SetActive(true);
		Source.GetComponent<Animation>().Play("idle");
	}
	
}
