using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// Orders, quests, the prince house and the warehouse, each played from the start through the Player against an
/// in-process server.
/// </summary>
public class JobsQuestsTests : IDisposable
{
	/// <summary>
	/// A started player in a fresh load context (the game's statics of its own); the game's objects are reached by
	/// reflection.
	/// </summary>
	class Play : AssemblyLoadContext
	{
		public readonly GameServer.Server server = GameServer.Server.Start(0);
		readonly string dataPath = Path.Combine(Path.GetTempPath(), "jobs-quests-" + Guid.NewGuid().ToString("N"));
		readonly Assembly game;
		readonly object player;
		readonly MethodInfo run;

		public Play() : base(true)
		{
			Type playerType = LoadFromAssemblyName(new AssemblyName("Player")).GetType("GamePlayer.Player");
			game = LoadFromAssemblyName(new AssemblyName("Game"));
			LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, dataPath);
			player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + server.Port });
			run = playerType.GetMethod("Run");
			for (int i = 0; i < 20 && Run("screen").Contains("Loading Screen"); i++)
				Run("wait 0.5");
			Run("pinch 640,360 1.5", "wait 1");
		}

		protected override Assembly Load(AssemblyName name)
		{
			if (name.Name != "Game" && name.Name != "UnityEngine" && name.Name != "Player")
				return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}

		public string Run(params string[] commands)
		{
			return string.Concat(commands.Select(c => (string)run.Invoke(player, new object[] { c })));
		}

		public object Resolve(string typeName)
		{
			return game.GetType("IoC.IoCContainer").GetMethod("Resolve", new[] { typeof(Type), typeof(string) })
				.Invoke(null, new object[] { game.GetType(typeName), null });
		}

		public void Dispose()
		{
			Run("quit");
			server.Dispose();
			if (Directory.Exists(dataPath))
				Directory.Delete(dataPath, true);
		}
	}

	static object get(object target, string path)
	{
		foreach (string name in path.Split('.'))
		{
			for (Type t = target.GetType(); ; t = t.BaseType)
			{
				var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
				PropertyInfo property = t.GetProperty(name, flags);
				FieldInfo field = t.GetField(name, flags);
				if (property == null && field == null)
					continue;
				target = property != null ? property.GetValue(target) : field.GetValue(target);
				break;
			}
		}
		return target;
	}

	readonly Play play = new Play();
	readonly ITestOutputHelper output;

	public JobsQuestsTests(ITestOutputHelper output)
	{
		this.output = output;
	}

	public void Dispose()
	{
		play.Dispose();
	}

	[Fact]
	public void Explore()
	{
		output.WriteLine(play.Run("screen"));
		object list = play.Resolve("UIControllers.QuestOwnersListUIController");
		dynamic owners = get(play.Resolve("Controllers.UserController"), "Model.QuestOwners");
		foreach (dynamic pair in owners)
			output.WriteLine((string)pair.Key + " quests " + (int)pair.Value.Quests.Count + " stories " + (int)pair.Value.StoryQueue.Count);
		dynamic l = list;
		foreach (dynamic t in l.GetComponentsInChildren(l.transform.GetType(), true))
			output.WriteLine((string)t.name + " " + (bool)t.gameObject.activeInHierarchy);
	}
}
