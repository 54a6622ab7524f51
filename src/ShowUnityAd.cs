/*
 * A persistent singleton that initializes Unity Ads and shows a rewarded video. When the viewer
 * finishes it, the object whose name was passed in is unlocked. ShowAd stores that name, starts
 * the ad and starts a coroutine that pauses game time while the ad shows. The result callback
 * restores the time scale and, on a finished view, calls ADSSetParams. Failed or unready ads show
 * a localized toast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowUnityAd : MonoBehaviour
{
    public bool UnityTestMode;
    public string description = "Параметры для UnityAdS";
    public string ZoneID = "rewardedVideo";
    public string UnityKey = "Введити UnityID";
    private string tempUnlockObject;
    public static ShowUnityAd inst;	
	public rewardType type;
    public static bool isInternetConnected = false;

    void Awake()
    {
        // The first instance survives scene loads and any later copy is destroyed, so ads are
        // initialized once.
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(gameObject);
            Advertisement.Initialize(UnityKey);
        }
        else
        {
            Destroy(gameObject);
        }
    }
	public void ShowAd(string tempObject, rewardType _type)
	{   
		type = _type;
        tempUnlockObject = tempObject;
        // An empty zone is turned into null before it is passed to IsReady and Show.
        if (string.Equals(ZoneID, string.Empty)) { ZoneID = null; }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady(ZoneID))
        {
            Advertisement.Show(ZoneID, options);
            StartCoroutine(WaitForAd());
        }        
        else
        {
            NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
        }
    }
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:               
                // Every result sets the time scale back to 1, not to the value WaitForAd saved.
                Time.timeScale = 1f;
                ADSSetParams();
                break;
            case ShowResult.Skipped:                
                Time.timeScale = 1f;
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:                
                Time.timeScale = 1f;
				NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
                break;
        }
    }

    /// <summary>
    /// Writes 1 under the object name, the same key Selector and CarToogle read, and then refreshes
    /// that level button or toggle. GameObject.Find skips inactive objects, so it must be active.
    /// </summary>
    void ADSSetParams()
    {
        PlayerPrefs.SetInt(tempUnlockObject, 1);		
		GameObject unlocked = GameObject.Find(tempUnlockObject);
		if (unlocked.GetComponent<Selector>() != null)
			unlocked.GetComponent<Selector>().Unlocker();
		else
			unlocked.GetComponent<CarToogle>().Unlock();
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;
        // Yields one frame before polling isShowing, then waits until it is false and restores the
        // saved scale.
        yield return null;
        while (Advertisement.isShowing)
        {
            yield return null;
        }
        Time.timeScale = currentTimeScale;
    }
}
