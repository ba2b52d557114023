// Stand-in for the editor's scene files: builds the scenes that scenes.txt describes when the engine loads them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GamePlayer
{
	/// <summary>
	/// scenes.txt, one line each:
	///   scene NAME                         the lines below build scene NAME
	///   prefab PREFIX                      the lines below build (paths under ".", the root) every prefab whose name has PREFIX
	///   under PATH                         lines without a path put their object at PATH/ShortTypeName
	///   [PATH :] Type Type ... | key=value | ...
	/// Types are full names, looked up in the game's assembly, then the engine's; a type not in the build is skipped.
	/// Keys: tag, layer, inactive, position, rotation (euler), animator (a state table of Animators.cs), skeleton (a
	/// SkeletonGraphic's skeleton data of Animators.cs), click (a
	/// Button on the object wired to that method of the line's first component); any other key is a field (a.b[0].c,
	/// [n] of an array or a list) of the line's first component that has it. Values: @PATH (an object of this or an earlier scene, or its component of
	/// the field's type; for a UnityEvent field @PATH.method [argument], the event wired to that method of the object's
	/// component that has it, with that static argument), $NAME (a value the Player gives), new:Type, prefab:Type Type... (a UI prefab holding those
	/// components, their fields filled as below), or text (comma-separated for arrays and vectors).
	/// Objects under a root named Canvas... get RectTransforms; the root spans the screen. Then every null serialized field of the described
	/// components is filled as the inspector would have it: a component of the scene when one has that type, else a
	/// blank child holding it (filled in turn, a few levels deep); strings, arrays, lists and serializable classes empty.
	/// </summary>
	public class SceneBuilder
	{
		const int fillDepth = 3;
		static readonly Assembly game = typeof(TouchScript.Gestures.TapGesture).Assembly;
		static readonly Assembly engine = typeof(GameObject).Assembly;

		readonly Dictionary<string, List<string>> scenes = new Dictionary<string, List<string>>();
		readonly List<KeyValuePair<string, List<string>>> prefabs = new List<KeyValuePair<string, List<string>>>();
		readonly Dictionary<string, Func<Type, object>> variables;
		readonly Dictionary<string, GameObject> earlier = new Dictionary<string, GameObject>();
		readonly List<Component> described = new List<Component>();
		List<Component> sceneComponents;
		Dictionary<string, GameObject> current;

		public SceneBuilder(string description, Dictionary<string, Func<Type, object>> variables)
		{
			this.variables = variables;
			List<string> lines = null;
			foreach (string raw in description.Split('\n'))
			{
				string line = raw.Trim();
				if (line.StartsWith("scene "))
					scenes[line.Substring(6).Trim()] = lines = new List<string>();
				else if (line == "prefab" || line.StartsWith("prefab "))
					prefabs.Add(new KeyValuePair<string, List<string>>(line.Substring(6).Trim(), lines = new List<string>()));
				else if (line.Length > 0 && !line.StartsWith("#"))
					lines.Add(line);
			}
		}

		public static Type FindType(string name)
		{
			return game.GetType(name) ?? engine.GetType(name);
		}

		public void Build(string sceneName, bool additive)
		{
			List<string> lines;
			if (!scenes.TryGetValue(sceneName, out lines))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			current = new Dictionary<string, GameObject>();
			build(sceneName, lines, true);
			foreach (var pair in current)
				earlier[pair.Key] = pair.Value;
		}

		/// <summary>The placeholder of a prefab: a blank object built from every prefab section whose prefix the name has.</summary>
		public void BuildPrefab(GameObject root)
		{
			current = new Dictionary<string, GameObject> { { ".", root } };
			foreach (var section in prefabs)
			{
				if (root.name.StartsWith(section.Key))
					build(root.name, section.Value.Select(line => line.StartsWith(". :") || line.StartsWith("|") ? line : "./" + line).ToList(), false);
			}
		}

		void build(string sceneName, List<string> lines, bool linking)
		{
			var settings = new List<KeyValuePair<List<Component>, string>>();
			var components = new List<Component>();
			string under = null;
			foreach (string line in lines)
			{
				if (line.StartsWith("under "))
				{
					under = line.Substring(6).Trim();
					continue;
				}
				string[] parts = line.Split('|');
				string head = parts[0];
				string path = null;
				int colon = head.IndexOf(':');
				if (colon >= 0)
				{
					path = head.Substring(0, colon).Trim();
					head = head.Substring(colon + 1);
				}
				var types = new List<Type>();
				foreach (string name in head.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Type type = FindType(name);
					if (type == null)
						Console.WriteLine("[player] " + sceneName + ": " + name + " is not in the build, skipped");
					else
						types.Add(type);
				}
				if (path == null)
				{
					if (types.Count == 0)
						continue;
					path = (under == null ? "" : under + "/") + types[0].Name;
				}
				GameObject go = objectAt(path);
				var added = new List<Component>();
				foreach (Type type in types)
				{
					Component component = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
					added.Add(component);
					if (!components.Contains(component))
						components.Add(component);
				}
				if (added.Count == 0)
					added.Add(go.transform);
				for (int i = 1; i < parts.Length; i++)
					settings.Add(new KeyValuePair<List<Component>, string>(added, parts[i].Trim()));
			}
			sceneComponents = linking ? components : new List<Component>();
			if (linking)
				described.AddRange(components);
			foreach (var setting in settings)
			{
				try
				{
					apply(setting.Key, setting.Value);
				}
				catch (Exception e)
				{
					Console.WriteLine("[player] " + sceneName + ": " + setting.Key[0].name + " | " + setting.Value + ": " + e.Message);
				}
			}
			foreach (Component component in components)
				fill(component, component.gameObject, 0, linking);
		}

		GameObject objectAt(string path)
		{
			GameObject go;
			if (current.TryGetValue(path, out go))
				return go;
			int slash = path.LastIndexOf('/');
			GameObject parent = slash < 0 ? null : objectAt(path.Substring(0, slash));
			go = parent == null ? new GameObject(path) : child(parent, path.Substring(slash + 1));
			if (parent == null && path.StartsWith("Canvas"))
			{
				var rect = go.AddComponent<RectTransform>();
				rect.pivot = Vector2.zero;
				rect.sizeDelta = new Vector2(Screen.width, Screen.height);
				go.AddComponent<Canvas>();
			}
			current[path] = go;
			return go;
		}

		static GameObject child(GameObject parent, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			if (parent.transform is RectTransform)
				go.AddComponent<RectTransform>();
			return go;
		}

		void apply(List<Component> components, string setting)
		{
			int eq = setting.IndexOf('=');
			string key = eq < 0 ? setting : setting.Substring(0, eq).Trim();
			string value = eq < 0 ? "" : setting.Substring(eq + 1).Trim();
			GameObject go = components[0].gameObject;
			switch (key)
			{
				case "tag": go.tag = value; return;
				case "layer": go.layer = int.Parse(value); return;
				case "inactive": go.SetActive(false); return;
				case "position": go.transform.localPosition = (Vector3)convert(value, typeof(Vector3)); return;
				case "rotation": go.transform.localRotation = Quaternion.Euler((Vector3)convert(value, typeof(Vector3))); return;
				case "animator":
					Animator animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
					animator.runtimeAnimatorController = Animators.Create(value);
					foreach (FieldInfo field in serializedFields(components[0].GetType()).Where(f => f.Name == "animator" && f.FieldType == typeof(Animator)))
						field.SetValue(components[0], animator);
					return;
				case "skeleton":
					var graphic = go.GetComponent<Spine.Unity.SkeletonGraphic>();
					graphic.skeletonData = Animators.Skeleton(value);
					graphic.startingAnimation = graphic.skeletonData.Animations.Count > 0 ? graphic.skeletonData.Animations.Items[0].Name : null;
					return;
				case "click":
					UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>() ?? go.AddComponent<UnityEngine.UI.Button>();
					button.onClick.AddPersistentListener(components[0], value);
					return;
			}
			string first = key.Split('.', '[')[0];
			foreach (Component component in components)
			{
				if (serializedField(component.GetType(), first) != null)
				{
					setPath(component, key, value);
					return;
				}
			}
			throw new ArgumentException("no component on the line has a field " + first);
		}

		void setPath(object target, string path, string value)
		{
			string[] segments = path.Split('.');
			for (int i = 0; i < segments.Length; i++)
			{
				string name = segments[i];
				int index = -1;
				int bracket = name.IndexOf('[');
				if (bracket >= 0)
				{
					index = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2));
					name = name.Substring(0, bracket);
				}
				FieldInfo field = serializedField(target.GetType(), name);
				bool last = i == segments.Length - 1;
				if (index < 0)
				{
					if (last)
					{
						field.SetValue(target, convert(value, field.FieldType));
						return;
					}
					object next = field.GetValue(target) ?? Activator.CreateInstance(field.FieldType);
					field.SetValue(target, next);
					target = next;
					continue;
				}
				if (!field.FieldType.IsArray)
				{
					var list = (IList)(field.GetValue(target) ?? Activator.CreateInstance(field.FieldType));
					field.SetValue(target, list);
					Type listElement = field.FieldType.GetGenericArguments()[0];
					while (list.Count <= index)
						list.Add(null);
					if (last)
					{
						list[index] = convert(value, listElement);
						return;
					}
					target = list[index] = list[index] ?? Activator.CreateInstance(listElement);
					continue;
				}
				Type element = field.FieldType.GetElementType();
				var array = (Array)field.GetValue(target);
				if (array == null || array.Length <= index)
				{
					Array grown = Array.CreateInstance(element, index + 1);
					if (array != null)
						Array.Copy(array, grown, array.Length);
					field.SetValue(target, array = grown);
				}
				if (last)
				{
					array.SetValue(convert(value, element), index);
					return;
				}
				object item = array.GetValue(index) ?? Activator.CreateInstance(element);
				array.SetValue(item, index);
				target = item;
			}
		}

		object convert(string value, Type type)
		{
			if (value.StartsWith("$"))
				return variables[value.Substring(1)](type);
			if (value.StartsWith("new:"))
			{
				Type made = FindType(value.Substring(4));
				return typeof(ScriptableObject).IsAssignableFrom(made) ? ScriptableObject.CreateInstance(made) : Activator.CreateInstance(made);
			}
			if (value.StartsWith("prefab:"))
			{
				Type[] made = value.Substring(7).Split(' ').Select(FindType).ToArray();
				GameObject prefab = Engine.CreatePrefab(made[0].Name, root => {
					root.AddComponent<RectTransform>();
					foreach (Type component in made)
						fill(root.AddComponent(component), root, 0, false);
				});
				return type == typeof(GameObject) ? (object)prefab : prefab.GetComponent(type);
			}
			if (value.StartsWith("@") && typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(type))
			{
				int dot = value.LastIndexOf('.');
				string[] call = value.Substring(dot + 1).Split(' ');
				var target = (GameObject)convert(value.Substring(0, dot), typeof(GameObject));
				var unityEvent = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(type);
				unityEvent.AddPersistentListener(target.GetComponents<MonoBehaviour>().First(c => c.GetType().GetMethod(call[0]) != null), call[0], call.Length > 1 ? call[1] : null);
				return unityEvent;
			}
			if (value.StartsWith("@"))
			{
				string path = value.Substring(1);
				GameObject go;
				if (!current.TryGetValue(path, out go) && !earlier.TryGetValue(path, out go))
					throw new ArgumentException("no object " + path);
				if (type == typeof(GameObject))
					return go;
				if (type == typeof(Transform))
					return go.transform;
				return go.GetComponent(type);
			}
			if (type == typeof(Vector3))
			{
				float[] v = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (type.IsArray)
			{
				string[] items = value.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++)
					array.SetValue(convert(items[i].Trim(), type.GetElementType()), i);
				return array;
			}
			if (type.IsEnum)
				return Enum.Parse(type, value);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static FieldInfo serializedField(Type type, string name)
		{
			foreach (FieldInfo field in serializedFields(type))
				if (field.Name == name)
					return field;
			return null;
		}

		static IEnumerable<FieldInfo> serializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.IsInitOnly || field.Name.Contains("<"))
						continue;
					if (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
						yield return field;
				}
			}
		}

		void fill(object target, GameObject owner, int depth, bool linking)
		{
			if (!(target is Component) || target.GetType().Assembly == game)
			{
				foreach (FieldInfo field in serializedFields(target.GetType()))
				{
					object value = field.GetValue(target);
					bool missing = value == null || (value is Object && (Object)value == null);
					if (missing)
					{
						value = blank(field.FieldType, owner, field.Name, target, depth, linking);
						if (value != null)
							field.SetValue(target, value);
					}
					else if (depth < fillDepth && isSerializableClass(field.FieldType) && !(value is IEnumerable))
						fill(value, owner, depth + 1, linking);
				}
			}
		}

		/// <summary>
		/// Like Unity's serializer, this gives empty strings, arrays, lists and serializable class
		/// instances. Unity leaves an unassigned object reference null, but here a GameObject or
		/// component field gets the scene's single matching component or a new blank child.
		/// </summary>
		object blank(Type type, GameObject owner, string name, object holder, int depth, bool linking)
		{
			if (type == typeof(GameObject))
				return child(owner, name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.GetInterface("IAbstractObjectController") != null)
					return null;
				if (linking && type.Assembly == game)
				{
					Component same = single(sceneComponents, type, holder) ?? single(described, type, holder);
					if (same != null)
						return same;
				}
				if (depth >= fillDepth)
					return null;
				Type concrete = type.IsAbstract ? concreteOf(type) : type;
				if (concrete == null || concrete.ContainsGenericParameters)
					return null;
				GameObject go = child(owner, name);
				if (concrete == typeof(RectTransform))
					return go.GetComponent<RectTransform>() ?? go.AddComponent<RectTransform>();
				if (typeof(Transform).IsAssignableFrom(concrete))
					return go.transform;
				Component component = go.GetComponent(concrete) ?? go.AddComponent(concrete);
				fill(component, go, depth + 1, linking);
				return component;
			}
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return type.IsAbstract || type.ContainsGenericParameters ? null : ScriptableObject.CreateInstance(type);
			if (typeof(Object).IsAssignableFrom(type))
				return type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(type);
			if (depth < fillDepth && isSerializableClass(type))
			{
				object made = Activator.CreateInstance(type, true);
				fill(made, owner, depth + 1, linking);
				return made;
			}
			return null;
		}

		static Component single(List<Component> components, Type type, object holder)
		{
			List<Component> found = components.FindAll(c => c != null && c != holder && type.IsInstanceOfType(c));
			return found.Count == 1 ? found[0] : null;
		}

		static bool isSerializableClass(Type type)
		{
			return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type)
				&& !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static Type concreteOf(Type type)
		{
			foreach (Assembly assembly in new[] { game, engine })
			{
				foreach (Type candidate in assembly.GetTypes().OrderBy(t => t.FullName, StringComparer.Ordinal))
				{
					if (!candidate.IsAbstract && !candidate.ContainsGenericParameters && type.IsAssignableFrom(candidate))
						return candidate;
				}
			}
			return null;
		}
	}
}
