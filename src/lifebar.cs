/*
 * Caches the Slider on its own GameObject in Awake; nothing else happens.
 */
using UnityEngine;

public class lifebar : MonoBehaviour
{
	private UnityEngine.UI.Slider slider; 
	public static float SliderValue_Health;

	void Awake ()
	{
		slider = GetComponent <UnityEngine.UI.Slider>();
		
	}
	
	void Start ()
	{ 
		
	}
	
	void Update()
	{
		
	}


 
}
