// Stand-in for the Unity engine's WWW and WWWForm: real HTTP requests (GET, or POST of the form's fields).
// The WWW_BASE_URL setting sends every request to that base address instead, keeping the path.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
            if (!string.IsNullOrEmpty(baseUrl)) url = baseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
            request = form == null ? client.GetStringAsync(url) : Post(url, form);
        }

        static async Task<string> Post(string url, WWWForm form)
        {
            HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            return await response.Content.ReadAsStringAsync();
        }

        public string text => request.IsCompletedSuccessfully ? request.Result : "";

        internal void Wait() => ((IAsyncResult)request).AsyncWaitHandle.WaitOne();
    }
}
