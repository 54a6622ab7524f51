/*
 * Declares the screen states and drive input modes as enums nested in Enums.
 */
using UnityEngine;

public class Enums {

  public enum ScreenState {
    StartScreen,
    ChooseScreen,
    GameScreen,
    ShareMenu,
    Achievements,
    MissionComplete,
    ShopMenu,
    MissionNext
  }

  public enum DriveType {
    Acc,
    Arrows,
    Wheel
  }
}
