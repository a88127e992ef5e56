/*
 * Shows a splash scene, then loads MainMenuScene after 1.5 seconds.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour 
{
	void Start()
	{

		// Invoke finds MainMenu by its name string, so renaming the method breaks this call.
		Invoke ("MainMenu", 1.5f);
	
	}

	void MainMenu()

	{
		Application.LoadLevel("MainMenuScene");
	}

}
