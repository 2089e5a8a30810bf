using UnityEngine;

/// <summary>
/// Holds the face and gauge sprites for other code to set; it has no behaviour of its own.
/// </summary>
public class BossGauge : MonoBehaviour
{
	public UISprite face;
	public UISprite gauge;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
