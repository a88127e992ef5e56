/*
 * Sound player built the same way as AudioListenerScript: Awake adds one AudioSource per clip to
 * this GameObject, and playMusic plays a source chosen by an integer code, gated by
 * StaticVariables.soundsEnabled. It has separate death sounds for deer, horse and zebra under
 * codes 12, 14 and 15. It has no running loop and no codes above 15.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{


	public AudioClip HowlingClip;
	public AudioClip DeerDeathClip;
	public AudioClip bgMusic;
	public AudioClip tigerAttackClip;
	public AudioClip CrocodileAttackClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelFailClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip tigerDeathClip;
	public AudioClip smallAttackClip;
	public AudioClip runClip;
	public AudioClip waterSplashClip;
	public AudioClip crashClip;
	public AudioClip HorseDeathClip;
	public AudioClip ZebraDeathClip;
    public AudioClip ElephantClip;


	private AudioSource HowlingSource;
	private AudioSource DeerDeathSource;
	private AudioSource HorseDeathSource;
	private AudioSource ZebraDeathSource;
	private AudioSource bgMusicAudioSource;
	private AudioSource tigerAttackSource;
	private AudioSource CrocodileAttackSource;
	private AudioSource LevelCompleteSource;
	private AudioSource LevelFailSource;
	private AudioSource eatingSource;
	private AudioSource buttonClickSource;
	private AudioSource tigerDeathSource;
	private AudioSource smallAttackSource;
	private AudioSource runSource;
	private AudioSource crashSource;
	private AudioSource waterSplashSource;
    private AudioSource ElephantSource;

    // Use this for initialization
    void Start ()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// Adds a fresh AudioSource on each call; Awake calls it once per clip.
	/// </summary>
	private AudioSource getAudioSource (AudioClip clip, bool loop, bool playAwake, float vol)
	{
		var newSource = gameObject.AddComponent<AudioSource> ();
		newSource.clip = clip;
		newSource.loop = loop;
		newSource.playOnAwake = playAwake;
		newSource.volume = vol;
		return newSource;
	}

	/// <summary>
	/// Built in Awake so the sources exist before any Start method elsewhere calls playMusic.
	/// </summary>
	void Awake ()
	{
		// Background music is the only source created with looping on.
		bgMusicAudioSource = getAudioSource (bgMusic, true, true, 0.5f);
		tigerAttackSource = getAudioSource (tigerAttackClip, false, false, 1.0f);
		CrocodileAttackSource = getAudioSource (CrocodileAttackClip, false, false, 3.0f);
		LevelCompleteSource = getAudioSource (LevelCompleteClip, false, false, 1.0f);
		LevelFailSource = getAudioSource (LevelFailClip, false, false, 1.0f);
		eatingSource = getAudioSource (eatingClip, false, false, 0.5f);
		tigerDeathSource = getAudioSource (tigerDeathClip, false, false, 1.0f);
		smallAttackSource = getAudioSource (smallAttackClip, false, false, 1.0f);
		runSource = getAudioSource (runClip, false, false, 0.1f);
		crashSource = getAudioSource (crashClip, false, false, 1.0f);
		waterSplashSource = getAudioSource (waterSplashClip, false, false, 1.0f);
		HowlingSource = getAudioSource (HowlingClip, false, false, 1.0f);
        ElephantSource = getAudioSource(ElephantClip, false, false, 1.0f);
		DeerDeathSource = getAudioSource (DeerDeathClip, false, false, 1.0f);
		HorseDeathSource = getAudioSource (HorseDeathClip, false, false, 1.0f);
		ZebraDeathSource = getAudioSource (ZebraDeathClip, false, false, 1.0f);
		buttonClickSource = getAudioSource (buttonClick, false, false, 1.0f);
		
	}




	/// <summary>
	/// Codes 2 (eating) and -1 (background music) restart their clip on every call. Every other
	/// code is ignored while its sound is still playing. Code -2 is reached only when sounds are
	/// disabled, since it sits in the else of the gate.
	/// </summary>
	public void playMusic (int animation)
	{

		if (StaticVariables.soundsEnabled) {
			if (animation == 0 && !tigerAttackSource.isPlaying) {
				tigerAttackSource.Play ();
			} else if (animation == 1 && !CrocodileAttackSource.isPlaying) {
				CrocodileAttackSource.Play ();
			} else if (animation == 3 && !LevelCompleteSource.isPlaying) {
				LevelCompleteSource.Play ();
			} else if (animation == 4 && !LevelFailSource.isPlaying) {
				LevelFailSource.Play ();
			} else if (animation == 2) {
				eatingSource.Play ();
			} else if (animation == -1) {
				bgMusicAudioSource.Play ();
			} else if (animation == 5) {
				if (!tigerDeathSource.isPlaying) {
					tigerDeathSource.Play ();
				}							
			} else if (animation == 6) {
				if (!smallAttackSource.isPlaying) {
					smallAttackSource.Play ();
				}
			} else if (animation == 7) {
				if (!runSource.isPlaying) {
					runSource.Play ();
				}
			} else if (animation == 8 && !waterSplashSource.isPlaying) {
				waterSplashSource.Play ();			
			} else if (animation == 9 && !crashSource.isPlaying) {
				crashSource.Play ();
			} else if (animation == 11 && !HowlingSource.isPlaying) {
				HowlingSource.Play ();			
			} else if (animation == 12 && !DeerDeathSource.isPlaying) {
				DeerDeathSource.Play ();
			} else if (animation == 14 && !HorseDeathSource.isPlaying) {
				HorseDeathSource.Play ();
			} else if (animation == 15 && !ZebraDeathSource.isPlaying) {
				ZebraDeathSource.Play ();					 
			} else if (animation == 13 && !ElephantSource.isPlaying){
				ElephantSource.Play ();
			} 
		} else if (animation == -2) {
			bgMusicAudioSource.Stop ();
		}
	}

	public void playButtonClickSound ()
	{
		if (StaticVariables.soundsEnabled) {
			buttonClickSource.Play ();
										
		} 
	}

	/// <summary>
	/// Unlike AudioListenerScript's version, this also cuts off the tiger attack sound along with
	/// the run clip.
	/// </summary>
	public void stopWalkingSound ()
	{
		tigerAttackSource.Stop ();
		runSource.Stop ();
	}



}
