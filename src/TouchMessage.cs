using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button: when clicked it sends each entry's method to its object, then loads the next scene
/// (or the current one again).
/// </summary>
public class TouchMessage : MonoBehaviour
{
	[Serializable]
	public class SendObject
	{
		public GameObject sendObject;
		public string methodName;
		public string stringParam;
	}

	public List<SendObject> sendObjects = new List<SendObject>();
	public string nextSceneName;
	public bool nextSceneSame;

	void OnClick()
	{
		for(int i = 0; i < sendObjects.Count; i++)
		{
			if(sendObjects[i].sendObject == null)
			{
				continue;
			}
			sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, string.IsNullOrEmpty(sendObjects[i].stringParam) ? null : sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
		}

		if(nextSceneSame)
		{
			SceneManager2.instance.Load(Application.loadedLevelName);
		}
		else if(!string.IsNullOrEmpty(nextSceneName))
		{
			SceneManager2.instance.Load(nextSceneName);
		}
	}
}
