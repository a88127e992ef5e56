/*
 * Controls an enemy cheetah that chases the player (Source), bites at close range and loses health
 * when hit. Update reads the distance each frame: within 50 units the chase starts and steers the
 * NavMeshAgent to EnemyHuntPos, and within 5 units it bites. The trigger callbacks arm isHitReady,
 * so a player attack inside the trigger costs 10 health. The cheetah's own attack animation takes
 * 15 from the shared player health every 3 seconds. At zero health InitializeDeath runs once,
 * shows a slow-motion side-camera view and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class CheetahBehaviour : MonoBehaviour {

    public Transform EnemyHuntPos;
    public GameObject Source, Red, Black;
    public GameObject SideCamera, MainCamera, Controls, AttackButton, Bars;
    public GameObject Skip;

    bool oneTimeAttack = true;
    private bool isHitReady;
    private bool isChasing;
    bool DeathTrue;
    bool isStoprun;
    /// <summary>
    /// Gates bites: cleared on each bite or hit, and set again by BiteAgain 4 seconds later.
    /// </summary>
    bool isBite = true;
    bool oneDeath = true;
    bool waitingHealth = true;

    private AudioListenerScript mAudioScript;
    float Health = 100;
    // Use this for initialization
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

        // isChasing is never cleared, so once the player comes within 50 units the cheetah keeps
        // chasing even after they move away.
        if (distance < 50)
        {
            isChasing = true;
        }

        // A bite plays sound code 1 and, unless dead, the attack animation. isStoprun stays set
        // from then on, so the run and idle animations below stop being forced.
        if (distance <= 5 && isBite)
        {
            isBite = false;
            mAudioScript.playMusic(1);
            if (!DeathTrue)
            {
                isStoprun = true;
                GetComponent<Animation>().Play("attack");
            }
            Invoke("BiteAgain", 4);
        }

        if (distance > 50  && !isStoprun)
        {
            GetComponent<Animation>().Play("idle");

        }

        if (isChasing)
        {
            if (!isStoprun)
            GetComponent<Animation>().Play("run");
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = EnemyHuntPos.position;

        }

        // A hit counts only while the player plays "attackNail" inside the trigger. Clearing
        // isHitReady limits it to one hit per trigger entry or per 5 s stay.
        if (Source.GetComponent<Animation>().IsPlaying("attackNail") && isHitReady)
        {
            isHitReady = false;
            // Ten hits take Health from 100 to 0. The bar's x scale is Health/1000; for example,
            // 90 gives 0.09.
            Health = Health - 10;

            float size = Health;
            size /= 1000;
            if (size < 0)
            {
                Red.SetActive(false);
            }
            Red.transform.localScale = new Vector3(size, 0.1f, 0.1f);
            // A hit also postpones the next bite: BiteAgain is scheduled only if none is already
            // pending, and biting stays off until it runs.
            if (isBite) Invoke("BiteAgain", 4);
            isBite = false;

            if (Health <= 0)
            {
                isBite = false;
                DeathTrue = true;
                Health = 0;
                // oneDeath limits InitializeDeath to a single run, even if more hits land during
                // the death animation.
                if (oneDeath)
                {
                    oneDeath = false;
                    GetComponent<Animation>().Play("death");
                    InitializeDeath();
                }
                
            }
        }


        // waitingHealth lets one attack cost the player 15 health, and WaitForTrue re-arms it
        // after 3 seconds, so a looping attack animation drains 15 every 3 seconds.
        if (GetComponent<Animation>().IsPlaying("attack") && waitingHealth)
        {
            Invoke("WaitForTrue", 3f);
            waitingHealth = false;
            StaticVariables.mHealth -= 15f;
            GameObject.Find("red").GetComponent<HealthBarManagerTiger>().SendMessage("HealthManager");
        }
    }

    void WaitForTrue()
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
        // Staying inside the trigger re-arms a hit at most once per 5 seconds; AgainAttack resets
        // oneTimeAttack.
        if ((other.GetComponent<Collider>().tag == "Player" && oneTimeAttack))
        {
            oneTimeAttack = false;
            isHitReady = true;
            Invoke("AgainAttack", 5);
        }

    }

    void AgainAttack()
    {
        oneTimeAttack = true;
    }

     void OnTriggerExit(Collider other)
    {
        if(other.GetComponent<Collider>().tag == "Player")
        {
            isHitReady = false;
            GetComponent<Animation>().Play("run");
        }
    }

    /// <summary>
    /// Switches to the side camera at half speed, hides the HUD, shows Skip, counts the kill and
    /// destroys this cheetah 5 seconds later. Normalizing undoes the camera and time changes after
    /// the player's attack clip.
    /// </summary>
    void InitializeDeath()
    {
        Handheld.Vibrate();
        Time.timeScale = 0.5f;
        SideCamera.SetActive(true);
        MainCamera.SetActive(false);
        Controls.SetActive(false);
        Bars.SetActive(false);
        Skip.SetActive(true);
        AttackButton.SetActive(false);
        Source.GetComponent<Animation>().Play("attack");
        StaticVariables.isDeathAppear = true;
        StaticVariables.NoofAnimalsDied += 1;
        GetComponent<Animation>().Play("death");
        StartCoroutine(Normalizing());
        Destroy(gameObject, 5f);
        StaticVariables.CrocodileHealth = false;
    }

    IEnumerator Normalizing()
    {
        StaticVariables.isDeathAppear = false;
        // Waits in scaled time, so at scale 0.5 the slow-motion view lasts twice the clip length
        // in real seconds.
        yield return new WaitForSeconds(Source.GetComponent<Animation>()["attack"].length);
        Time.timeScale = 1f;
        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Bars.SetActive(true);
        Controls.SetActive(true);
        Source.GetComponent<Animation>().Play("idle");
    }
}
