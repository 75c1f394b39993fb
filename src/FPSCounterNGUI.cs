using UnityEngine;

public class FPSCounterNGUI : MonoBehaviour {
	UILabel label;
	float fps;

	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>(); 
		InvokeRepeating("Counter", 0.0f, 1.0f);
	}

	// Update is called once per frame
	void Update () {
		// Unscaled delta keeps the reading live while a pause sets timeScale to zero.
		fps = 1.0f / Time.unscaledDeltaTime;
	}

	void Counter () {
		label.text = fps.ToString("#,##0.0 FPS"); 
	}

}
