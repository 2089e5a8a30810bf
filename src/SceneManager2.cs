using UnityEngine;

/// <summary>
/// Loads scenes by name; lives on the persistent Main object.
/// </summary>
public class SceneManager2 : MonoBehaviour
{
	public static SceneManager2 instance;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}

	/// <summary>The endless event is the stage scene played as "EventGame".</summary>
	public void Load(string sceneName)
	{
		StageData.EndlessEventFlag = sceneName == "EventGame";
		Application.LoadLevel(sceneName);
	}
}
