/*
 * A level button that reads its locked state from PlayerPrefs under its own object name and shows
 * a lock overlay to match. On release it either opens the unlock popup or loads the level through
 * the Preloader scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Selector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool isLock = false;
    public int numberBag =0;
    public bool lockObserv = false;
    private Image img;
    public GameObject lockObject;
    // Use this for initialization
    void Start()
    {
        img = GetComponent<Image>();
        Unlocker();
    }

    public void Unlocker()
    {
        // A stored 0 means locked and any other value means unlocked. With no key, the inspector
        // value of isLock is saved in that encoding.
        if (PlayerPrefs.HasKey(gameObject.name))
        {
            int saved = PlayerPrefs.GetInt(gameObject.name);            
            if (saved == 0)
            {
                isLock = true;
            }
            else
            {
                isLock = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt(gameObject.name,isLock == false ? 1 : 0);
        }
        lockObserv = isLock;
        lockObject.SetActive(isLock);
        
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void StartGame()
    {
		GlobalObserver.inst.bearNumber = numberBag;
		// For example, a numberBag of 2 gives the scene name "city2".
		StartCoroutine(LoadScenesEnumerator("city" + GlobalObserver.inst.bearNumber));
    }

    public IEnumerator LoadScenesEnumerator(string level)
	{
		// Waits for the frame to end before recording the target scene and switching to Preloader.
		yield return new WaitForEndOfFrame();
		GlobalObserver.inst.NameScenes = level;
		SceneManager.LoadScene("Preloader");
	}

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SoundController.Instance.Play("click");
        if (lockObserv)
        {
            popup.inst.Init(gameObject.name);
            return;
        }
        StartGame();
    }
}
