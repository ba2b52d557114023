using System;
using System.IO;
using System.Linq;
using System.Reflection;

/// <summary>
/// A started player against an in-process server; the game is loaded afresh in its own load context, and the
/// test drives it with the Player's commands.
/// </summary>
class PlayerGame : IDisposable
{
	readonly object player;
	readonly MethodInfo run, find;

	public PlayerGame(int port)
	{
		var process = new NewProcess();
		process.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid()));
		Assembly assembly = process.LoadFromAssemblyName(new AssemblyName("Player"));
		Type playerType = assembly.GetType("GamePlayer.Player");
		player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + port });
		run = playerType.GetMethod("Run");
		find = assembly.GetType("GamePlayer.Screens").GetMethod("Find");
		for (int i = 0; i < 40 && !(Screen.Contains("Coins/Amount") && !Screen.Contains("Loading Screen")); i++)
			Run("wait 0.5");
		Run("pinch 640,360 1.5", "wait 2");
	}

	public string Screen { get { return Run("screen"); } }

	public string Run(params string[] commands)
	{
		return string.Concat(commands.Select(c => (string)run.Invoke(player, new object[] { c })));
	}

	/// <summary>The scene object of that name, as the Player finds it: its own active flag and its parent's name; null when there is none.</summary>
	public Tuple<bool, string> Object(string name)
	{
		object go = find.Invoke(null, new object[] { name });
		if (go == null)
			return null;
		object transform = go.GetType().GetProperty("transform").GetValue(go);
		object parent = transform.GetType().GetProperty("parent").GetValue(transform);
		return Tuple.Create((bool)go.GetType().GetProperty("activeSelf").GetValue(go), parent == null ? null : (string)parent.GetType().GetProperty("name").GetValue(parent));
	}

	public void Dispose()
	{
		Run("quit");
	}
}
