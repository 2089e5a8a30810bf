using UnityEngine;

public class Score : MonoBehaviour {

	public UILabel numberLabel;
	public int currentValue;
	
	private float workValue;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves halfway toward the target each frame, e.g. from 0 toward 100: 50, 75, 87.5.
		workValue += (currentValue - workValue) * 0.5f;
		// Snaps once within 1 below the target, since halving alone never quite reaches it.
		if (currentValue - 1 <= workValue) {
			workValue = currentValue;
		}
		numberLabel.text = "" + (int)workValue;
	}
}
