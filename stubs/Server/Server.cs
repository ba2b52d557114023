// Stands in for the game's server: HTTP on 127.0.0.1, one request at a time, answered from GameState.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly Thread thread;
		public readonly GameState state;
		public int Port { get; private set; }

		Server(int port, string dataPath)
		{
			if (port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			state = new GameState(dataPath ?? Path.Combine(AppContext.BaseDirectory, "gamedata.json"));
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			thread = new Thread(loop) { IsBackground = true, Name = "server" };
			thread.Start();
		}

		/// <summary>
		/// Port 0 picks a free loopback port (see Port).
		/// </summary>
		public static Server Start(int port, string dataPath = null)
		{
			return new Server(port, dataPath);
		}

		void loop()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;
				}
				try {
					var body = new MemoryStream();
					context.Request.InputStream.CopyTo(body);
					byte[] reply;
					lock (state)
						reply = state.handle(context.Request.Url.AbsolutePath, context.Request.QueryString["sid"], body.ToArray(), context.Request.QueryString["cv"]);
					context.Response.ContentType = "application/octet-stream";
					context.Response.OutputStream.Write(reply, 0, reply.Length);
				} catch (Exception e) {
					// A request cut off by Dispose has no response left to answer.
					if (!listener.IsListening)
						return;
					Console.WriteLine("server: " + e);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			listener.Close();
		}

		public static void Main(string[] args)
		{
			int port = 8080;
			int index = Array.IndexOf(args, "--port");
			if (index >= 0 && index + 1 < args.Length)
				port = int.Parse(args[index + 1]);
			using (var server = Start(port)) {
				Console.WriteLine("server: listening on http://127.0.0.1:" + server.Port + "/");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
