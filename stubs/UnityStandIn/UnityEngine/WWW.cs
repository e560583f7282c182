// Stand-in for UnityEngine's WWW and WWWForm (Unity is not here): a real, synchronous HTTP POST of the form to
// the server the env var GAME_SERVER names, keeping the path and query of the game's URL.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class WWW
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string error { get; }
        public byte[] bytes { get; } = new byte[0];
        public string text => error != null ? "" : Encoding.UTF8.GetString(bytes);

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            // With GAME_SERVER unset, no request is made and the error is set at once, unlike
            // Unity, where the request goes to the URL given.
            if (string.IsNullOrEmpty(server)) { error = "Cannot connect to destination host (GAME_SERVER is not set)"; return; }
            string path = Uri.TryCreate(url, UriKind.Absolute, out Uri u) ? u.PathAndQuery : "/" + url.TrimStart('/');
            try
            {
                var content = new FormUrlEncodedContent(form?.m_Fields ?? new List<KeyValuePair<string, string>>());
                using HttpResponseMessage response = s_Http.PostAsync(server.TrimEnd('/') + path, content).GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + " " + response.ReasonPhrase; return; }
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }
}
