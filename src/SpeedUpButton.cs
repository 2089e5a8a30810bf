/*
 * Game time runs four times faster while the button is held.
 */
using UnityEngine;

public class SpeedUpButton : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnPress (bool isPressed) {
		if (isPressed) {
			Time.timeScale = 4;
		} else {
			Time.timeScale = 1;
		}
	}
} // end class
