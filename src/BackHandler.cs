/*
 * Loads the scene at build Index, playing a click and notifying the ad controller, when this
 * object's Button is clicked or Escape is released.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackHandler : MonoBehaviour {

    public int Index;

    void Start () 
    {
        GetComponent<Button>().onClick.AddListener(() => { Back(); });
	}

    private void Back()
    {
        SoundController.Instance.Play("click", false);
        SceneManager.LoadScene(Index);
        AdMobController.Instance.SceneLoading();
    }

    void Update () 
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Back();
        }
	}
}
