// Stand-in for UnityEngine.WWW (Unity engine): an HTTP GET of url, started at construction;
// isDone turns true when the answer has come, then bytes and text hold its body, or error says
// why it failed.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly Task m_Task;
        private byte[] m_Bytes;
        private string m_Error;

        public WWW(string url)
        {
            this.url = url;
            m_Task = Fetch();
        }

        private async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.GetAsync(url))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_Task.IsCompleted; }
        }

        public string error
        {
            get { return isDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }
}
