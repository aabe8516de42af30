// Stand-in for the Unity engine: the engine services the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Basque,
		Catalan,
		ChineseSimplified,
		ChineseTraditional,
		Czech,
		English,
		French,
		German,
		Italian,
		Japanese,
		Polish,
		Portuguese,
		Russian,
		Spanish,
		Turkish,
		Ukrainian,
		Vietnamese,
		Unknown,
	}

	public static class Application
	{
		// The language of the current UI culture (LANG), by its English name; Unknown when none matches.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				if (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture)
					culture = culture.Parent;
				string name = new string(culture.EnglishName.Where(char.IsLetter).ToArray());
				SystemLanguage language;
				return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Reads Resources/<path>.* beside the running program as a text asset, or null when there is none.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(file);
			if (!Directory.Exists(folder))
				return null;
			string found = Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault();
			if (found == null)
				return null;
			return new TextAsset { text = File.ReadAllText(found) };
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory in this stub and are lost when the process ends, unlike
		/// Unity, which saves PlayerPrefs to disk.
		/// </summary>
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		// max is left out, as in the engine.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}
}
