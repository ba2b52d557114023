// Stand-in for launching the game on a phone: dotnet run --project stubs/Player -- --server 127.0.0.1:PORT [--social-uid UID]
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace GamePlayer
{
	/// <summary>
	/// Reads standard input on a background thread and runs each command between frames; end of
	/// input quits the player.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int at = Array.IndexOf(args, "--server");
			if (at < 0 || at + 1 >= args.Length)
			{
				Console.Error.WriteLine("usage: Player --server HOST:PORT [--social-uid UID]");
				return 2;
			}
			int uid = Array.IndexOf(args, "--social-uid");
			if (uid >= 0 && uid + 1 < args.Length)
				SocialAccount.uid = args[uid + 1];
			Player player = Player.Start(args[at + 1]);
			var commands = new BlockingCollection<string>();
			new Thread(() => {
				string line;
				while ((line = Console.ReadLine()) != null)
					commands.Add(line);
				commands.CompleteAdding();
			}) { IsBackground = true }.Start();
			var clock = Stopwatch.StartNew();
			while (!player.Quit)
			{
				string command;
				if (commands.TryTake(out command, 0))
					player.Run(command);
				else if (commands.IsCompleted)
					player.Run("quit");
				else if (!player.Paused && clock.Elapsed.TotalSeconds >= Player.FrameTime)
				{
					clock.Restart();
					player.Frame();
				}
				else
					Thread.Sleep(5);
			}
			return 0;
		}
	}
}
