using UnityEngine;

/// <summary>
/// The P key toggles pause. Time.timeScale is written every frame, which overrides any other script
/// that sets it.
/// </summary>
public class Pauser : MonoBehaviour {
  private bool paused = false;
  
  // Update is called once per frame
  void Update () {
    if (Input.GetKeyUp(KeyCode.P)) {
      paused = !paused;
    }
    
    if (paused) {
      Time.timeScale = 0.0f;
    } else {
      Time.timeScale = 1.0f;
    }
  }
}
