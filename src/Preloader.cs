using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: loads the level that Selector stored in GlobalObserver.inst.NameScenes.
/// </summary>
public class Preloader : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(GlobalObserver.inst.NameScenes);
    }
}
