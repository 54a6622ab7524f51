/*
 * Each physics step, while Pointer.inst has an ActualGameObject, turns this object about the world
 * Y axis toward that target by applying torque to its Rigidbody, then clears X and Z tilt.
 */
using UnityEngine;

public class ArrowRotation : MonoBehaviour 
{
    private Rigidbody rb;

	void Awake () 
    {
        // Cached once; if the object has no Rigidbody this is null and AddTorque in rotate()
        // throws.
        rb = GetComponent<Rigidbody>();
	}
	
	void FixedUpdate () 
    {
	    // Rotate towards the pointer
        if (Pointer.inst != null && Pointer.inst.ActualGameObject != null)
        {
            rotate();
        }
	}

    // Поворот к цели
    private void rotate()
    {
        // Текущая цель
        GameObject target = Pointer.inst.ActualGameObject;

        // Угол на цель
        float angle = Vector3.Angle(transform.up, (transform.position - target.transform.position).normalized);

        // Поворотное направление
        Vector3 direction = -Vector3.Cross(
								(target.transform.position - transform.position).normalized, 
									transform.forward);

        // Ось вращения
		Vector3 vectorRotation = new Vector3(0, direction.y, 0);

        // Приложить крутящий момент
        rb.AddTorque(vectorRotation * 360 * angle * Time.deltaTime, ForceMode.Acceleration);

        // Сбросить углы
        Vector3 euler = this.transform.eulerAngles;
        // Zeroing pitch and roll after the torque keeps only yaw, so the object turns flat in the
        // horizontal plane.
        euler.x = 0;
        euler.z = 0;
        this.transform.eulerAngles = euler;
    }
}
