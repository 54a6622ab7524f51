/*
 * Turns a radar line while the component is enabled: OnEnable starts a coroutine that sets the
 * rect's z rotation, lowers it by stepAngle every stepTime seconds, and OnDisable stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class radarRotator : MonoBehaviour
{
    public RectTransform radarLineRect;
    private Coroutine coro;
    public float stepTime = 0.01f;
    private float stepAngle = 4f;
    private void Start()
    {
        
    }

    IEnumerator coroRotate()
    {
        var angle = 360f;
        while (true)
        {
            // With 4-degree steps from 360, the angle hits 0 after 90 steps; this window catches
            // that and restarts at 360.
            if (angle > -1f && angle < 1f)
            {
                angle = 360f;
            }

            var eulerAngles = radarLineRect.eulerAngles;
            eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, angle);
            radarLineRect.eulerAngles = eulerAngles;
            angle -= stepAngle;
            
            yield return new WaitForSeconds(stepTime);
        }
    }
    private void OnEnable()
    {
        coro = StartCoroutine(coroRotate());
    }

    private void OnDisable()
    {
        if (coro != null)
        {
            StopCoroutine(coro);
        }
    }

    private void Update()
    {
        
    }
}
