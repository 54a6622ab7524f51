using UnityEngine;

/// <summary>
/// Drives its object from point to point of way, in a loop, at speed units per second, facing
/// where it goes. Pause holds it where it is until NonPause.
/// </summary>
public class PathSplines : MonoBehaviour
{
    public WayPintCars way;
    public float speed = 8;
    int next;
    bool paused;

    public void Pause()
    {
        paused = true;
    }

    public void NonPause()
    {
        paused = false;
    }

    void FixedUpdate()
    {
        if (paused || way == null || way.points.Length == 0)
            return;
        Vector3 toPoint = way.points[next] - transform.position;
        float step = speed * Time.deltaTime;
        if (toPoint.magnitude <= step)
        {
            transform.position = way.points[next];
            next = (next + 1) % way.points.Length;
            return;
        }
        transform.position = transform.position + toPoint.normalized * step;
        transform.eulerAngles = new Vector3(0, Mathf.Atan2(toPoint.x, toPoint.z) * Mathf.Rad2Deg, 0);
    }
}
