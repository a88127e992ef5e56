using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows the saved "health_level" and raises it to at least 100 when the scene starts.
/// </summary>
public class player_script : MonoBehaviour {

    int temp;
    public Text level;

    int a;
    void Start () {

       temp = PlayerPrefs.GetInt("health_level");

        



        // A missing key reads as 0, so a new save starts at 100.
        if (temp<=100)
        {
            PlayerPrefs.SetInt("health_level", 100);
        }
        else{
            PlayerPrefs.SetInt("health_level",temp);
            
        }
    }
	
	// Update is called once per frame
	void Update () {



      temp = PlayerPrefs.GetInt("health_level");
          PlayerPrefs.SetInt("health_level", temp);





        level.text = temp + "";


	}
}
