// Stand-in for Unity's WWW and WWWForm: a form posted over HTTP in the background; a coroutine
// that yields the WWW resumes at its next step with the answer in, so a run never depends on how
// fast the machine or the network answers.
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
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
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

		/// <summary>Waits for the answer.</summary>
		public bool isDone
		{
			get
			{
				task.Wait();
				return true;
			}
		}

		/// <summary>Null on success.</summary>
		public string error { get; private set; }

		public string text { get; private set; } = string.Empty;
	}
}
