/*
 * Keeps the saved "health_level" preference at 100 or above and shows its current value in the
 * level Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class player_script : MonoBehaviour {

    int savedLevel;
    public Text level;

    int a;
    void Start () {

       savedLevel = PlayerPrefs.GetInt("health_level");

        



        // An absent key reads as 0, so a first run stores 100.
        if (savedLevel<=100)
        {
            PlayerPrefs.SetInt("health_level", 100);
        }
        else{
            PlayerPrefs.SetInt("health_level",savedLevel);
            
        }
    }
	
	// Update is called once per frame
	void Update () {



      savedLevel = PlayerPrefs.GetInt("health_level");
          PlayerPrefs.SetInt("health_level", savedLevel);





        level.text = savedLevel + "";


	}
}
