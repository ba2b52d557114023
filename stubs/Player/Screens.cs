// Stand-in for looking at the phone's screen: what the loaded scenes show, in text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GamePlayer
{
	/// <summary>
	/// Walks every object of the loaded scenes, both to find one and to describe what is on screen.
	/// An object is found by name, by path, by a placed world-object label or by shown text, and an
	/// active match wins. The description lists scenes, open panels, shown texts and images, and
	/// world objects with their positions and icons. Model members are read by reflection, so a
	/// model without a readable position prints none.
	/// </summary>
	public static class Screens
	{
		public static IEnumerable<GameObject> All()
		{
			for (int i = 0; i < SceneManager.sceneCount; i++)
				foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
					foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
						yield return t.gameObject;
		}

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			return path;
		}

		/// <summary>An object by name or path, or a world object as "kind at x,y on location n", or a shown text.</summary>
		public static GameObject Find(string name)
		{
			return All().Where(go => go.name == name || PathOf(go).EndsWith("/" + name) || PathOf(go) == name || placed(go) == name)
				.OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault()
				?? All().FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<Text>() != null && go.GetComponent<Text>().text == name);
		}

		static string placed(GameObject go)
		{
			MonoBehaviour controller = go.GetComponents<MonoBehaviour>().FirstOrDefault(b => isA(b.GetType(), "IAbstractObjectController"));
			object model = controller == null ? null : controller.GetType().GetProperty("Model").GetValue(controller);
			if (model == null)
				return null;
			return model.GetType().GetProperty("Kind").GetValue(model) + " " + position(controller);
		}

		static bool isA(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
				if (t.Name == name)
					return true;
			return type.GetInterface(name) != null;
		}

		public static string Describe()
		{
			var text = new StringBuilder();
			var scenes = new List<string>();
			for (int i = 0; i < SceneManager.sceneCount; i++)
				scenes.Add(SceneManager.GetSceneAt(i).name);
			text.AppendLine("scenes: " + string.Join(", ", scenes));
			List<GameObject> active = All().Where(go => go.activeInHierarchy).ToList();
			var panels = active.Where(go => go.GetComponents<MonoBehaviour>().Any(b => isA(b.GetType(), "DialogUIControllerBase")
				|| isA(b.GetType(), "IEmbracingUIController") || isA(b.GetType(), "LoadingScreenUIController"))).Select(go => go.name);
			text.AppendLine("panels: " + string.Join(", ", panels));
			text.AppendLine("texts:");
			foreach (GameObject go in active)
			{
				Text label = go.GetComponent<Text>();
				if (label != null && label.enabled && label.text.Length > 0 && go.transform is RectTransform)
					text.AppendLine("  " + PathOf(go).Substring(PathOf(go).IndexOf('/') + 1) + ": " + label.text.Replace("\n", " "));
				Image image = go.GetComponent<Image>();
				if (image != null && image.enabled && image.overrideSprite != null && go.transform is RectTransform)
					text.AppendLine("  " + PathOf(go).Substring(PathOf(go).IndexOf('/') + 1) + ": [" + image.overrideSprite.name + "]");
			}
			var objects = active.SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(b => isA(b.GetType(), "IAbstractObjectController")).ToList();
			text.AppendLine("world objects: " + objects.Count);
			foreach (MonoBehaviour controller in objects)
				text.AppendLine("  " + controller.gameObject.name + " " + position(controller) + icons(controller));
			return text.ToString();
		}

		static string icons(MonoBehaviour controller)
		{
			var names = controller.GetComponentsInChildren<MonoBehaviour>().Where(b => isA(b.GetType(), "IIconUIController")).Select(b => b.gameObject.name.Replace("(Clone)", "")).ToList();
			return names.Count == 0 ? "" : " icon " + string.Join(", ", names);
		}

		static string position(object controller)
		{
			try
			{
				object model = controller.GetType().GetProperty("Model").GetValue(controller);
				object position = model.GetType().GetProperty("Position").GetValue(model);
				Type type = position.GetType();
				Func<string, object> member = name => (object)type.GetProperty(name) != null ? type.GetProperty(name).GetValue(position) : type.GetField(name).GetValue(position);
				return "at " + member("X") + "," + member("Y") + " on location " + member("Location");
			}
			catch (Exception)
			{
				return "";
			}
		}
	}
}
