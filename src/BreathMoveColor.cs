using UnityEngine;

/// <summary>
/// Pulses the alpha of the widget on its object between 0 and 1, once a second, while enabled.
/// </summary>
public class BreathMoveColor : MonoBehaviour
{
	float time;

	void Update()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if(widget == null)
		{
			return;
		}
		time += Time.deltaTime;
		widget.alpha = 0.5f - 0.5f * Mathf.Cos(time * 2f * Mathf.PI);
	}
}
