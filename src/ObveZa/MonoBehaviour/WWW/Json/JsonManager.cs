using System;

namespace ObveZa.MonoBehaviour.WWW.Json
{
    /// <summary>
    /// Builds requests to the game server. The server's root written in every call (URL.Main) is
    /// replaced by GAME_SERVER_URL, by default DefaultRoot, a server on this machine.
    /// </summary>
    public static class JsonManager
    {
        const string DefaultRoot = "http://127.0.0.1:18080/rest";

        public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params string[] keyValues)
        {
            string root = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if(url.StartsWith(URL.Main))
            {
                url = (string.IsNullOrEmpty(root) ? DefaultRoot : root.TrimEnd('/')) + url.Substring(URL.Main.Length);
            }
            return new JsonOperation(url, success, failure, @finally, keyValues);
        }

        public static JsonOperation Create(string url, params string[] keyValues)
        {
            return Create(url, null, null, null, keyValues);
        }
    }
}
