using UnityEngine;

/// <summary>
/// Keeps the pose its object wakes with; Reset puts the object back there.
/// </summary>
public class ResetPosition : MonoBehaviour
{
    Vector3 startPosition;
    Quaternion startRotation;

    void Awake()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    public void Reset()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
    }
}
