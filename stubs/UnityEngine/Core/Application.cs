// Stand-in for UnityEngine.Application: platform facts (settable here), OpenURL and the log callback.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string version = "1.0";
		public static string bundleIdentifier = "com.game.client";
		public static bool isEditor;
		public static int targetFrameRate = -1;
		public static SystemLanguage systemLanguage = LanguageOf(CultureInfo.CurrentUICulture);
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GamePlayer");
		public static string openedURL { get; private set; }
		[ThreadStatic] static bool reporting;

		public static bool isPlaying
		{
			// This is always true here, while Unity gives false in the Editor outside Play mode.
			get { return true; }
		}

		public static bool isMobilePlatform
		{
			get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
		}

		public static void OpenURL(string url)
		{
			// Nothing is opened here and the URL is only stored and logged, while Unity opens it
			// in the browser or handler.
			openedURL = url;
			Debug.Log("OpenURL: " + url);
		}

		static SystemLanguage LanguageOf(CultureInfo culture)
		{
			SystemLanguage language;
			string name = culture.EnglishName.Split(' ')[0];
			return Enum.TryParse(name, out language) ? language : SystemLanguage.English;
		}

		internal static void Report(string condition, string stackTrace, LogType type)
		{
			if (reporting)
				return;
			reporting = true;
			try
			{
				if (logMessageReceivedThreaded != null)
					logMessageReceivedThreaded(condition, stackTrace, type);
				if (logMessageReceived != null)
					logMessageReceived(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("[Exception] " + e);
			}
			finally
			{
				reporting = false;
			}
		}

		internal static void Reset()
		{
			openedURL = null;
			logMessageReceived = null;
			logMessageReceivedThreaded = null;
		}
	}
}
