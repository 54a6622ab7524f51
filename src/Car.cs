/*
 * Nested Cabin groups five GameObject references; Car itself holds no state.
 */
using UnityEngine;

public class Car {
  public Car() {

  }

  public class Cabin {
    public GameObject cabin;
    public GameObject wheel;
    public GameObject speedArrow;
    public GameObject speedText;
    public GameObject tahoArrow;
  }

}
