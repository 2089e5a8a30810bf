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

	/// <summary>
	/// The endless event is the stage scene played as "EventGame", and it keeps stage progress as
	/// it was. A scene starts at normal speed, whatever pause the last one left.
	/// </summary>
	public void Load(string sceneName)
	{
		StageData.EndlessEventFlag = sceneName == "EventGame";
		StageData.NotUpdateFlag = StageData.EndlessEventFlag;
		Time.timeScale = 1f;
		Application.LoadLevel(sceneName);
	}
}
