// Stand-in for the game's servers: the login server, the game server and the resource
// (file) server, on one HTTP listener on 127.0.0.1. It is not a rebuilt server: it answers
// the requests that the game sends with the XML that the game's own parsers read, from a
// small in-memory world (GameWorld). Requests: POST /login, /game and /res with
// "method=<COMMAND>&k=v..." (NetManager), GET /ver (version file), /broadcast, /files/...
// (resource zips, ad list), /log/... (statistics, ignored).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
	public sealed class GameServer : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly Thread m_Thread;

		public int Port { get; private set; }
		public string BaseUrl { get; private set; }
		public GameWorld World { get; private set; }

		/// <summary>Every command the game sent, in order (for the host's log and the tests).</summary>
		public readonly List<string> Requests = new List<string>();

		GameServer(int port)
		{
			Port = port > 0 ? port : FreePort();
			BaseUrl = "http://" + IPAddress.Loopback + ":" + Port;
			World = new GameWorld(this);
			m_Listener.Prefixes.Add(BaseUrl + "/");
			m_Listener.Start();
			m_Thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			m_Thread.Start();
		}

		/// <summary>Starts the stand-in on the port given, or on a free one.</summary>
		public static GameServer Start(int port = 0) { return new GameServer(port); }

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return p;
		}

		void Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = m_Listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
			}
		}

		void Answer(HttpListenerContext ctx)
		{
			int status = 200;
			byte[] body;
			try
			{
				string path = ctx.Request.Url.AbsolutePath;
				string post = "";
				if (ctx.Request.HasEntityBody)
					using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) post = r.ReadToEnd();
				body = Route(path, post, ref status);
			}
			catch (Exception e)
			{
				status = 500;
				body = Encoding.UTF8.GetBytes(e.ToString());
			}
			try
			{
				ctx.Response.StatusCode = status;
				ctx.Response.ContentLength64 = body.Length;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
			catch (ObjectDisposedException) { }	// the server was stopped while it answered: nobody waits for the answer
			catch (HttpListenerException) { }
		}

		byte[] Route(string path, string post, ref int status)
		{
			if (path == "/ver") return Utf8(World.Version());
			if (path == "/broadcast") return Utf8(World.Broadcast());
			if (path.StartsWith("/log/")) return Utf8("ok");
			if (path.StartsWith("/files/"))
			{
				byte[] file = World.File(path.Substring("/files/".Length));
				if (file == null) status = 404;
				return file ?? new byte[0];
			}
			Request req = Request.Parse(post);
			lock (Requests) Requests.Add(path + " " + req.Command);
			string xml;
			if (path == "/login") xml = World.Login(req);
			else if (path == "/game") xml = World.Game(req);
			else if (path == "/res") xml = World.Resource(req);
			else { status = 404; xml = ""; }
			if (xml == null) { status = 403; xml = "unknown session"; }
			return Utf8(xml);
		}

		static byte[] Utf8(string s) { return Encoding.UTF8.GetBytes(s); }

		public void Dispose()
		{
			try { m_Listener.Stop(); m_Listener.Close(); } catch (Exception) { }
		}
	}

	/// <summary>A command as NetManager sends it: "method=CMD&amp;k=v&amp;...", values not encoded.</summary>
	public sealed class Request
	{
		public string Command = "";
		public readonly Dictionary<string, string> Args = new Dictionary<string, string>();

		public string this[string key] { get { string v; return Args.TryGetValue(key, out v) ? v : ""; } }

		public int Int(string key, int fallback = 0) { int v; return int.TryParse(this[key], out v) ? v : fallback; }

		public static Request Parse(string post)
		{
			Request r = new Request();
			string[] parts = post.Split('&');
			for (int i = 0; i < parts.Length; i++)
			{
				string p = parts[i];
				int eq = p.IndexOf('=');
				string k = eq < 0 ? p : p.Substring(0, eq), v = eq < 0 ? "" : p.Substring(eq + 1);
				if (i == 0) { r.Command = k == "method" ? v : k; continue; }
				if (k.Length > 0) r.Args[k] = v;
			}
			return r;
		}
	}
}
