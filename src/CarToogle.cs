/*
 * Drives one selectable tile in a car or city chooser, keeping it in one of three states: locked,
 * selected or not selected. Start restores the lock state from PlayerPrefs, keyed by the
 * GameObject's name, and wires the button. A click on a locked tile opens a popup instead of
 * selecting it. SetCar is then called with the chosen number so that only the matching tile shows
 * its selection mark.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum typetoogle
{
	car, bear, city
}

public class CarToogle : MonoBehaviour
{
	public typetoogle thisType;
	public ToogleStatus status;
	public int number;

	public GameObject SelectedObject;
	public GameObject LockObject;

	void Start ()
	{
		Unlock ();
		// A locked tile passes its GameObject name to the popup and stops there. Otherwise the
		// tile marks itself selected and reports its number to CarSelector. Only the car and city
		// types have a branch here.
		GetComponent<Button> ().onClick.AddListener (delegate {
			if (status == ToogleStatus.@lock) {
				popup.inst.Init(gameObject.name);
				return;
			}
			SoundController.Instance.Play("Select", false);
			status = ToogleStatus.selected;
			switch(thisType)
			{
			case typetoogle.car:
				CarSelector.inst.SetNumber (number);
				break;
			case typetoogle.city:
				CarSelector.inst.SetCNumber (number);
				break;
			}
		});
	}

	public void SetCar (int actualNumber)
	{
		// A tile that doesn't match the chosen number keeps its lock and only loses the selection
		// mark.
		if (actualNumber != number)
			NotSelect (status == ToogleStatus.@lock);
		else
			Select ();

	}

	void NotSelect (bool isLock = false)
	{
		SelectedObject.SetActive (false);
		status = isLock ? ToogleStatus.@lock : ToogleStatus.notSelected;
		LockObject.SetActive (isLock);
	}

	public void Unlock ()
	{
		bool isLock = status == ToogleStatus.@lock;

		// A stored 0 means locked and any other value means unlocked. If no key exists yet, the
		// current state is written so the next run reads the same result.
		if (PlayerPrefs.HasKey (gameObject.name)) {
			int i = PlayerPrefs.GetInt (gameObject.name);
			isLock = i == 0;
		} else
			PlayerPrefs.SetInt (gameObject.name, isLock ? 0 : 1);

		// Tile number 0 starts selected unless it is locked.
		ToogleStatus defaultStatus = number == 0 ? ToogleStatus.selected : ToogleStatus.notSelected;
		status = isLock ? ToogleStatus.@lock : defaultStatus;

		LockObject.SetActive (isLock);
		SelectedObject.SetActive (status == ToogleStatus.selected);
	}

	void Select ()
	{
		// A locked tile logs an error here, but the lines after this block still mark it selected.
		if (status == ToogleStatus.@lock) {
			Debug.LogError (" Logickal Error, car is locking");
			SelectedObject.SetActive (false);
			status = ToogleStatus.@lock;
		}

		status = ToogleStatus.selected;
		SelectedObject.SetActive (true);
	}

	void Update ()
	{
	}
}
