using UnityEngine;
using UnityEngine.UI;

public class ImageLocalizer : MonoBehaviour {

    public Sprite russian;
    // Use this for initialization
    void Start () {
        // Players in other languages keep the sprite already set on the Image.
        if (Application.systemLanguage.ToString() == "Russian")
        {
            GetComponent<Image>().sprite = russian;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
