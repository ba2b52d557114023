// Stand-in for Unity's small enums and constants: LogType, RuntimePlatform, SystemLanguage, KeyCode, CursorMode, SleepTimeout.
namespace UnityEngine
{
	public enum LogType
	{
		/// <summary>
		/// Unity's Assert = 1 is missing here.
		/// </summary>
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum KeyCode
	{
		/// <summary>
		/// Unity defines many more keys.
		/// </summary>
		Escape = 27,
		R = 114
	}

	public enum CursorMode
	{
		Auto = 0
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
