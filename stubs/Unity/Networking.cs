// Stand-in for Unity's web requests and social platform types (not the engine): a request is a
// real HTTP POST, sent at once.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {
    public class WWWForm {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i) {
            AddField(fieldName, i.ToString());
        }
    }
}

namespace UnityEngine.Networking {
    public class DownloadHandler {
        public string text { get; internal set; }
    }

    public class UnityWebRequest: IDisposable {
        private static readonly HttpClient _client = new HttpClient();
        private string _url;
        private WWWForm _form;

        public bool isHttpError { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; private set; }

        public static UnityWebRequest Post(string uri, WWWForm form) {
            return new UnityWebRequest { _url = uri, _form = form };
        }

        /// <summary>
        /// Blocks until the answer arrives and returns the request itself, unlike Unity, where
        /// SendWebRequest returns an asynchronous operation that completes on later frames.
        /// </summary>
        public UnityWebRequest SendWebRequest() {
            try {
                var response = _client.PostAsync(_url, new FormUrlEncodedContent(_form.fields)).Result;
                downloadHandler = new DownloadHandler { text = response.Content.ReadAsStringAsync().Result };
                isHttpError = !response.IsSuccessStatusCode;
                if (isHttpError) {
                    error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
                }
            } catch (AggregateException e) {
                isNetworkError = true;
                error = e.InnerException.Message;
            }
            return this;
        }

        public void Dispose() {
        }
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        bool authenticated { get; }
        string id { get; }
    }
}
