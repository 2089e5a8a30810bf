using System;
using System.Collections;
using System.Text.Json;

namespace ObveZa.MonoBehaviour.WWW.Json
{
    /// <summary>
    /// One request to the game server: its fields posted as a form, then success (failure on an
    /// error or a refusal), then finally, each given this operation.
    /// </summary>
    public class JsonOperation
    {
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

        readonly string url;
        readonly Action<JsonOperation> success;
        readonly Action<JsonOperation> failure;
        readonly Action<JsonOperation> @finally;
        readonly string[] keyValues;
        string answer;

        internal JsonOperation(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string[] keyValues)
        {
            this.url = url;
            this.success = success;
            this.failure = failure;
            this.@finally = @finally;
            this.keyValues = keyValues;
        }

        /// <summary>
        /// Posts in a coroutine on Global.mono; frames go on while the server answers.
        /// </summary>
        public void Start()
        {
            Global.mono.StartCoroutine(Post());
        }

        IEnumerator Post()
        {
            UnityEngine.WWWForm form = new UnityEngine.WWWForm();
            for(int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                form.AddField(keyValues[i], keyValues[i + 1]);
            }
            UnityEngine.WWW www = new UnityEngine.WWW(url, form);
            yield return www;
            answer = www.text;
            Action<JsonOperation> done = www.error == null ? success : failure;
            if(done != null)
            {
                done(this);
            }
            if(@finally != null)
            {
                @finally(this);
            }
        }

        /// <summary>
        /// The server's answer read into T's fields.
        /// </summary>
        public T GetJson<T>()
        {
            return JsonSerializer.Deserialize<T>(answer, fields);
        }
    }
}
