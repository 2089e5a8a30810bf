// Stand-in for the game's server: answers the paths the game posts to (form fields in, JSON out)
// on a loopback port, keeping what it is sent in memory and, given a folder, in a file there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Start opens the listener and serves requests one at a time on a background thread until
	/// Dispose closes it. Reply decodes the form body and routes on the URL's last two segments, so
	/// "/api/user/checkUtil" is handled as "user/checkUtil". Under the gate lock it builds the
	/// answer and, with a folder, rewrites server.json after every request. A null answer is sent
	/// as status 403 with {"result":0}. Paths in kept append their form as a row, and Rows returns
	/// a copy of them. CheckUtil gives bonus_flg 1 only on a device's first call for Clock's date.
	/// </summary>
	public sealed class Server : IDisposable
	{
		/// <summary>What the server keeps.</summary>
		public sealed class State
		{
			public Dictionary<string, string> loginDays = new Dictionary<string, string>();
			public Dictionary<string, Dictionary<string, string>> statuses = new Dictionary<string, Dictionary<string, string>>();
			public Dictionary<string, Dictionary<string, string>> codes = new Dictionary<string, Dictionary<string, string>>();
			public Dictionary<string, List<Dictionary<string, string>>> rows = new Dictionary<string, List<Dictionary<string, string>>>();
		}

		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
		static readonly string[] kept =
		{
			"history/insertUserAction", "history/insertUserItems", "history/insertUserPurchase",
			"battle/insertEventUserScore", "facebook/insertFacebook", "facebook/updateFacebookUser",
		};

		readonly HttpListener listener = new HttpListener();
		readonly string file;
		readonly object gate = new object();
		readonly System.Random random = new System.Random();

		public State state = new State();

		/// <summary>Today, for the login bonus; a test may move it.</summary>
		public Func<DateTime> Clock = () => DateTime.Now;

		/// <summary>With a folder, what it keeps lasts in server.json there.</summary>
		public Server(string folder)
		{
			if (folder == null) return;
			Directory.CreateDirectory(folder);
			file = Path.Combine(folder, "server.json");
			if (File.Exists(file)) state = JsonSerializer.Deserialize<State>(File.ReadAllText(file), json);
		}

		public void Start(int port)
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		public List<Dictionary<string, string>> Rows(string path)
		{
			lock (gate) return state.rows.TryGetValue(path, out List<Dictionary<string, string>> rows) ? rows.ToList() : new List<Dictionary<string, string>>();
		}

		void Listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
				{
					return;
				}
				try
				{
					Reply(context);
				}
				catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
				{
					// The game went away, or the server is stopping, before the answer was sent.
				}
			}
		}

		void Reply(HttpListenerContext context)
		{
			Dictionary<string, string> form = Form(new StreamReader(context.Request.InputStream).ReadToEnd());
			string[] segments = context.Request.Url.AbsolutePath.Trim('/').Split('/');
			string path = segments.Length >= 2 ? segments[segments.Length - 2] + "/" + segments[segments.Length - 1] : string.Empty;
			object answer;
			lock (gate)
			{
				answer = Answer(path, form);
				if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(state, json));
			}
			byte[] body = Encoding.UTF8.GetBytes(answer == null ? "{\"result\":0}" : JsonSerializer.Serialize(answer, answer.GetType(), json));
			context.Response.StatusCode = answer == null ? 403 : 200;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		static Dictionary<string, string> Form(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=', 2);
				form[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
			}
			return form;
		}

		/// <summary>The answer to one request; null refuses it.</summary>
		object Answer(string path, Dictionary<string, string> form)
		{
			form.TryGetValue("device_id", out string device);
			device = device ?? string.Empty;
			switch (path)
			{
			case "user/checkUtil":
				return CheckUtil(device);
			case "user/updateUserStatus":
				if (!state.statuses.TryGetValue(device, out Dictionary<string, string> status)) state.statuses[device] = status = new Dictionary<string, string>();
				foreach (KeyValuePair<string, string> field in form.Where(field => field.Key != "device_id")) status[field.Key] = field.Value;
				return new { result = 1 };
			case "user/loadUserStatusJewel12":
				return state.statuses.TryGetValue(device, out Dictionary<string, string> loaded) ? loaded : null;
			case "device/loadChangeCode":
				if (!state.codes.ContainsKey(device))
				{
					state.codes[device] = new Dictionary<string, string>
					{
						{ "change_code", random.Next(10000000, 100000000).ToString() },
						{ "invitation_code", new string(Enumerable.Range(0, 6).Select(i => (char)('A' + random.Next(26))).ToArray()) },
					};
				}
				return state.codes[device];
			case "device/executeDeviceChange":
				return DeviceChange(device, form);
			default:
				if (!kept.Contains(path)) return null;
				if (!state.rows.ContainsKey(path)) state.rows[path] = new List<Dictionary<string, string>>();
				state.rows[path].Add(form);
				return new { result = 1 };
			}
		}

		/// <summary>The bonus on a device's first call of a day.</summary>
		object CheckUtil(string device)
		{
			string day = Clock().ToString("yyyy-MM-dd");
			state.loginDays.TryGetValue(device, out string last);
			state.loginDays[device] = day;
			return new { bonus_flg = last != day ? 1 : 0 };
		}

		/// <summary>Moves the status of the device whose codes these are to this device.</summary>
		object DeviceChange(string device, Dictionary<string, string> form)
		{
			form.TryGetValue("change_code", out string change);
			form.TryGetValue("invitation_code", out string invitation);
			string old = state.codes.Where(entry => entry.Key != device && entry.Value["change_code"] == change && entry.Value["invitation_code"] == invitation)
				.Select(entry => entry.Key).FirstOrDefault();
			if (old == null) return null;
			if (state.statuses.TryGetValue(old, out Dictionary<string, string> status))
			{
				state.statuses[device] = status;
				state.statuses.Remove(old);
			}
			state.codes.Remove(old);
			return new { result = 1 };
		}
	}
}
