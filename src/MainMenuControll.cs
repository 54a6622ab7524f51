/*
 * Runs the title menu. It keeps the screen awake and asks for camera permission, and each of the
 * four buttons plays a click and either loads the game scene or opens a link. Escape quits the
 * app.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuControll : MonoBehaviour 
{
	public Button _Do;
	public Button _More;
	public Button _PrivPolice;
	public Button _rate;

	public string URL_PrivatePolice = "this is URL on Priv police";
	public string URL_Rate = "this is URL on rate up";
	public string UTL_MoreGames = "market://search?q=pub:NorriRel+Apps";



	void Start () 
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.RequestUserAuthorization(UserAuthorization.WebCam);
        // Loads build index 1, then notifies AdMobController that a scene is loading.
        _Do.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			SceneManager.LoadScene(1);
			AdMobController.Instance.SceneLoading();
        });
		
		_More.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			Application.OpenURL(UTL_MoreGames);
		});

		_PrivPolice.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			Application.OpenURL(URL_PrivatePolice);
		});

		_rate.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			Application.OpenURL(URL_Rate);
		});
	}

	void Update () 
	{
		// Back/Escape quits the app from this menu, while in-game Escape goes back through
		// ScreenController.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}

	}
}
