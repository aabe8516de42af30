/*
 * Exercises LocaleManager and MathFuncs against tables that Tables.Load copies into Resources.
 * Each load resets the manager's loaded state and language. Every test loads its own table and
 * saved choice first, because the manager keeps them in statics and the tests run one at a time.
 * The assertions fix how the language is chosen, how literals take labels and variables, how
 * numbers, money and game time are formatted, and what the text helpers return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LocaleManagerTests
{
	const string Shipped = "shipped_locales.txt";

	[Fact]
	public void TheSystemLanguageIsChosenWithItsSeparatorsAndSaved()
	{
		// Nothing is saved, so the Spanish UI culture decides. The choice is expected to be
		// written back under LANGUAGE, with Spanish separators: dots between thousands and a comma
		// before the one short decimal, so 1500 gives 1,5K.
		Tables.Load(Shipped, "", "es-ES");

		Assert.Equal("es", LocaleManager.currentLanguage);
		Assert.Equal("es", PlayerPrefsCustom.GetString("LANGUAGE", string.Empty));
		Assert.Equal("Enero", LocaleManager.getLiteral("ENERO"));
		Assert.Equal("1.234.567", LocaleManager.formatNumber(1234567L));
		Assert.Equal("1,5K", LocaleManager.formatNumberShort(1500f, 1));
		Assert.False(LocaleManager.isSimbolic);
	}

	[Fact]
	public void ALanguageWithoutAColumnOrAnUnknownOneFallsBackToEnglish()
	{
		// German has no column in the shipped table. An empty culture name is the invariant
		// culture, which matches no SystemLanguage. Both cases end in English, with commas between
		// thousands.
		Tables.Load(Shipped, "", "de-DE");
		Assert.Equal("en", LocaleManager.currentLanguage);
		Assert.Equal("January", LocaleManager.getLiteral("ENERO"));
		Assert.Equal("1,234,567", LocaleManager.formatNumber(1234567L));

		Tables.Load(Shipped, "", "");
		Assert.Equal("en", LocaleManager.currentLanguage);
	}

	[Fact]
	public void TheSavedChoiceComesBeforeTheSystemLanguage()
	{
		// A saved es wins over an en-US culture.
		Tables.Load(Shipped, "es", "en-US");

		Assert.Equal("es", LocaleManager.currentLanguage);
		Assert.Equal("Diciembre", LocaleManager.getLiteral("DICIEMBRE"));
	}

	[Fact]
	public void TheLanguagesAndTheirCreditsComeFromTheTable()
	{
		// available_languages is read after LoadLocaleHeaders, keyed by code with each language's
		// own name. The credits come as one line per language, each ending in a newline.
		Tables.Load(Shipped, "en");

		LocaleManager.LoadLocaleHeaders();
		Assert.Equal(new Dictionary<string, string> { { "en", "English" }, { "es", "Español" } }, LocaleManager.available_languages);
		Assert.Equal("Game team (English)\nEquipo del juego (Español)\n", LocaleManager.GetLocalesCredits());
	}

	[Fact]
	public void LiteralsTakeTheirLabels()
	{
		Tables.Load("locales.txt", "en");

		Assert.Equal("Hello [who]", LocaleManager.getLiteral("GREETING"));
		Assert.Equal("Hello you", LocaleManager.getLiteral("GREETING", "who", "you"));
		Assert.Equal("x and y", LocaleManager.getLiteral("PAIR", "a", "x", "b", "y"));
		Assert.Equal("1 and 2", LocaleManager.getLiteral("PAIR", new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }));
		// The value given after key: is expected to expand to that literal, here GREETING with its
		// [who] label left unfilled. The bare value for ref:2 gives the Unknown format marker
		// instead.
		Assert.Equal("Hello [who], //Unknown format = ref:2//", LocaleManager.getLiteral("CODED", "ref:1", "key:GREETING", "ref:2", "plain"));
		// A key with no row comes back as itself.
		Assert.Equal("MISSING", LocaleManager.getLiteral("MISSING"));
		Assert.True(LocaleManager.existsLiteral("PAIR"));
		Assert.False(LocaleManager.existsLiteral("MISSING"));
	}

	[Fact]
	public void VariablesInTextsAreResolved()
	{
		Tables.Load("locales.txt", "en");

		// The expected texts fix how a literal's variables resolve: one literal can pull in
		// another, name: is reported as not implemented, and money and plain variables give
		// $25,000 and 25000.
		Assert.Equal("Say Hello all", LocaleManager.getLiteral("REF", "who", "all"));
		Assert.Equal("Costs $1,234, 1,234,567 or 1,234.00", LocaleManager.getLiteral("PRICE"));
		Assert.Equal("I am //Not implemented: name:player//", LocaleManager.getLiteral("WHO"));
		Assert.Equal("You have $25,000", LocaleManager.getLiteral("MONEY"));
		Assert.Equal("25000", LocaleManager.getLiteral("PLAIN_VAR"));
		Assert.Equal("You have $0", LocaleManager.getLiteral("NO_VAR"));
	}

	[Fact]
	public void NumbersAndMoneyAreFormatted()
	{
		Tables.Load(Shipped, "en");

		Assert.Equal("-1,234", LocaleManager.formatNumber(-1234L));
		Assert.Equal("1,234,567", LocaleManager.formatNumber("1234567"));
		Assert.Equal("1,234.40", LocaleManager.formatNumber(1234.4f, 2));
		// The short forms round: 1999 gives 2K, while the _Floor form gives 1K.
		Assert.Equal("999", LocaleManager.formatNumberShort(999f));
		Assert.Equal("2K", LocaleManager.formatNumberShort(1999f));
		Assert.Equal("1K", LocaleManager.formatNumberShort_Floor(1999f));
		Assert.Equal("2M", LocaleManager.formatNumberShort(2345678f));
		Assert.Equal("3B", LocaleManager.formatNumberShort(3456789012f));
		Assert.Equal("-1.80K", LocaleManager.formatNumberShortDigits(-1800f, 0, 6));
		// formatNumberShortDecimals returns only the fraction of the shortened value: 2500000
		// becomes 2.5M, giving 0.5, and 12.25 gives 0.25.
		Assert.Equal(0.5f, LocaleManager.formatNumberShortDecimals(2500000f));
		Assert.Equal(0.25f, LocaleManager.formatNumberShortDecimals(12.25f));
		// 2400 MHz is shown as 2 GHz, while 800 stays in MHz.
		Assert.Equal("2 GHz", LocaleManager.formatNumberShortMHz(2400f));
		Assert.Equal("800 MHz", LocaleManager.formatNumberShortMHz(800f));
		Assert.Equal("$1,234", LocaleManager.formatMoney(1234f));
		Assert.Equal("$2M", LocaleManager.formatMoneyShort(2345678f));
		Assert.Equal("$1.2K", LocaleManager.formatMoneyShortDecimals(1234f, 1));
		Assert.Equal("$-1.80K", LocaleManager.formatMoneyShortDigits(-1800f, 0, 6));
	}

	[Fact]
	public void GameTimeInDaysGivesTimesAndDates()
	{
		Tables.Load(Shipped, "en");

		// Time is counted in game days: 0.5 day is 12 h and 0.1 day is 2.4 h.
		Assert.Equal("12 h", LocaleManager.formatTime(0.5f));
		Assert.Equal("2.4 h", LocaleManager.formatTime(0.1f));
		Assert.Equal("2 h", LocaleManager.formatTimeNoDecimal(0.1f));
		Assert.Equal("1 day 6h", LocaleManager.formatTimeLeft(1.25f));
		Assert.Equal("7 days", LocaleManager.formatTimeLeft(7.5f));
		// 125 seconds is shown as minutes and seconds, 02:05.
		Assert.Equal("02:05", LocaleManager.formatTimeLeftSecs(125f));
		// Day zero is 2005-01-01, so 31.5 days is February 1 at noon, and DeFormatDate maps that
		// date back to 31.5. The two-int form of formatDate expects 2006-03-01 for (3, 1).
		Assert.Equal(new DateTime(2005, 1, 1, 6, 0, 0), LocaleManager.getDateTime(0.25f));
		Assert.Equal("February 01", LocaleManager.formatDate(31.5f));
		Assert.Equal("Feb 01", LocaleManager.formatDate(31.5f, "default", true));
		Assert.Equal("2005-02-01 12:00", LocaleManager.formatDate(31.5f, "yyyy-MM-dd HH:mm"));
		Assert.Equal(new DateTime(2006, 3, 1), LocaleManager.formatDate(3, 1));
		Assert.Equal(31.5f, LocaleManager.DeFormatDate(new DateTime(2005, 2, 1, 12, 0, 0)));
	}

	[Fact]
	public void TextHelpersCutAndClean()
	{
		// The result stays within the length, ending included: a length of 8 keeps 7 characters of
		// text plus the dot. A null ending, a zero length, or an ending as long as the length all
		// throw.
		Assert.Equal("Hello w.", LocaleManager.Truncate("Hello world", 8, "."));
		Assert.Equal("Hello", LocaleManager.Truncate("Hello", 8, "."));
		Assert.Throws<ArgumentNullException>(() => LocaleManager.Truncate("Hello", 8, null));
		Assert.Throws<ArgumentException>(() => LocaleManager.Truncate("Hello", 0, "."));
		Assert.Throws<ArgumentException>(() => LocaleManager.Truncate("Hello", 3, "..."));
		// The slash is dropped. The secure form also lowercases and drops the - and ! here.
		Assert.Equal("savesgame1", LocaleManager.getValidFilename("saves/game1"));
		Assert.Equal("my_save1", LocaleManager.getValidFilenameSecure("My_Save-1!"));
		Assert.Equal("Hello Big World", MathFuncs.toTitleCase("hELLO bIG wORLD"));
	}
}
