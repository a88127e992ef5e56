/*
 * On Awake, sets the main texture of the first child's renderer to one of two Resources textures
 * chosen by StaticVariables.TigerID. Any other ID leaves the material unchanged.
 */
using UnityEngine;

public class TigerTexture : MonoBehaviour {
	
	public TigerTexture()
	{
		
	}

	// Use this for initialization
	void Awake ()
	{
		
		GameObject Body = transform.GetChild(0).gameObject;
		if( StaticVariables.TigerID == 1)
		{
			Body.transform.GetComponent<Renderer>().material.mainTexture = (Texture) Resources.Load("bengal_tiger", typeof(Texture));
		}
		if( StaticVariables.TigerID == 2)
		{
			
			Body.transform.GetComponent<Renderer>().material.mainTexture = (Texture) Resources.Load("bengal_tiger white", typeof(Texture));
		}
	}
	
}
