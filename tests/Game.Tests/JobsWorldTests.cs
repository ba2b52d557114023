using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;
using Xunit.Abstractions;

public class JobsWorldTests : IDisposable
{
	/// <summary>
	/// A started player against an in-process server, the game loaded afresh in its own load context; the game's
	/// objects are reached by reflection.
	/// </summary>
	class Session : IDisposable
	{
		class NewProcess : AssemblyLoadContext
		{
			public NewProcess() : base(true)
			{
			}

			protected override Assembly Load(AssemblyName name)
			{
				if (name.Name != "Game" && name.Name != "UnityEngine" && name.Name != "Player")
					return null;
				return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
			}
		}

		public readonly GameServer.Server server = GameServer.Server.Start(0);
		readonly string dataPath = Path.Combine(Path.GetTempPath(), "jobs-world-" + Guid.NewGuid().ToString("N"));
		readonly Assembly game, engine;
		readonly object player;
		readonly MethodInfo run;

		public Session()
		{
			var context = new NewProcess();
			Type playerType = context.LoadFromAssemblyName(new AssemblyName("Player")).GetType("GamePlayer.Player");
			game = context.LoadFromAssemblyName(new AssemblyName("Game"));
			engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
			engine.GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, dataPath);
			player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + server.Port });
			run = playerType.GetMethod("Run");
			string screen = "";
			for (int i = 0; i < 40 && !(screen.Contains("Coins/Amount") && !screen.Contains("Loading Screen")); i++)
			{
				Run("wait 0.5");
				screen = Run("screen");
			}
		}

		public string Run(params string[] commands)
		{
			return string.Concat(commands.Select(c => (string)run.Invoke(player, new object[] { c })));
		}

		public Type Type(string name)
		{
			return game.GetType(name) ?? engine.GetType(name);
		}

		public object Resolve(string typeName)
		{
			return Type("IoC.IoCContainer").GetMethod("Resolve", new[] { typeof(Type), typeof(string) }).Invoke(null, new object[] { Type(typeName), null });
		}

		public static object Get(object target, string path)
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

		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
		}

		public void Dispose()
		{
			Run("quit");
			server.Dispose();
			if (Directory.Exists(dataPath))
				Directory.Delete(dataPath, true);
		}
	}

	readonly Session session = new Session();
	readonly ITestOutputHelper output;

	public JobsWorldTests(ITestOutputHelper output)
	{
		this.output = output;
	}

	public void Dispose()
	{
		session.Dispose();
	}

	object topContext()
	{
		return Session.Call(session.Resolve("Controllers.GesturesContextManager"), "peekContext");
	}

	string pos(object p)
	{
		return p == null ? "null" : Session.Get(p, "X") + "," + Session.Get(p, "Y") + "@" + Session.Get(p, "Location");
	}

	IEnumerable all(string typeName)
	{
		var find = session.Type("UnityEngine.Object").GetMethods().First(m => m.Name == "FindObjectsOfType" && m.GetParameters().Length == 1 && !m.IsGenericMethod);
		return (IEnumerable)find.Invoke(null, new object[] { session.Type(typeName) });
	}

	/// <summary>The screen point of the shop item of the kind, as the tap command takes it.</summary>
	string shopItem(string kind)
	{
		foreach (object view in all("Shop.ShopItemView"))
		{
			object model = Session.Get(view, "viewModel.purchasableObjectModel") ?? Session.Get(view, "viewModel.specialModel");
			if (model != null && (string)Session.Get(model, "Kind") == kind)
			{
				dynamic position = Session.Get(view, "icon.transform.position");
				return ((float)position.x).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + ((float)position.y).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		return null;
	}

	[Fact]
	public void Explore()
	{
		output.WriteLine(session.Run("pinch 640,360 1.5", "wait 1"));
		output.WriteLine("=== 9");
		output.WriteLine(session.Run("click ShopController.onShopButtonClick", "wait 0.2", "tap shop_special", "wait 0.1"));
		foreach (object view in all("Shop.ShopItemView"))
			output.WriteLine("item " + Session.Get(view, "viewModel.title") + " " + Session.Get(view, "viewModel.state") + " " + Session.Get(view, "icon.transform.position"));
		output.WriteLine(session.Run("tap " + shopItem("ra_jam"), "wait 0.5"));
		output.WriteLine("=== 38");
		output.WriteLine(session.Run("click ShopController.onShopButtonClick", "wait 0.2", "tap shop_special", "wait 0.1"));
		output.WriteLine(session.Run("tap " + shopItem("fr_woods_grow"), "wait 0.5"));
		output.WriteLine("top: " + topContext());
		output.WriteLine(session.Run("click FertilizerAreaUIController.arrangementAccepted", "wait 0.5"));
		output.WriteLine("top: " + topContext());
		output.WriteLine("=== 11");
		output.WriteLine(session.Run("longpress dc_bench at 10,0 on location 0", "wait 0.2"));
		output.WriteLine("top: " + topContext());
		output.WriteLine(session.Run("click ObjectPreArrangementGesturesContext.pressProgressComplete", "wait 0.2"));
		output.WriteLine("top: " + topContext());
		output.WriteLine(session.Run("drag dc_bench at 10,0 on location 0 to 640,360", "release 640,360", "wait 0.2", "click ArrangementButtonsUIController.ok", "wait 0.5"));
		output.WriteLine("top: " + topContext());
		output.WriteLine("=== 12");
		output.WriteLine(session.Run("screen", "tap dc_bench at 10,0 on location 0", "wait 2", "screen"));
		output.WriteLine(session.Run("click DecorSellUIController.sell", "wait 0.5", "click SellObjectUIController.sell", "wait 0.5"));
		output.WriteLine("=== 37");
		output.WriteLine(session.Run("click WorldController.unlockLocation @Location 2", "wait 0.5", "screen"));
	}
}
