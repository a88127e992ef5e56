/*
 * Central sound player: Awake creates one AudioSource per assigned clip on this GameObject, and
 * playMusic maps integer codes to those sources. Other scripts look it up on the HudCamera object
 * and call playMusic with codes, so what each code means is set only by its branch below. The
 * global StaticVariables.soundsEnabled flag gates most playback. A looping running sound is
 * started by code 100 and stopped by code -100.
 */
using UnityEngine;

public class AudioListenerScript : MonoBehaviour
{




	public AudioClip HowlingClip;
	public AudioClip DeathClip;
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
	public AudioClip ElephantClip;
    public AudioClip zebraClip;
    public AudioClip wolfClip;
    public AudioClip horseClip;
    public AudioClip elephentRoar;
    public AudioClip dinosound;


	private AudioSource HowlingSource;
	private AudioSource DeathSource;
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
    private AudioSource zebraSource;
    private AudioSource horseSource;
    private AudioSource wolfSource;
    private AudioSource elephentroarSource;
    private AudioSource dinosoundSource;

	public AudioClip runningSound;
	private AudioSource runningLion;
	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// Each call adds a new AudioSource component, so it is meant to run once per clip; calling it
	/// repeatedly would pile up sources on the object.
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
	/// Sources are built in Awake rather than Start, so they exist before other scripts' Start
	/// methods look this component up and call playMusic.
	/// </summary>
	void Awake ()
	{
		bgMusicAudioSource = getAudioSource (bgMusic, true, true, 0.5f);
		tigerAttackSource = getAudioSource (tigerAttackClip, false, false, 1.0f);
		CrocodileAttackSource = getAudioSource (CrocodileAttackClip, false, false, 3.0f);
		LevelCompleteSource = getAudioSource (LevelCompleteClip, false, false, 1.0f);
		LevelFailSource = getAudioSource (LevelFailClip, false, false, 1.0f);
		eatingSource = getAudioSource (eatingClip, false, false, 0.5f);
		tigerDeathSource = getAudioSource (tigerDeathClip, false, false, 1.0f);
		smallAttackSource = getAudioSource (smallAttackClip, false, false, 1.0f);
		crashSource = getAudioSource (crashClip, false, false, 1.0f);
		runSource = getAudioSource (runClip, false, false, 0.1f);
		waterSplashSource = getAudioSource (waterSplashClip, false, false, 1.0f);
		HowlingSource = getAudioSource (HowlingClip, false, false, 1.0f);
		ElephantSource=getAudioSource(ElephantClip,false,false,1.0f);
        zebraSource = getAudioSource(zebraClip, false, false, 1.0f);
        horseSource = getAudioSource(horseClip, false, false, 1.0f);
        wolfSource = getAudioSource(wolfClip, false, false, 1.0f);
        DeathSource = getAudioSource(DeathClip, false, false, 1.0f);
		elephentroarSource = getAudioSource(elephentRoar, false, false, 1.0f);
        buttonClickSource = getAudioSource (buttonClick, false, false, 1.0f);
        dinosoundSource = getAudioSource(dinosound, false, false, 1.0f);
        // The running loop is created with looping on but is only played by code 100; code -100
        // turns looping and volume off again.
        runningLion=getAudioSource (runningSound, true, false, 1.0f);
		
	}




	/// <summary>
	/// Picks a source by code. Branches with an isPlaying test ignore a repeat call while that
	/// sound still plays, while codes 2, -1, 111, 121, 131, 141, 500, 501, 502 and 507 restart
	/// their clip on every call. Some codes share a source: 0 and 111 both use the tiger attack
	/// source, 131 and 501 the wolf, and 141 and 502 the horse. Codes that match no branch do
	/// nothing.
	/// </summary>
	public void playMusic (int animation)
	{
	                    // Handled before the soundsEnabled gate, so the running loop stops even
	                    // when sounds are off; code 100 later restores its volume and looping.
	                    if (animation == -100) {
				runningLion.volume = 0;
				runningLion.loop = false;
				runningLion.Stop ();

				}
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
			} else if (animation == 111) {
                tigerAttackSource.Play();
            }
            else if (animation == 121)
            {
                elephentroarSource.Play();
            }
            else if (animation == 131)
            {
                wolfSource.Play();
            }
            else if (animation == 141)
            {
                horseSource.Play();
            }
            else if (animation == 500)
            {
                zebraSource.Play();
            }
            else if (animation == 501)
            {
                wolfSource.Play();
            }
            else if (animation == 502)
            {
                horseSource.Play();
            }
            else if (animation == 507)
            {
                dinosoundSource.Play();
            }
            else if (animation == 5) {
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
			} 
else if (animation == 11 && !HowlingSource.isPlaying)
{
	HowlingSource.Play();
}
else if (animation == 12 && !DeathSource.isPlaying)
{
	DeathSource.Play();
}
else if (animation == 13 && !ElephantSource.isPlaying)
{
	ElephantSource.Play();
} 
else if (animation == 100 && !runningLion.isPlaying){
			runningLion.volume = 1;
			runningLion.loop = true;
				runningLion.Play ();
}
				

		} else if (animation == -2) {
			print("stop bg music");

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
	/// Stops only the short run clip; the looping runningLion source needs playMusic(-100).
	/// </summary>
	public void stopWalkingSound ()
	{
	runSource.Stop();
	}



}
