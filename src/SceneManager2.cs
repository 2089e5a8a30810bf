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

	public void Load(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}
