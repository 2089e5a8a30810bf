using System;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Builds requests to the game server.
	/// </summary>
	public static class JsonManager
	{
		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params string[] keyValues)
		{
			return new JsonOperation();
		}

		public static JsonOperation Create(string url, params string[] keyValues)
		{
			return Create(url, null, null, null, keyValues);
		}
	}
}
