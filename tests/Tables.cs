using System;
using System.Globalization;
using System.IO;
using Xunit;

// LocaleManager keeps the loaded language in statics: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Tables
{
	static readonly string dir = AppContext.BaseDirectory;

	static Tables()
	{
		// The balance table is read once: the tests' own stands in the game's place from the first load on.
		Put("Game_balance.txt", "Game_balance.txt");
	}

	// Puts a locales table where Resources.Load finds it and loads the language as the game does at start:
	// the saved choice, or when none is saved, the system language of the given culture.
	public static void Load(string table, string saved, string culture = "")
	{
		Put(table, Path.Combine("locales", "locales.txt"));
		// The invariant culture keeps formatting from following the machine running the tests.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// An empty name gives the invariant culture, whose language is Unknown.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		PlayerPrefsCustom.SetString("LANGUAGE", saved);
		// Both flags are cleared so loadCurrentLocale reads the table again instead of keeping the
		// previous test's language.
		LocaleManager.localLanguageLoaded = false;
		LocaleManager.isInitialized = false;
		LocaleManager.loadCurrentLocale();
	}

	static void Put(string table, string resource)
	{
		string target = Path.Combine(dir, "Resources", resource);
		Directory.CreateDirectory(Path.GetDirectoryName(target));
		// Overwriting lets each test put its own table in the same place.
		File.Copy(Path.Combine(dir, "tables", table), target, true);
	}
}
