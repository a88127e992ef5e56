/*
 * Wires the Not Now and Rate buttons of the rate dialog. Pressing either button plays the shared
 * click sound when effects are on. Releasing hides the dialog and records the choice in
 * PlayerPrefs.
 */
using UnityEngine;

public class RateUsMenuButtons : MonoBehaviour
{
	public GameObject NotNow;
	public GameObject Rate;
	public GameObject RateUs;
	
	 GameObject btnClick;

	
	void Start()
	{
		//  NotNow button event
		if(NotNow != null)
		{
			// Each button is optional, and a missing one is left unwired. An assigned one must
			// carry a DialogButton.
			NotNow.GetComponent<DialogButton>().TouchDown_Click_Event +=  new System.Action<GameObject>(NotNowClickListener);
			NotNow.GetComponent<DialogButton>().TouchUp_Click_Event +=  new System.Action<GameObject>(NotNowUpClickListener);
		}
		// Rate Button event
		if(Rate != null)
		{
			Rate.GetComponent<DialogButton>().TouchDown_Click_Event +=  new System.Action<GameObject>(RateClickListener);
			Rate.GetComponent<DialogButton>().TouchUp_Click_Event +=  new System.Action<GameObject>(RateUpClickListener);
			
		}
		
		// Btn CLick Sound
		btnClick = GameObject.Find("btnClickSound");
	}

	void NotNowClickListener(GameObject sender)
	{
		if (StaticVariables.iseffects) 
		{
			btnClick.GetComponent<AudioSource>().Play ();
		}
	}

	void NotNowUpClickListener(GameObject sender)
	{
		// GetInt returns 0 when the key is absent, so the first dismissal stores 1 and each later
		// one adds 1.
		int rateDialog = PlayerPrefs.GetInt("rateDialog");
		rateDialog ++;
		PlayerPrefs.SetInt("rateDialog",rateDialog);
		RateUs.SetActive(false);
		
	}

	void RateClickListener(GameObject sender)
	{
		if (StaticVariables.iseffects) 
		{
			btnClick.GetComponent<AudioSource>().Play ();
		}
	}

	void RateUpClickListener(GameObject sender)
	{
		PlayerPrefs.SetInt ("AlreadyRated",1);
		RateUs.SetActive(false);
	}

	
}
