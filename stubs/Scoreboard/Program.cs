// Stand-in for the game's scoreboard server (a game's server is not rebuilt here).
// GET /GD/RedBoard.txt and /GD/BlueBoard.txt answer the team's count as plain text; POST
// /GD/RED.php and /GD/BLUE.php with form fields token and coins add coins to that team when the
// token equals the one the server was started with, and answer 403 otherwise. Counts start at 0.
// Usage: Scoreboard PORT TOKEN. It answers requests for any host name, since the game reaches it
// through the http_proxy setting pointed at 127.0.0.1:PORT with its own URLs unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Scoreboard
{
	public static class Program
	{
		static void Main(string[] args)
		{
			Start(int.Parse(args[0]), args[1]);
			Console.WriteLine("Scoreboard on port " + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(int port, string token)
		{
			var counts = new Dictionary<string, int> { { "Red", 0 }, { "Blue", 0 } };
			var listener = new HttpListener();
			listener.Prefixes.Add("http://*:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (HttpListenerException) { return; }
					catch (ObjectDisposedException) { return; }
					Answer(context, counts, token);
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void Answer(HttpListenerContext context, Dictionary<string, int> counts, string token)
		{
			string path = context.Request.Url.AbsolutePath, body = string.Empty;
			lock (counts)
			{
				if (context.Request.HttpMethod == "GET" && (path == "/GD/RedBoard.txt" || path == "/GD/BlueBoard.txt"))
					body = counts[path == "/GD/RedBoard.txt" ? "Red" : "Blue"].ToString();
				else if (context.Request.HttpMethod == "POST" && (path == "/GD/RED.php" || path == "/GD/BLUE.php"))
				{
					var form = new Dictionary<string, string>();
					foreach (string pair in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&'))
					{
						string[] kv = pair.Split(new[] { '=' }, 2);
						if (kv.Length == 2) form[WebUtility.UrlDecode(kv[0])] = WebUtility.UrlDecode(kv[1]);
					}
					int coins;
					string have;
					if (form.TryGetValue("token", out have) && have == token && form.ContainsKey("coins") && int.TryParse(form["coins"], out coins))
						counts[path == "/GD/RED.php" ? "Red" : "Blue"] += coins;
					else
						context.Response.StatusCode = 403;
				}
				else
					context.Response.StatusCode = 404;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.ContentType = "text/plain";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
