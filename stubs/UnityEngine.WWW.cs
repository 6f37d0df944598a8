// Stand-in for Unity 4's WWW: a real HTTP POST, sent only to the server named by WWW.serverOverride (GAME_SERVER_URL).
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		// scheme://host:port that every request goes to instead of the one in its url; unset = nothing is sent.
		public static string serverOverride = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

		static readonly HttpClient client = new HttpClient();
		volatile bool done;

		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public bool isDone { get { return done; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			if (string.IsNullOrEmpty(serverOverride))
			{
				error = "no game server is set (GAME_SERVER_URL)";
				done = true;
				return;
			}
			var server = new Uri(serverOverride);
			var target = new UriBuilder(new Uri(url)) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;
			Task.Run(async () =>
			{
				try
				{
					var content = new ByteArrayContent(postData ?? new byte[0]);
					content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					using (var response = await client.PostAsync(target, content))
					{
						bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				done = true;
			});
		}
	}
}
