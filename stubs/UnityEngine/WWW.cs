// Stand-in for Unity's WWW (plain stand-in): a real HTTP GET through HttpClient (file:// URLs are read
// from disk, as Unity's WWW does). A coroutine waits
// on it with `yield return www`: as an IEnumerator it keeps moving until the request is done.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IEnumerator
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Task m_Request;
        private string m_Text = "";
        private string m_Error;

        public WWW(string url) { m_Request = Get(url); }

        private async Task Get(string url)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    m_Text = await System.IO.File.ReadAllTextAsync(new Uri(url).LocalPath);
                    return;
                }
                using (HttpResponseMessage response = await Client.GetAsync(url))
                {
                    m_Text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }

        public bool isDone { get { return m_Request.IsCompleted; } }
        public string text { get { return isDone ? m_Text : ""; } }
        public string error { get { return isDone ? m_Error : null; } }

        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return !isDone; }
        void IEnumerator.Reset() { }
    }
}
