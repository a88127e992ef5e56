using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enables RadarSystem on the player every frame, so turning it off elsewhere does not last.
/// </summary>
public class main_scripts_elribex : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		player.GetComponent<RadarSystem>().enabled=true;
	}
}
