using UnityEngine;
using System.Collections;

public class CarNPCHandl : MonoBehaviour {

    public PathSplines path;

    private bool isPouse;

    /// <summary>
    /// Stop radius in world units. At exactly this distance the car drives on.
    /// </summary>
    public float distanceFloat = 20f;
	
	private void Start () {
	
	}

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Car")
        {
            SoundController.Instance.PlayNotPlaying("crash", false);
            if (path == null) return;
            StopCoroutine(stoper());
            if (!isPouse)
            {
                isPouse = true;
                path.Pause();
            }
            StartCoroutine(stoper());
        }
    }

    private void FixedUpdate()
    {
        if (path == null) return;
        Transform playerTrans = MainController.instance.car.transform;
        float dist = Vector3.Distance(playerTrans.position, transform.position);

        if (dist < distanceFloat)
        {
            // The flag keeps Pause and NonPause to one call per change of state.
            if (!isPouse)
            {
                isPouse = true;
                path.Pause();
            }
        }

        else
        {
            if (isPouse)
            {
                isPouse = false;
                path.NonPause();
            }
        }
    }

    IEnumerator stoper()
    {
        yield return new WaitForSeconds(4f);
        // Resume only if still paused, since FixedUpdate may already have resumed the path during
        // the four seconds.
        if (isPouse)
        {
            isPouse = false;
            path.NonPause();
        }
    }


}
