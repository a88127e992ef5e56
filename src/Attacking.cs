using UnityEngine;

/// <summary>
/// Holds only a Deer reference and has no behaviour of its own.
/// </summary>
public class Attacking : MonoBehaviour {	
       public Transform Deer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
