/*
 * Awards coins once the player enters this trigger, then hands the object to Pointer for removal.
 */
using UnityEngine;

public class CashTrigger : MonoBehaviour 
{
	public float sqrDistance = 180;

	void Start()
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// The integer Random.Range excludes its upper bound, so each pickup adds 10 to 19
			// cash.
			GlobalObserver.inst.Cash += Random.Range(10, 20);
			SoundController.Instance.Play("coin", false);
			Pointer.inst.DestroyER(gameObject);
		}
	}

	void Update()
	{

	}

}
