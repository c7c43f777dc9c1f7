// Stand-in for Unity's WWW and CustomYieldInstruction (the engine is not on this machine): a real HTTP GET through HttpClient.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    // A coroutine that yields one of these waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;

        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }   // null on success
        public bool isDone => done;
        public override bool keepWaiting => !done;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage response = await client.GetAsync(url);
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                finally { done = true; }
            });
        }

        // Form-style URL encoding (spaces as '+'), as Unity's WWW.EscapeURL.
        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
        public static string EscapeURL(string s, Encoding e) => HttpUtility.UrlEncode(s, e);
    }
}
