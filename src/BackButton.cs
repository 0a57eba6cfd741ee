/*
 * Menu navigation for UI buttons: Start requests an interstitial from GameHelpers.Helper, so
 * loadMainMenu can show it before loading MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour 
{
	void Start () 
	{
		GameHelpers.Helper.RequestInterstitial();
	}

	public void loadMainMenu(bool showInterstitial)
	{
		if(showInterstitial)
		{
			GameHelpers.Helper.ShowIntestitial();
		}
		SceneManager.LoadScene("MainMenu");
	}

	public void loadPuzzleMenu()
	{
		SceneManager.LoadScene("Game9_Select");
	}

	public void exitApp()
	{
		Application.Quit();
	}
}
