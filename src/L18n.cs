using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the sibling Text once in Start from the Localization key; a missing key shows "parse
/// error".
/// </summary>
public class L18n : MonoBehaviour {
  public string key;

  // Use this for initialization
  void Start () {
    GetComponent<Text> ().text = Localization.inst.GetString (key);
  }

  // Update is called once per frame
  void Update () {

  }
}
