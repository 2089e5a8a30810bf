// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UIInput), its drag camera scripts and
// NGUITools.Broadcast. Nothing is drawn: a widget keeps its sprite, text, colour and depth for the
// host's text screen. Taps come from the host (StandIn.Engine.Tap), as NGUI's camera sends them.
using StandIn;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	/// <summary>The colour's alpha.</summary>
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text;
}

/// <summary>A text field: the host types into its value.</summary>
public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
}

public static class NGUITools
{
	/// <summary>Sends the message to every active object that has a receiver for it.</summary>
	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
			if (go.activeInHierarchy) go.SendMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
	}
}
