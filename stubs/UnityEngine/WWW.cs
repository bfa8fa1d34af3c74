// Stand-in for the Unity 4 engine's WWW (not Unity's code): http(s) through HttpClient, file:// from
// disk. The setting WWW_REDIRECT ("prefix=replacement;...") rewrites the start of a URL before the
// request, so that the game's web requests reach this machine.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url) { request = Fetch(Redirect(url)); }

        static string Redirect(string url)
        {
            foreach (string pair in (Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? "").Split(';'))
            {
                int i = pair.IndexOf('=');
                if (i > 0 && url.StartsWith(pair.Substring(0, i), StringComparison.Ordinal)) return pair.Substring(i + 1) + url.Substring(i);
            }
            return url;
        }

        static Task<string> Fetch(string url) => url.StartsWith("file://", StringComparison.Ordinal)
            ? Task.Run(() => File.ReadAllText(new Uri(url).LocalPath))
            : client.GetStringAsync(url);

        public bool isDone => request.IsCompleted;
        public string error => request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "timed out" : null;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";

        internal void Wait() { try { request.Wait(); } catch (AggregateException) { } }
    }
}
