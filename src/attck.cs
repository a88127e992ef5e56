/*
 * Shows the attack button at start and hides it when a collider whose root is tagged "Horse"
 * enters this trigger.
 */
using UnityEngine;

public class attck : MonoBehaviour {
	public GameObject attackbutton;
	// Use this for initialization
	void Start () {
		attackbutton.SetActive (true);
	}
	
	 void OnTriggerEnter(Collider col){
		if (col.transform.root.tag == "Horse") {
			attackbutton.SetActive (false);
		}
	}
	void Update () {
	
	}
}
