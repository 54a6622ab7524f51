using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ad offer. Init opens window for the locked object of that name; yes closes it and asks
/// ShowUnityAd for the ad that unlocks the object, no only closes it.
/// </summary>
public class popup : MonoBehaviour
{
    public static popup inst;
    public GameObject window;
    public Button yes;
    public Button no;
    private string unlockName;

    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        yes.onClick.AddListener(delegate
        {
            SoundController.Instance.Play("click", false);
            window.SetActive(false);
            ShowUnityAd.inst.ShowAd(unlockName, rewardType.unlock);
        });
        no.onClick.AddListener(delegate
        {
            SoundController.Instance.Play("click", false);
            window.SetActive(false);
        });
    }

    public void Init(string name)
    {
        unlockName = name;
        window.SetActive(true);
    }
}
