// Stand-in for the game's server: on 127.0.0.1 at the port it is given, it prints each posted command with
// its form fields and answers 200, and serves GETs from a folder. Run: Stubs PORT FOLDER
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;

public class GameServer : IDisposable
{
	private readonly HttpListener _listener = new HttpListener();
	private readonly string _folder;

	public GameServer (int port, string folder)
	{
		_folder = folder;
		_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		_listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static void Main (string[] args)
	{
		using (new GameServer(int.Parse(args[0]), args[1]))
		{
			Console.WriteLine("#Server# Listening on 127.0.0.1:" + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	private void Serve ()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = _listener.GetContext();
			}
			catch (HttpListenerException)
			{
				return;
			}
			var request = context.Request;
			var response = context.Response;
			if (request.HttpMethod == "POST")
			{
				var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
				Console.WriteLine("#Server# " + request.Url.AbsolutePath + " " + string.Join(" ", form.AllKeys.Select(k => k + "=" + form[k])));
			}
			else
			{
				var file = Path.Combine(_folder, request.Url.AbsolutePath.TrimStart('/'));
				if (File.Exists(file))
				{
					response.OutputStream.Write(File.ReadAllBytes(file));
				}
				else
				{
					response.StatusCode = 404;
				}
			}
			response.Close();
		}
	}

	public void Dispose ()
	{
		_listener.Close();
	}
}
