/*
 * Runs a second main menu. Start caches an interstitial, hides the instruction panel and its close
 * button and starts the music, while a coroutine hides the loading object after five seconds. Play
 * shows an interstitial, shows loading, sets TigerID to 1 and loads the tiger scene. Opening the
 * instruction panel hides the three menu buttons and the cross brings them back, and two buttons
 * open store pages through Application.OpenURL.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
public class MainMenuScript : MonoBehaviour 
{
	public static string moreApps;
	public GameObject playButtonSound;
	public GameObject loading;
	public GameObject rateUsButtonSound;
	public GameObject moreAppsButtonSound;
	private AudioListenerScript mAudioScript;
	public GameObject ins;
	public GameObject cross;
	void Start()
	{
		StartCoroutine (startup());
		Chartboost.cacheInterstitial (CBLocation.Default);
		ins.SetActive (false);
		cross.SetActive (false);
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioListenerScript>(); 
		mAudioScript.playMusic(-1);
		if(PlayerPrefs.GetInt("Ads")==1)
		{
			print("MainMenu AD");

		}
	}

	void Update()
	{

		
	}

	IEnumerator startup()
	{
				// WaitForSeconds counts scaled time, so this finishes only while Time.timeScale is
				// above 0.
				yield return new WaitForSeconds(5);
				loading.SetActive(false);
		}

	
	public void playButton()
	{
		ConsoliAds.Instance.ShowInterstitial(1);
		loading.SetActive(true);
		StaticVariables.TigerID=1;
		Application.LoadLevel("tiger");
		
	}
	public void afterPlay()
	{
		Application.LoadLevel("tiger");

	}
	/// <summary>
	/// This and crossButtonup must stay mirror images: each object one of them shows, the other
	/// hides.
	/// </summary>
	public void InsButton()
	{
		ins.SetActive (true);
		cross.SetActive (true);
		playButtonSound.SetActive(false);
		rateUsButtonSound.SetActive(false);
		moreAppsButtonSound.SetActive(false);
	}
	public void InsButtonup()
	{
		mAudioScript.playButtonClickSound(); 
	}
	public void crossButtonup()
	{
		ins.SetActive (false);
		cross.SetActive (false);
		playButtonSound.SetActive(true);
		rateUsButtonSound.SetActive(true);
		moreAppsButtonSound.SetActive(true);
	}
	public void playCLickEvent ()
	{
		mAudioScript.playButtonClickSound(); 
	}
	public void moreappsCLickEvent ()
	{
		mAudioScript.playButtonClickSound();
	}
	public void moreAppsButton()
	{
		Debug.Log("more apps entered");
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}
	
	public void rateusCLickEvent ()
	{
		
		mAudioScript.playButtonClickSound(); 
		
	}
	
	public void rateButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tigervsdinosaurattack");
	}	

}
