/*
 * Moves a deer between DeerPos waypoints when the Source comes within 6 to 20 units, showing its
 * life bar and slider, and makes it stop and idle beyond 20. When the Player collider enters its
 * trigger, the death coroutine checks the distance again. Within 6 units it plays a slowed kill
 * scene on the side camera, then shows the eat UI for 5 seconds, adds 5 to the saved
 * "health_level1" and respawns the deer at a random waypoint. The Skip button ends the scene early
 * through its touch events. Update uses the saved level and gotoif to shrink the life bar and
 * vibrate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DeerBahaviour : MonoBehaviour
{
    public Transform[] DeerPos;
    public Transform DeerHunt;
    /// <summary>
    /// Waypoint index from Random.Range(0, 9), which gives 0 to 8 for ints, so DeerPos needs at
    /// least 9 entries.
    /// </summary>
    private int i;
    public Transform attackplace;
    public GameObject Source;
    private bool isHitReady;
    /// <summary>
    /// Set once the agent has arrived or stopped; lets the flee logic pick exactly one new
    /// waypoint.
    /// </summary>
    private bool oneIndex;

    /// <summary>
    /// True from a Player trigger entry until the death coroutine ends; it suppresses the arrival
    /// check that would set oneIndex and play idle.
    /// </summary>
    private bool isNavMesh;
    public bool isDeerRun;
    private AudioListenerScript mAudioScript;

    public GameObject runbut;


    public GameObject Skip;
    public GameObject zebralifebar;
    public GameObject Red;
    public Slider slider;
    public Slider slidermain;
    public GameObject zebraslider;
    /// <summary>
    /// Set to 1 by the Skip button so the death coroutine does not show the eat UI again; the
    /// coroutine resets it to 0.
    /// </summary>
    public int intslider;

    private PlayerJoyStick joyStick;

    public GameObject SideCamera;
    public GameObject MainCamera;
    public GameObject Controls;
    public GameObject AttackButton;
    public UnityEngine.AI.NavMeshAgent mNavMeshAgent;
    public GameObject Bars;

    public GameObject levelUp;

    private int Score;

	public GameObject eatbtn;
	public GameObject eatbar;
    /// <summary>
    /// Set when Source plays "Take 001" while isHitReady is true; Update consumes it once.
    /// </summary>
    public bool gotoif;
    /// <summary>
    /// Used directly as the Red bar's x scale and cut by 0.07 per consumed hit, e.g. 0.741129 →
    /// 0.671129.
    /// </summary>
    private float Health = 0.741129f;
    private bool onecounter = true;
    public bool waitingHealth = true;
    public bool oneTimeAttack = true;

    public Slider slider2;
    private PlayerJoyStickMouse1 ps;

    void Start() 
	{
		eatbtn.SetActive (false);
		eatbar.SetActive (false);
        if(Skip!=null)
        {
            Skip.GetComponent<DialogButton>().TouchDown_Click_Event += SkipClickListener;
            Skip.GetComponent<DialogButton>().TouchUp_Click_Event += SkipUpClickListener;
        }
        AttackButton = GameObject.Find ("attackbutton");
        // GameObject.Find returns only active objects, so "attackbutton" must be active when Start
        // runs.
        AttackButton.SetActive (true);
        slidermain = GameObject.Find("Slider").GetComponent<Slider>();
        slider.interactable = false;
        slidermain.interactable = false;

        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioListenerScript>();

        joyStick = GameObject.Find("JoyStick").GetComponent<PlayerJoyStick>();

        zebraslider.SetActive(false);
        zebralifebar.SetActive(false);
        
    }

    void Update()
    {
        int level = PlayerPrefs.GetInt("health_level1");
        if (level > StaticVariables.health_level_horse && gotoif)
        {
            Health = Health - 0.07f;
            gotoif = false;
            gameObject.GetComponent<Animation>().Play("death");
            PlayerPrefs.SetInt("health_level1", level);
            InitializeDeath();
            if (zebralifebar.activeSelf == true)
            {
                // The new scale is applied only while the life bar is shown, though Health drops
                // either way.
                Red.GetComponent<RectTransform>().localScale = new Vector3(Health, 0.71f, 1f);
            }
        }
		float distance = Vector3.Distance (Source.transform.position, gameObject.transform.position);



		// Example: at 15 units the deer flees and shows its bars; at 25 it stops and idles; at
		// exactly 20, or 6 and below, the previous state stands.
		if (distance < 20 && distance > 6) {
            isDeerRun = true;
            zebralifebar.SetActive(true);
            zebraslider.SetActive(true);
        } else if (distance > 20) {
            isDeerRun = false;
            zebralifebar.SetActive(false);
            zebraslider.SetActive(false);
            GetComponent<UnityEngine.AI.NavMeshAgent>().destination = gameObject.transform.position;
			gameObject.GetComponent<Animation>().Play ("idle");
        }
		// isDeerRun is consumed at once, and oneIndex allows a new destination only after the
		// previous one was reached.
		if (isDeerRun == true && oneIndex == true) {
			oneIndex = false;
			i = Random.Range (0, 9);
			gameObject.GetComponent<Animation> ().Play ("run");
			// A time of 0 turns the deer to face the waypoint at once.
			iTween.LookTo (gameObject, DeerPos [i].position, 0f);
			GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = DeerPos [i].position;
			isDeerRun = false;
		}
		if (Source.GetComponent<Animation> ().IsPlaying ("Take 001") && isHitReady) {
			isHitReady = false;
			gotoif = true;
		}
		// Arrival check: no path is being computed, the agent is within stopping distance, and it
		// either has no path or has stopped moving.
		if (!isNavMesh && !mNavMeshAgent.pathPending && mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance) {
			if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f) {
				oneIndex = true;
				gameObject.GetComponent<Animation> ().Play ("idle");
			}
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
                isNavMesh = true;
                isHitReady = true;
                Debug.Log("collided");
            StartCoroutine(death());
            }
        
    }

    IEnumerator death()
    {
        
        // Shared counter: the ad and the level-up panel are shown when it has reached 2, after
        // which it is reset to 0; otherwise it is increased.
        if (horsebehaviorlion.ad == 2)
        {
            ConsoliAds.Instance.ShowInterstitial(3);
            levelUp.SetActive(true);
            horsebehaviorlion.ad = 0;
        }
        else
        {
            horsebehaviorlion.ad++;
        }

        int level = PlayerPrefs.GetInt("health_level1");

        float distance = Vector3.Distance(Source.transform.position, this.gameObject.transform.position);
        // Farther than 6 units the entry only clears the flags, and the deer keeps running.
        if (distance <= 6)
        {
            // At 0.3 time scale, a wait of N game seconds lasts about N/0.3 real seconds, e.g. a
            // 2-second clip takes about 6.7 seconds, matching the slowed clip.
            Time.timeScale = 0.3f;
            AttackButton.SetActive(false);
            SideCamera.SetActive(true);
            Controls.SetActive(false);
            runbut.SetActive(false);
            Skip.SetActive(true);

            this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            this.gameObject.GetComponent<Animation>().Play("death");
            Source.GetComponent<Animation>().Play("Take 001");

            // Disabling the collider stops new trigger entries from restarting this coroutine
            // during the scene.
            this.gameObject.GetComponent<Collider>().enabled = false;
            this.gameObject.GetComponent<Collider>().isTrigger = false;
            yield return new WaitForSeconds(Source.GetComponent<Animation>()["Take 001"].length);
            Time.timeScale = 1;
            Skip.SetActive(false);
			// The eat UI is shown here only if Skip has not already shown it.
			if(!eatbtn.activeSelf && intslider == 0)
			{
				eatbtn.SetActive(true);
				eatbar.SetActive(true);
			}
            Controls.SetActive(true);
            this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);

            SideCamera.SetActive(false);
            AttackButton.SetActive(true);
            runbut.SetActive(true);
            yield return new WaitForSeconds(5);
			eatbtn.SetActive(false);
			eatbar.SetActive(false);
            intslider = 0;
            // Example: a saved level of 10 becomes 15.
            level += 5;
            PlayerPrefs.SetInt("health_level1", level);
            Time.timeScale = 1;
            Source.GetComponent<Animation>().Play("idle");
            SideCamera.SetActive(false);
            // Normalizing waits another "Take 001" length before it restores the main camera and
            // controls.
            StartCoroutine(Normalizing());
            i = Random.Range(0, 9);
            this.gameObject.GetComponent<Collider>().enabled = true;
            this.gameObject.GetComponent<Collider>().isTrigger = true;
            this.transform.position = new Vector3(DeerPos[i].position.x, DeerPos[i].position.y, DeerPos[i].position.z);
            // Resets the health and the bar value for the respawned deer.
            Health = 0.741129f;
            this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            isNavMesh = false;

        }
        else
        {
            isNavMesh = false;
            isHitReady = false;
        }
    }
    private void SkipClickListener(GameObject sender)
    {
        mAudioScript.playButtonClickSound();
    }
    private void SkipUpClickListener(GameObject sender)
    {
        int level = PlayerPrefs.GetInt("health_level1");
        Skip.SetActive(false);
        Time.timeScale = 1;
        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Controls.SetActive(true);
        eatbtn.SetActive(true);
        eatbar.SetActive(true);
        // Marks that the eat UI is already shown, so the running death coroutine does not show it
        // again.
        intslider = 1;
        SideCamera.SetActive(false);
        AttackButton.SetActive(true);
        Source.GetComponent<Animation>().Play("idle");
        runbut.SetActive(true);
        Skip.SetActive(false);
        StartCoroutine(Normalizing());
        level += 5;
        PlayerPrefs.SetInt("health_level1", level);
    }

    /// <summary>
    /// Only vibrates; the bar and the animation are handled by Update.
    /// </summary>
    private void InitializeDeath()
    {
        Handheld.Vibrate();
    }

    IEnumerator Normalizing()
    {
        yield return new WaitForSeconds(Source.GetComponent<Animation>()["Take 001"].length);
        Time.timeScale = 1;

        SideCamera.SetActive(false);
        MainCamera.SetActive(true);
        Controls.SetActive(true);
        Source.GetComponent<Animation>().Play("idle");
    }
}
