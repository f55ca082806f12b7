// Stand-in for the game's servers: one small HTTP program on this machine's loopback that answers the
// pages the scripts request (the host reaches it through WWW_REDIRECT). Each server's page is in its own file.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static partial class Server
{
	public static int Main(string[] args)
	{
		int port = 8088;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
		}
		Start(port);
		Console.WriteLine("serving on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	/// <summary>Starts answering on 127.0.0.1 at the port, on a background thread.</summary>
	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread thread = new Thread(delegate()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				try { Dispatch(context); }
				catch (Exception e) { Reply(context, 500, e.Message); }
			}
		});
		thread.IsBackground = true;
		thread.Start();
		return listener;
	}

	static void Dispatch(HttpListenerContext context)
	{
		string page = Path.GetFileName(context.Request.Url.AbsolutePath);
		// each server of this program answers its page here
		if (page == "md.admob_status.php") { AdStatus(context); return; }
		if (page == "viewscore.php") { ViewScore(context); return; }
		Reply(context, 404, "no page " + page);
	}

	public static void Reply(HttpListenerContext context, int status, string body)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
