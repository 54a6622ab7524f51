/*
 * Records each shown screen in a static history list and handles going back to the first scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenController : MonoBehaviour {
  public static List<Enums.ScreenState> screens = new List<Enums.ScreenState>();
  bool firstStart = true;
  public static ScreenController instance;
  int countGames;

  public GameObject gameMenu;

  void Awake() {
    instance = this;
  }

  // Use this for initialization
  void Start() {}

  public void showScreen(Enums.ScreenState currentScreen) {
    screens.Add(currentScreen);
    firstStart = false;
  }

  public void Back() {
    // Needs a MainController on this same GameObject, and Reset runs before scene 0 is loaded.
    GetComponent<MainController>().Reset();
    SoundController.Instance.Play("click", false);
    UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    AdMobController.Instance.SceneLoading();
  }
}
