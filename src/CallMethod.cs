using System;
using UnityEngine;

/// <summary>
/// A method to call by name on an object, with a string parameter when one is set; kept in lists
/// that run on a game event.
/// </summary>
[Serializable]
public class CallMethod
{
	[SerializeField]
	GameObject target;
	[SerializeField]
	string methodName;
	[SerializeField]
	string param;

	public CallMethod(GameObject target, string methodName, string param)
	{
		this.target = target;
		this.methodName = methodName;
		this.param = param;
	}

	public void Send()
	{
		if(target == null)
		{
			return;
		}
		target.SendMessage(methodName, string.IsNullOrEmpty(param) ? null : param, SendMessageOptions.DontRequireReceiver);
	}
}
