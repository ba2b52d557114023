// Stand-in for the Unity player: loads the boot scene, steps frames and turns typed commands into the input the game would get.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GamePlayer
{
	public class Player
	{
		public const string BootScene = "Boot";
		public const float FrameTime = 1f / 30f;
		public const float MaximumDeltaTime = 1f / 3f;
		public const int GridSize = 20;

		public bool Paused { get; private set; }
		public bool Quit { get; private set; }

		readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		double lastFrame;

		public static Player Start(string server)
		{
			string[] hostPort = server.Split(':');
			Engine.Reset();
			var player = new Player();
			// Scenes and prefabs are built from the embedded scenes.txt, with the host, port,
			// reports, localizations and grid values filled in here, rather than loaded from built
			// scene files as in a Unity player.
			var builder = new SceneBuilder(resource("scenes.txt"), new Dictionary<string, Func<Type, object>> {
				{ "host", type => type.IsArray ? (object)new[] { hostPort[0] } : hostPort[0] },
				{ "port", type => int.Parse(hostPort[1]) },
				{ "reports", type => "http://" + server + "/crash" },
				{ "localizations", localizations },
				{ "grid", type => gridMesh() },
			});
			Engine.sceneLoader = builder.Build;
			Func<string, Type, Object> assets = Engine.resourceLoader;
			Engine.resourceLoader = (path, type) => prefab(builder, path, type) ?? assets(path, type);
			SceneManager.LoadScene(BootScene);
			return player;
		}

		static string resource(string name)
		{
			using (Stream stream = typeof(Player).Assembly.GetManifestResourceStream(name))
			using (var reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}

		static object localizations(Type arrayType)
		{
			Type type = arrayType.GetElementType();
			object english = Activator.CreateInstance(type);
			type.GetField("Language").SetValue(english, "English");
			type.GetField("ShortName").SetValue(english, "en");
			type.GetField("Json").SetValue(english, new TextAsset(resource("en.json")) { name = "en" });
			Array array = Array.CreateInstance(type, 1);
			array.SetValue(english, 0);
			return array;
		}

		static Mesh gridMesh()
		{
			var vertices = new Vector3[GridSize * GridSize];
			var normals = new Vector3[vertices.Length];
			for (int i = 0; i < vertices.Length; i++)
			{
				vertices[i] = new Vector3(i % GridSize - (GridSize - 1) / 2f, GridSize / 2f, i / GridSize - (GridSize - 1) / 2f);
				normals[i] = Vector3.up;
			}
			return new Mesh { name = "Grid", vertices = vertices, normals = normals };
		}

		static Object prefab(SceneBuilder builder, string path, Type type)
		{
			if (type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
				return null;
			// Any path asked for as a GameObject or component type yields a built prefab, with a
			// missing component added, where Resources.Load in Unity gives null for a path with no
			// asset.
			GameObject go = Engine.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1), builder.BuildPrefab);
			if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && go.GetComponent(type) == null)
				go.AddComponent(type);
			return go;
		}

		/// <summary>A frame of the real time since the last one, at most Unity's maximum delta time.</summary>
		public void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame(Math.Min((float)(now - lastFrame), MaximumDeltaTime));
			lastFrame = now;
		}

		/// <summary>Runs one command and returns what it and the game printed meanwhile.</summary>
		public string Run(string command)
		{
			TextWriter output = Console.Out;
			var captured = new StringWriter();
			Console.SetOut(new Tee(output, captured));
			try
			{
				execute(command.Trim());
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			finally
			{
				Console.SetOut(output);
			}
			return captured.ToString();
		}

		void execute(string command)
		{
			string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			string rest = command.Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "click": click(words.Skip(1).ToArray()); break;
				case "tap": Console.WriteLine(gesture(rest, typeof(TapGesture), "tap")); break;
				case "press": Console.WriteLine(gesture(rest, typeof(PressGesture), "press")); break;
				case "release": Console.WriteLine(gesture(rest, typeof(ReleaseGesture), "release")); break;
				case "longpress": Console.WriteLine(gesture(rest, typeof(LongPressGesture), "longPress")); break;
				case "flick": Console.WriteLine(gesture(rest, typeof(FlickGesture), "flick")); break;
				case "drag": Console.WriteLine(gesture(rest, SceneBuilder.FindType("Controllers.PanGesture"), "drag")); break;
				case "pinch": Console.WriteLine(pinch(rest)); break;
				case "key": key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
				case "pause": Paused = true; Engine.Pause(true); break;
				case "resume": Paused = false; Engine.Pause(false); break;
				case "wait": wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
				case "screen": Console.Write(Screens.Describe()); break;
				case "quit": Quit = true; Engine.Quit(); break;
				default: Console.WriteLine("commands: click Type.method [args] [@object] | tap|press|release|longpress|flick|drag <object> [<object>] | pinch <object> <scale> | key <KeyCode> | pause | resume | wait <seconds> | screen | quit"); break;
			}
		}

		void wait(float seconds)
		{
			System.Diagnostics.Stopwatch waited = System.Diagnostics.Stopwatch.StartNew();
			while (waited.Elapsed.TotalSeconds < seconds && !Paused && !Quit)
			{
				Thread.Sleep((int)(FrameTime * 1000));
				Frame();
			}
			waited.Restart();
			// After the wait, frames keep running while any WWW request is in flight, for at most
			// 20 seconds; a Unity player has no such step.
			while (WWW.anyInFlight && !Paused && !Quit && waited.Elapsed.TotalSeconds < 20)
			{
				Frame();
				Thread.Sleep(10);
			}
		}

		void key(KeyCode code)
		{
			// A key is held down for exactly one frame and released on the next, unlike real
			// input, where the hold lasts as long as the key is down.
			Engine.pressedKeys.Add(code);
			Frame();
			Engine.pressedKeys.Remove(code);
			Frame();
		}

		static void click(string[] words)
		{
			int dot = words[0].LastIndexOf('.');
			string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
			int at = Array.FindIndex(words, w => w.StartsWith("@"));
			string[] args = (at < 0 ? words.Skip(1) : words.Skip(1).Take(at - 1).Concat(new[] { string.Join(" ", words.Skip(at)) })).ToArray();
			MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>()
				.Where(b => b.GetType().Name == typeName || b.GetType().FullName == typeName)
				.OrderBy(b => b.isActiveAndEnabled ? 0 : 1).FirstOrDefault();
			if (target == null)
			{
				Console.WriteLine("no active " + typeName);
				return;
			}
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Where(p => !p.IsOptional).Sum(p => width(p.ParameterType)) <= args.Length
					&& m.GetParameters().Sum(p => width(p.ParameterType)) >= args.Length);
			if (method == null)
			{
				Console.WriteLine(typeName + " has no public " + methodName + " taking " + args.Length + " argument(s)");
				return;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0, a = 0; i < parameters.Length; a += width(parameters[i].ParameterType), i++)
			{
				Type type = parameters[i].ParameterType;
				values[i] = a >= args.Length ? parameters[i].DefaultValue
					: args[a].StartsWith("@") ? Screens.Find(args[a].Substring(1)).GetComponent(type)
					: type == resourceType ? resourceOfKind.Invoke(null, new object[] { args[a], int.Parse(args[a + 1]) })
					: type.IsEnum ? Enum.Parse(type, args[a]) : Convert.ChangeType(args[a], type, System.Globalization.CultureInfo.InvariantCulture);
			}
			object result = method.Invoke(target, values);
			Console.WriteLine("clicked " + target.GetType().Name + "." + methodName + (method.ReturnType == typeof(void) ? "" : " -> " + result));
		}

		static readonly Type resourceType = SceneBuilder.FindType("Models.IResource");
		static readonly MethodInfo resourceOfKind = SceneBuilder.FindType("Models.ResourcesFactory").GetMethod("ResourceOfKind");

		/// <summary>The words an argument takes: a resource is its kind and amount, as the game's resource factory makes it.</summary>
		static int width(Type type)
		{
			return type == resourceType ? 2 : 1;
		}

		/// <summary>
		/// A gesture at an object: a UI element in a Button is clicked; otherwise its screen point (a UI element's
		/// position, a world object's through the main camera) is touched. "x,y" gives the screen point itself.
		/// </summary>
		static string gesture(string target, Type gestureType, string method)
		{
			string[] names = target.Split(new[] { " to " }, StringSplitOptions.None);
			GameObject go = null;
			Vector2 from = screenPoint(names[0], out go);
			Button button = go != null && go.transform is RectTransform ? go.GetComponentInParent<Button>() : null;
			if (method == "tap" && button != null)
			{
				if (!button.IsActive() || !button.IsInteractable())
					return button.name + " is not shown or not interactable";
				try
				{
					// A tap on a button calls onClick directly, without an event-system raycast,
					// so a control lying over the button does not catch the tap as it would in
					// Unity.
					button.onClick.Invoke();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				return "clicked " + button.name;
			}
			GameObject other;
			Vector2 to = names.Length > 1 ? screenPoint(names[1], out other) : from + new Vector2(200f, 0f);
			if (gestureType == null)
				return "no gesture type for " + method + " in the build";
			MethodInfo raise = gestureType.GetMethod(method, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			object[] args;
			if (method == "flick")
				args = new object[] { from, to, 0.1f };
			else if (method == "drag")
			{
				raise = raise.MakeGenericMethod(gestureType);
				args = new object[] { from, to, 10 };
			}
			else
				args = new object[] { from };
			object count = raise.Invoke(null, args);
			return method + " at " + from + ": " + count + " gesture(s)";
		}

		/// <summary>Two fingers around an object or "x,y" moved apart (scale above 1) or together.</summary>
		static string pinch(string target)
		{
			int space = target.LastIndexOf(' ');
			GameObject go;
			Vector2 centre = screenPoint(target.Substring(0, space), out go);
			float scale = float.Parse(target.Substring(space + 1), System.Globalization.CultureInfo.InvariantCulture);
			Type type = SceneBuilder.FindType("Controllers.ScaleGesture");
			MethodInfo raise = type.GetMethod("pinch", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).MakeGenericMethod(type);
			return "pinch at " + centre + ": " + raise.Invoke(null, new object[] { centre, 200f, scale }) + " gesture(s)";
		}

		static Vector2 screenPoint(string name, out GameObject go)
		{
			go = null;
			string[] xy = name.Split(',');
			float x, y;
			if (xy.Length == 2 && float.TryParse(xy[0], out x) && float.TryParse(xy[1], out y))
				return new Vector2(x, y);
			go = Screens.Find(name);
			if (go == null)
				throw new ArgumentException("no object " + name);
			if (go.transform is RectTransform)
				return go.transform.position;
			var collider = go.GetComponentInChildren<BoxCollider>();
			Vector3 world = collider != null ? collider.transform.TransformPoint(collider.center) : go.transform.position;
			return Camera.main.WorldToScreenPoint(world);
		}

		class Tee : TextWriter
		{
			readonly TextWriter a, b;

			public Tee(TextWriter a, TextWriter b)
			{
				this.a = a;
				this.b = b;
			}

			public override Encoding Encoding { get { return a.Encoding; } }
			public override void Write(char value) { a.Write(value); b.Write(value); }
			public override void Write(string value) { a.Write(value); b.Write(value); }
			public override void WriteLine(string value) { a.WriteLine(value); b.WriteLine(value); }
		}
	}
}
