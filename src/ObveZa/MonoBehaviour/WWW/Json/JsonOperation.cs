namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// One request to the game server and its answer.
	/// </summary>
	public class JsonOperation
	{
		public void Start()
		{
		}

		public T GetJson<T>()
		{
			return default(T);
		}
	}
}
