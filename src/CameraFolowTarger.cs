using UnityEngine;

/// <summary>
/// Follows target. moveSpeed and turnSpeed are rates per second at which the rig closes on the
/// target's position and turn; at 50 or more it keeps up within one frame.
/// </summary>
public class CameraFolowTarger : MonoBehaviour
{
    public Transform target;
    public float moveSpeed = 60;
    public float turnSpeed = 7;

    void LateUpdate()
    {
        if (target == null)
            return;
        transform.position = Vector3.Lerp(transform.position, target.position, moveSpeed * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, turnSpeed * Time.deltaTime);
    }
}
