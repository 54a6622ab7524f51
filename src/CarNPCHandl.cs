using UnityEngine;
using System.Collections;

public class CarNPCHandl : MonoBehaviour {

    public PathSplines path;

    private bool isPouse;
    private IEnumerator crashWait;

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
            // A new crash restarts the 4 s wait.
            if (crashWait != null) StopCoroutine(crashWait);
            if (!isPouse)
            {
                isPouse = true;
                path.Pause();
            }
            crashWait = stoper();
            StartCoroutine(crashWait);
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
            // After a crash the car waits the 4 s out even when the player has left.
            if (isPouse && crashWait == null)
            {
                isPouse = false;
                path.NonPause();
            }
        }
    }

    IEnumerator stoper()
    {
        yield return new WaitForSeconds(4f);
        crashWait = null;
        // Resume only if still paused. While the player is near, FixedUpdate pauses the path again.
        if (isPouse)
        {
            isPouse = false;
            path.NonPause();
        }
    }


}
