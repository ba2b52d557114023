using System;
using System.Collections.Generic;
using UnityEngine;
using ExternalUtils.JSON;

namespace Controllers
{
	[Serializable]
	public class Localization
	{
		/// <summary>
		/// Localization for language name (displayed in UnityEditor). E.g. Russian
		/// </summary>
		public string Language;

		/// <summary>
		/// Language short name for code. E.g. ru
		/// </summary>
		public string ShortName;
		public TextAsset Json;
	}

	/// <summary>
	/// Loads one language's JSON string table in Awake and serves lookups through the indexer.
	/// </summary>
	public class LocalizationController : DependentBehaviour
	{
		public const string DescriptionPostfix = "_desc";

		Dictionary<string, string> dictionary;

		/// <summary>
		/// Available localizations. Default is from this.DefaultLanguage on Awake() 
		/// </summary>
		public Localization[] Localizations;
		public bool OverridePlatformLanguage = false;
		public string OverriddenLanguage;
		public string DefaultLanguage;
		Localization localization;
	
		protected override void Awake()
		{
			base.Awake();

			IoC.IoCContainer.RegisterInstance(this);

			string appLanguage = Language.ToString();
			localization = Array.Find(Localizations, (Localization testedLocalization) => testedLocalization.Language == appLanguage);
			// if not found by application language, make default
			if (localization == null) {
				// If the default language is also missing, localization stays null and the next
				// line throws.
				localization = Array.Find(Localizations, (Localization testedLocalization) => testedLocalization.Language == DefaultLanguage);
			}

			dictionary = JSONObject.Create(localization.Json.text).ToDictionary();
		}

		private void showDebugInfo()
		{
			Debug.Log(String.Format("Language: '{0}'", Language));
			foreach (Localization l in Localizations) {
				Debug.Log(String.Format("Localization: language = '{0}'; short name = '{1}'", l.Language, l.ShortName));
			}
		}

		public string this[string key] { 
			get {
				if (String.IsNullOrEmpty(key)) {
					return "Warning! Empty key!";
				}

				try {
					// Stored escape sequences for newline, double quote and single quote are
					// turned into the real characters.
					return dictionary[key].Replace("\\n", ("\n")).Replace("\\\"", "\"").Replace("\\\'", "'");
				} catch (KeyNotFoundException e) {
					LogException(e);
					// A missing key yields a visible marker such as "#needed_title" instead of
					// throwing, so gaps show up in the UI.
					return string.Format("#needed_{0}", key);
				}
			}
		}

		/// <summary>
		/// Gets the language of the application
		/// </summary>
		/// <value>SystemLanguage.</value>
		public SystemLanguage Language {
			get { return OverridePlatformLanguage ?  systemLanguageFromString(OverriddenLanguage) : Application.systemLanguage; }
		}

		public string LanguageShortName {
			get {
				return localization.ShortName;
			}
		}

		/// <summary>
		/// Converts system language from the enum string in EnumValue
		/// </summary>
		/// <returns>The language from string.</returns>
		/// <param name="lang">Language.</param>
		public static SystemLanguage systemLanguageFromString(string lang) {
			if (String.IsNullOrEmpty(lang)) {
				return SystemLanguage.Unknown;
			}
			// Enum.Parse throws when the name is not a SystemLanguage member and is
			// case-sensitive.
			var en = Enum.Parse(typeof(SystemLanguage), lang);
			return (SystemLanguage)en;
		}
	}
}
