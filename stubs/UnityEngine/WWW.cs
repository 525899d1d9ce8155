// Stand-in for the Unity 4 engine: WWW, a web request (real HTTP) that a coroutine can yield until its answer arrives.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IEngineWait
	{
		// The ad service named in the scripts' URLs runs on this machine: env AD_SERVER ("host:port") says where.
		public const string DefaultAdServer = "127.0.0.1:8089";

		static readonly HttpClient client = new HttpClient();

		volatile bool done;
		byte[] answer = new byte[0];
		string failure;

		public WWW(string url) : this(url, null) {}

		public WWW(string url, WWWForm form)
		{
			string target = Map(url);
			Task.Run(() => Fetch(target, form));
		}

		public bool isDone { get { return done; } }

		bool IEngineWait.keepWaiting { get { return !done; } }

		public string error { get { return done ? failure : null; } }

		public string text { get { return done ? Encoding.UTF8.GetString(answer) : string.Empty; } }

		// A texture of the image's size (PNG header); like Unity, an 8x8 texture when the answer is no image.
		public Texture2D texture
		{
			get
			{
				byte[] b = done ? answer : new byte[0];
				bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
			}
		}

		void Fetch(string url, WWWForm form)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null)
					request.Content = new FormUrlEncodedContent(form.Internal_Fields);
				using (HttpResponseMessage response = client.Send(request))
				{
					MemoryStream body = new MemoryStream();
					response.Content.ReadAsStream().CopyTo(body);
					answer = body.ToArray();
					if (!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.GetBaseException().Message;
			}
			done = true;
		}

		static string Map(string url)
		{
			UriBuilder uri = new UriBuilder(url);
			if (uri.Host != "adserver.example" && uri.Host != "www.adserver.example")
				return url;
			string setting = Environment.GetEnvironmentVariable("AD_SERVER");
			string[] server = (string.IsNullOrEmpty(setting) ? DefaultAdServer : setting).Split(':');
			uri.Host = server[0];
			uri.Port = int.Parse(server[1]);
			return uri.Uri.AbsoluteUri;
		}

		static int BigEndian(byte[] b, int at)
		{
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}
	}
}
