// Stand-in for Unity's WWW and WWWForm: a form posted over HTTP in the background; a coroutine
// that yields the WWW resumes once it is done, so frames never wait on the network.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;

		public WWW(string url, WWWForm form)
		{
			task = Post(url, form);
		}

		async Task Post(string url, WWWForm form)
		{
			try
			{
				using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
				{
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (System.Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone
		{
			get { return task.IsCompleted; }
		}

		/// <summary>Null on success.</summary>
		public string error { get; private set; }

		public string text { get; private set; } = string.Empty;
	}
}
