/*
 * Holds the player's movement mode and plays its animations by the names of clips assigned in the
 * inspector. The sneak and run flags are set by button callbacks or, in Update, by the space and z
 * keys. Other scripts read the flags and call the Run*Anim helpers. Start sets the time scale to
 * 0, so the game stays frozen until another script resumes it.
 */
using UnityEngine;

public class ClickListeners : MonoBehaviour {

    public Transform player;
    public GameObject AttackButton;
    public AnimationClip AttackAnim, EatAnim, RunAnim, SneekAnim, WalkAnim, IdleAnim, RoarAnim;
    [HideInInspector]
    public bool SneekMode_bool, RunMode_bool;


    // Use this for initialization
    void Awake()
    {
        RunMode_bool = false; SneekMode_bool = false;

    }

    void Start () {
        Time.timeScale = 0;
    }

    public void SneekButtonClickListener(GameObject sender)
    {
        SneekMode_bool = true;
    }

    public void SneekButtonUpClickListener(GameObject sender)
    {
        SneekMode_bool = false;
    }

    public void RunModeButtonClickListener(GameObject sender)
    {
        // Run mode cannot change while the attack or eat animation plays, so releasing the button
        // mid-attack leaves run mode on.
        if (!GetComponent<Animation>().IsPlaying(AttackAnim.name) && !GetComponent<Animation>().IsPlaying(EatAnim.name)) 
        {
            RunMode_bool = true;
            
        }
    }
    public void RunModeButtonUpClickListener(GameObject sender)
    {
        if (!GetComponent<Animation>().IsPlaying(AttackAnim.name) && !GetComponent<Animation>().IsPlaying(EatAnim.name))
        {
            RunMode_bool = false;
        }

    }
    public void RoarButtonClickListener(GameObject sender)
    {
        // Roar only starts from idle, so it never cuts into the attack, eat or movement
        // animations.
        if (GetComponent<Animation>().IsPlaying(IdleAnim.name))
        {
            if (!gameObject.GetComponent<AudioSource>().isPlaying && StaticVariables.soundsEnabled)
            {
            }

            GetComponent<Animation>().Play(RoarAnim.name);
        }
    }

    /// <summary>
    /// Returns true as soon as any listed animation is playing; an empty array gives false.
    /// </summary>
    bool IsAnimRunning(string[] animsName)
    {
        foreach (string animName in animsName)
        {
            if (GetComponent<Animation>().IsPlaying(animName))
                return true;
        }
        return false;
    }

    public bool IsAttackAnimPlaying()
    {
        if (GetComponent<Animation>().IsPlaying(AttackAnim.name)) 
        {
            
            return true;
        }
        else
            return false;
    }

    public bool IsEatAnimPlaying()
    {
        if (GetComponent<Animation>().IsPlaying(EatAnim.name))
        {

            return true;
        }
        else
            return false;
    }

    public void RunIdleAnim()
    {
        // Skips when attack, eat or roar is playing so they can finish, and when idle already
        // plays so idle is not restarted on every call.
        if (!GetComponent<Animation>().IsPlaying(AttackAnim.name) && !GetComponent<Animation>().IsPlaying(EatAnim.name) 
            && !GetComponent<Animation>().IsPlaying(RoarAnim.name) && !GetComponent<Animation>().IsPlaying(IdleAnim.name))
        {

            GetComponent<Animation>().Stop();
            GetComponent<Animation>().Play(IdleAnim.name);
        }
    }

    /// <summary>
    /// Maps 0 to sneak, 1 to run and 2 to walk; any other number plays nothing.
    /// </summary>
    public void RunWalkAnim(int caseNumber)
    {
        //sneek
        switch (caseNumber) 
        {
            case 0:
                GetComponent<Animation>().Play(SneekAnim.name);
                break;
            //run
            case 1:
                GetComponent<Animation>().Play(RunAnim.name);
                break;
            //walk
            case 2:
                GetComponent<Animation>().Play(WalkAnim.name);
                break;
            default:
                MissingReferenceException m = new MissingReferenceException("invalid case number");
                break;


        }


    }




    // Update is called once per frame
    void Update () {
        // The else-if chain handles one key event per frame, space before z, so pressing both in
        // the same frame only changes sneak mode. The listeners do not read the AttackButton
        // passed as the sender.
        if (Input.GetKeyDown("space"))
        {
			SneekButtonClickListener (AttackButton);
		
        }
        else if(Input.GetKeyUp("space"))
        {
			SneekButtonUpClickListener (AttackButton);
        }
        else if(Input.GetKeyDown("z"))
        {
			RunModeButtonClickListener (AttackButton); 	

        }

             else if(Input.GetKeyUp("z"))
        {
			RunModeButtonUpClickListener (AttackButton); 	
        }




    }
    

    

    void OnApplicationQuit()
    {

    }

}
