// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (a real HTTP GET through HttpClient).
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        string url;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = Route(uri) };
        }

        // Like /etc/hosts: WEB_HOSTS="host=http://address:port;..." sends the requests for a host to that base address.
        static string Route(string uri)
        {
            var u = new Uri(uri);
            foreach (var entry in (Environment.GetEnvironmentVariable("WEB_HOSTS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
                if (entry.Split('=')[0].Trim() == u.Host)
                    return entry.Substring(entry.IndexOf('=') + 1).Trim().TrimEnd('/') + u.PathAndQuery;
            return uri;
        }

        // Form-style escaping as Unity's: spaces become '+'.
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        // The GET runs in the background; the returned operation's isDone turns true when it has finished.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await s_Client.GetAsync(url))
                    {
                        downloadHandler.text = await response.Content.ReadAsStringAsync();
                        isHttpError = (int)response.StatusCode >= 400;
                    }
                }
                catch (Exception)
                {
                    isNetworkError = true;
                }
                operation.isDone = true;
            });
            return operation;
        }

        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}
