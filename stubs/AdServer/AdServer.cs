// Stand-in for the ad service the game's MarketingManager talks to (the service itself is not rebuilt): a plain
// HTTP server on the loopback answering /AdManager/LogUser.php, GetAd.php, Advertisments/AdForAdID<n>.png and
// RespondToAd.php. Users get increasing ids, ads come from ads.txt in turn, answers are recorded (Log, stdout).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace AdServer
{
	public class Server
	{
		public const int DefaultPort = 8089;

		class Ad { public string id, link, title, text; public int width, height; }

		readonly HttpListener listener = new HttpListener();
		readonly List<Ad> ads = new List<Ad>();
		readonly Dictionary<string, int> served = new Dictionary<string, int>();
		readonly Dictionary<string, Ad> shown = new Dictionary<string, Ad>();
		int lastUserId;

		// Every request answered, one line each (also written to stdout).
		public readonly List<string> Log = new List<string>();

		public Server(int port, string adsFile)
		{
			foreach (string line in File.ReadAllLines(adsFile).Where(l => l.Trim() != "" && !l.StartsWith("#")))
			{
				string[] f = line.Split('|');
				string[] size = f[1].Split('x');
				ads.Add(new Ad { id = f[0], width = int.Parse(size[0]), height = int.Parse(size[1]), link = f[2], title = f[3], text = f[4] });
			}
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		public static void Main(string[] args)
		{
			string setting = Environment.GetEnvironmentVariable("AD_SERVER");
			int port = args.Length > 0 ? int.Parse(args[0]) : string.IsNullOrEmpty(setting) ? DefaultPort : int.Parse(setting.Split(':')[1]);
			new Server(port, Path.Combine(AppContext.BaseDirectory, "ads.txt"));
			Console.WriteLine("Ad server stand-in on http://127.0.0.1:" + port + "/AdManager/");
			Thread.Sleep(Timeout.Infinite);
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				// A client gone, or the server stopped, while a request is answered loses only that answer.
				try
				{
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					byte[] answer;
					lock (this)
						answer = Answer(context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(body), context.Response);
					context.Response.OutputStream.Write(answer, 0, answer.Length);
					context.Response.Close();
				}
				catch (Exception) { }
			}
		}

		byte[] Answer(string path, NameValueCollection form, HttpListenerResponse response)
		{
			string user = form["ID"];
			string answer;
			if (path == "/AdManager/LogUser.php")
			{
				answer = "OK#" + ++lastUserId;
				Record("LogUser device " + user + " game " + form["GameID"] + " type " + form["UserType"] + " -> user " + lastUserId);
			}
			else if (path == "/AdManager/GetAd.php" && ads.Count > 0)
			{
				served.TryGetValue(user, out int count);
				served[user] = count + 1;
				Ad ad = shown[user] = ads[count % ads.Count];
				answer = string.Join("#", "OK", ad.link, ad.text, ad.title, ad.id, user, ad.id);
				Record("GetAd user " + user + " game " + form["GameID"] + " -> ad " + ad.id);
			}
			else if (path == "/AdManager/RespondToAd.php")
			{
				answer = "OK";
				Record("RespondToAd user " + user + " game " + form["GameID"] + " ad " + (shown.TryGetValue(user, out Ad ad) ? ad.id : "none") + " response " + form["Response"]);
			}
			else if (path.StartsWith("/AdManager/Advertisments/AdForAdID") && ads.Any(a => path == "/AdManager/Advertisments/AdForAdID" + a.id + ".png"))
			{
				Ad ad = ads.First(a => path == "/AdManager/Advertisments/AdForAdID" + a.id + ".png");
				response.ContentType = "image/png";
				return BlankPng(ad.width, ad.height);
			}
			else
			{
				response.StatusCode = 404;
				answer = "Not Found";
				Record("Not found: " + path);
			}
			return Encoding.UTF8.GetBytes(answer);
		}

		void Record(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		// A white greyscale PNG of the given size.
		static byte[] BlankPng(int width, int height)
		{
			MemoryStream rows = new MemoryStream();
			using (ZLibStream z = new ZLibStream(rows, CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(Enumerable.Repeat((byte)255, width).ToArray(), 0, width);
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length), 0, 4);
			png.Write(typed, 0, typed.Length);
			png.Write(BigEndian((int)~crc), 0, 4);
		}

		static byte[] BigEndian(int v)
		{
			return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
		}
	}
}
