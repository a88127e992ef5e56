/*
 * Drives a crocodile enemy from its distance to the Source object and from trigger contact with
 * the Player collider. Within 50 units it steers its NavMeshAgent to EnemyHuntPos, and within 10
 * it plays a bite that re-arms after 4 seconds. While the bite clip plays, StaticVariables.mHealth
 * drops by 10, at most once per 5 seconds. Trigger callbacks set isHitReady, and Update turns that
 * into 50 damage when Source plays attackNail. The second hit runs the death sequence, which
 * restores the cameras and controls and destroys the object after 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class CrocodileBehaviour : MonoBehaviour
{
   
	public Transform DeerHunt;
	/// <summary>
	/// Set by trigger entry, or by OnTriggerStay on a 5-second rate, with the Player collider;
	/// cleared on exit or once Update has counted a hit.
	/// </summary>
	private bool isHitReady;
    /// <summary>
    /// Lets OnTriggerStay re-arm isHitReady at most once every 5 seconds while the player stays
    /// inside the trigger.
    /// </summary>
    private bool oneTimeAttack = true;   
    private bool isChasing;
    public Transform EnemyHuntPos;
    public GameObject Source;
    private bool DeathTrue;
    public GameObject Red;
    public GameObject Black;
    /// <summary>
    /// Bite cooldown: cleared by a bite or by a landed hit, and set back by BiteAgain 4 seconds
    /// later.
    /// </summary>
    private bool isBite = true;
    public GameObject SideCamera;
    public GameObject MainCamera;
    public GameObject Controls;
    public GameObject AttackButton;
    public GameObject Bars;
    private bool oneDeath = true;

    /// <summary>
    /// Limits player damage to once per 5 seconds while biteHigh is playing, since IsPlaying stays
    /// true for many frames.
    /// </summary>
    private bool waitingHealth = true;
    
    private float Health = 100;

    private AudioListenerScript mAudioScript;
   
    void Start() 
    {
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();
        
    }

    private void BiteAgain ()
    {
        isBite = true;
    }

    void Update()
	{
        float distance = Vector3.Distance(Source.transform.position, gameObject.transform.position);
        // Example: at 30 units the crocodile chases but neither bites nor swims; at 8 it chases
        // and bites if ready; at 60 it stops steering and plays swim.
        if (distance < 50)
        {
            isChasing = true;
        }
        else
        {
            isChasing = false;
        }
		if (distance <= 10 && isBite)
		{
            isBite = false;
            mAudioScript.playMusic(1);
            if (DeathTrue == false)
            {
                gameObject.GetComponent<Animation>().Play("biteHigh");
            }
            // Re-enables biting after 4 seconds, whether or not the bite animation played.
            Invoke("BiteAgain", 4);
		}
        // The first test is implied by the second, so swim starts only beyond 50 units.
        if ((distance > 10) && (distance > 50))
		{gameObject.GetComponent<Animation>().Play("swim");}
        
        if (isChasing)
        {
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;
        }
        // Each landed player attack costs 50, so two hits bring Health from 100 to 0; isHitReady
        // is cleared so one trigger entry counts once.
        if (Source.GetComponent<Animation>().IsPlaying("attackNail") && isHitReady)
		{
            isHitReady = false;
            Health = Health - 50;
            // Red's x scale follows Health as a fraction of 100: 100 → 1, one hit 50 → 0.5, two
            // hits 0 → 0.
            float size = Health;
            size = size / 100;
            if (size < 0)
            {
                Red.SetActive(false);
            }
            Red.transform.localScale = new Vector3(size, 1f, 1f);
            // BiteAgain is scheduled only when no call is pending, because isBite is false only
            // while one is queued.
            if (isBite) Invoke("BiteAgain", 4);
            isBite = false;
            if (Health <= 0)
            {
                isBite = false;
                DeathTrue = true;
                Health = 0;
                // oneDeath keeps the death sequence to a single run, even if more hits land before
                // Destroy takes effect.
                if (oneDeath)
                {
                    oneDeath = false;
                    gameObject.GetComponent<Animation>().Play("death");
                    InitializeDeath();
                }
            }
		}
        if (gameObject.GetComponent<Animation>().IsPlaying("biteHigh") && waitingHealth)
        {
            Invoke("WaitForTrue", 5);
            waitingHealth = false;
            StaticVariables.mHealth -= 10;
            // Finds the bar object by name on each bite before notifying its
            // HealthBarManagerTiger.
            GameObject.Find("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManager");
        }

	}

    private void WaitForTrue ()
    {
        waitingHealth = true;
    }

	void OnTriggerEnter(Collider other)
	{
        if (other.GetComponent<Collider>().tag == "Player")
        {
            isHitReady = true;
        }
	}

	void OnTriggerStay(Collider other)
	{
        if ((other.GetComponent<Collider>().tag == "Player") && oneTimeAttack)
		{
            oneTimeAttack = false;
            isHitReady = true;
            Invoke ("AgainAttack", 5);
		}
	}

    private void AgainAttack ()
    {
        oneTimeAttack = true;
    }

	void OnTriggerExit(Collider other)
	{
        if (other.GetComponent<Collider>().tag == "Player")
		{
            isHitReady = false;
            gameObject.GetComponent<Animation>().Play("swim");
		}
	}

    private void InitializeDeath ()
    {
        Handheld.Vibrate ();
        gameObject.GetComponent<Animation>().Stop ("biteHigh");
        mAudioScript.playMusic(12);
        // StartCoroutine runs Normalizing up to its first yield at once, so isDeathAppear is back
        // to false before this method returns.
        StaticVariables.isDeathAppear = true;
        Source.GetComponent<Animation>().Play("attackNail");
        StaticVariables.NoofAnimalsDied ++;
        gameObject.GetComponent<Animation>().Play ("death");
        StartCoroutine (Normalizing());
        // The 2-second delay lets the death animation and Normalizing start before the object is
        // removed.
        Destroy (gameObject, 2);
        StaticVariables.CrocodileHealth = false;
    }

    IEnumerator Normalizing ()
    {
        StaticVariables.isDeathAppear = false;
        // WaitForSeconds counts scaled time, so Time.timeScale is set to 1 only after that much
        // game time has passed.
        yield return new WaitForSeconds (Source.GetComponent<Animation>()["attack"].length);
        Time.timeScale = 1;

        SideCamera.SetActive (false);
        MainCamera.SetActive (true);
        Bars.SetActive (true);
        Controls.SetActive (true);
        Source.GetComponent<Animation>().Play("idle");
    }

}
