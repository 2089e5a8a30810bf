using UnityEngine;

/// <summary>
/// The body of a result or bonus window: hidden by Init, shown by Open once its logo has faded in.
/// </summary>
public class Window : MonoBehaviour
{
	public void Init()
	{
		gameObject.SetActive(false);
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}
}
