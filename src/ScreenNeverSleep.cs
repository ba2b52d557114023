/*
 * Stops the device screen from sleeping as soon as the component awakes.
 */
using UnityEngine;

public class ScreenNeverSleep : MonoBehaviour {
  void Awake() {
    Screen.sleepTimeout = SleepTimeout.NeverSleep;
  }
}
