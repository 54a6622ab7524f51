using UnityEngine;

/// <summary>
/// Drives a car. Move takes the steering (-1..1) and the throttle (-1..1); CurrentSpeed in km/h
/// follows throttle times MaxSpeed, and the car turns only while it moves.
/// </summary>
public class CarController : MonoBehaviour
{
    public float MaxSpeed = 60;
    /// <summary>
    /// km/h gained or lost per second while CurrentSpeed follows the throttle.
    /// </summary>
    public float Acceleration = 60;
    /// <summary>
    /// Degrees per second at full lock and top speed.
    /// </summary>
    public float SteerAngle = 60;
    public GameObject stopLights;
    public GameObject backLights;

    public float CurrentSpeed { get; private set; }
    public float RevsFactor { get; private set; }

    public void Move(float direction, float speed)
    {
        CurrentSpeed = Mathf.MoveTowards(CurrentSpeed, speed * MaxSpeed, Acceleration * Time.deltaTime);
        RevsFactor = Mathf.Clamp01(Mathf.Abs(CurrentSpeed) / MaxSpeed);
        transform.rotation = Quaternion.Euler(0, direction * SteerAngle * CurrentSpeed / MaxSpeed * Time.deltaTime, 0) * transform.rotation;
        transform.position = transform.position + transform.forward * (CurrentSpeed / 3.6f * Time.deltaTime);
    }

    public void StopLightHandl(bool on)
    {
        stopLights.SetActive(on);
    }

    public void Backlighthandl(bool on)
    {
        backLights.SetActive(on);
    }
}
