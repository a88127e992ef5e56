/*
 * Keeps the "health_level1" preference, which horseBehaviour raises by 7 per kill, at 100 or above
 * and displays it each frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class player_script1 : MonoBehaviour {

    int savedLevel;
    public Text level;

    int a;
    void Start () {

       savedLevel = PlayerPrefs.GetInt("health_level1");



        // Exactly 100 or an absent key both end up stored as 100.
        if (savedLevel<=100)
        {
            PlayerPrefs.SetInt("health_level1", 100);
        }
        else{
            PlayerPrefs.SetInt("health_level1",savedLevel);
            
        }
    }
	
	// Update is called once per frame
	void Update () {



      savedLevel = PlayerPrefs.GetInt("health_level1");
          PlayerPrefs.SetInt("health_level1", savedLevel);




        level.text = savedLevel + "";


	}
}
