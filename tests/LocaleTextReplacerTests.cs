/*
 * Runs LocaleTextReplacer the way the engine does and returns what is left in the Text. The cases
 * fix the prefix and suffix, the case formats, truncation, keys with no row, and a path built from
 * transform parents.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Format = LocaleTextReplacer.TextFormat;

public class LocaleTextReplacerTests
{
	// The engine's part: the replacer is set up on an inactive object, then woken.
	static string Wake(string key, Format format, int truncate = 0, string prefix = "", string sufix = "")
	{
		GameObject label = new GameObject("Label");
		label.SetActive(false);
		Text text = label.AddComponent<Text>();
		text.text = key;
		LocaleTextReplacer replacer = label.AddComponent<LocaleTextReplacer>();
		replacer.key = "who";
		replacer.value = "dear WORLD";
		replacer.prefix = prefix;
		replacer.sufix = sufix;
		replacer.format = format;
		replacer.truncate = truncate;
		// Activating last matters: the stub wakes a script added to an active object at once, so
		// Awake would run before these fields were set.
		label.SetActive(true);
		return text.text;
	}

	[Fact]
	public void WakingLocalizesAndShapesTheText()
	{
		Tables.Load("locales.txt", "en");

		Assert.Equal("<Hello dear WORLD>", Wake("GREETING", Format.Normal, 0, "<", ">"));
		Assert.Equal("HELLO DEAR WORLD", Wake("GREETING", Format.UpperCase));
		Assert.Equal("hello dear world", Wake("GREETING", Format.LowerCase));
		Assert.Equal("Hello Dear World", Wake("GREETING", Format.Capitalize));
		Assert.Equal("Hello dear world", Wake("GREETING", Format.UpperCaseFirst));
		Assert.Equal("Hello d.", Wake("GREETING", Format.Normal, 8));
		// A key with no row is left as it was.
		Assert.Equal("NOT_A_KEY", Wake("NOT_A_KEY", Format.Normal));
	}

	[Fact]
	public void GetGameObjectPathNamesEveryParent()
	{
		GameObject canvas = new GameObject("Canvas");
		GameObject panel = new GameObject("Panel");
		GameObject label = new GameObject("Label");
		panel.transform.parent = canvas.transform;
		label.transform.parent = panel.transform;

		// The path runs from the root down, with a slash before each name.
		Assert.Equal("/Canvas/Panel/Label", LocaleTextReplacer.GetGameObjectPath(label));
	}
}
