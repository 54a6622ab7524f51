using UnityEngine;

/// <summary>
/// Holds the car and city choice in GlobalObserver: SetNumber sets the car, SetCNumber the city,
/// and each marks the matching toggle of its kind among this object's children.
/// </summary>
public class CarSelector : MonoBehaviour
{
    public static CarSelector inst;

    void Awake()
    {
        inst = this;
    }

    public void SetNumber(int number)
    {
        GlobalObserver.inst.carNumber = number;
        Mark(typetoogle.car, number);
    }

    public void SetCNumber(int number)
    {
        GlobalObserver.inst.bearNumber = number;
        Mark(typetoogle.city, number);
    }

    void Mark(typetoogle type, int number)
    {
        foreach (CarToogle toogle in GetComponentsInChildren<CarToogle>(true))
        {
            if (toogle.thisType == type)
                toogle.SetCar(number);
        }
    }
}
