// Stand-in for the Unity engine's WWW: a real HTTP GET through the framework's HttpClient, which
// follows the http_proxy setting.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient client;
		readonly Task request;
		public string text { get; private set; } = "";
		public string error { get; private set; }

		/// <summary>Starts the request at once.</summary>
		public WWW(string url) {
			request = Get(url);
		}

		async Task Get(string url) {
			try {
				HttpResponseMessage response = await (client ??= new HttpClient()).GetAsync(url).ConfigureAwait(false);
				text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) { error = (int) response.StatusCode + " " + response.ReasonPhrase; }
			} catch (Exception e) {
				error = e.Message;
			}
		}

		/// <summary>A coroutine that yields this waits here until it is done.</summary>
		internal void Wait() => request.Wait();

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
