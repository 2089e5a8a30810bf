using UnityEngine;

/// <summary>
/// A window that is open while its object is active, with one text label.
/// </summary>
public class MessageWindow : MonoBehaviour
{
	public UILabel textMesh;

	public bool openFlag
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}

	public string text
	{
		get
		{
			return textMesh.text;
		}
		set
		{
			textMesh.text = value;
		}
	}

	public void Open()
	{
		openFlag = true;
	}

	/// <summary>
	/// What the window's own close button calls.
	/// </summary>
	public void Close()
	{
		openFlag = false;
	}
}
