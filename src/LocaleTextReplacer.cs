/*
 * Unity component that on Awake translates its Text, using the current content as the table key
 * and key/value as one label pair, then adds prefix and suffix, applies the chosen case style and
 * can truncate with a trailing '.'. GetGameObjectPath builds a slash path from the hierarchy root.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class LocaleTextReplacer : MonoBehaviour
{
	private bool parsed = false;
	public string prefix = string.Empty;
	public string sufix = string.Empty;
	public string key = string.Empty;
	public string value = string.Empty;

	public enum TextFormat
	{
		Normal,
		UpperCase,
		LowerCase,
		Capitalize,
		UpperCaseFirst,
	}
	
	public TextFormat format;
	public int truncate = 0;
	
	void Awake ()
	{
		// Blocks a second pass, which would look up the already translated text as a key.
		if(parsed)
			return;

		parsed = true;

		ReplaceLiteral();
	}

	void ReplaceLiteral ()
	{
		Text text = gameObject.GetComponent<Text> ();
		
		if (text != null) {
			text.text = prefix + LocaleManager.getLiteral (text.text, key, value) + sufix;

			switch(format)
			{
				case TextFormat.UpperCase:
					text.text = text.text.ToUpperInvariant();
				break;

				case TextFormat.LowerCase:
					text.text = text.text.ToLowerInvariant();
				break;

				case TextFormat.Capitalize:
					text.text = text.text.ToLowerInvariant();
					// Lower-casing first matters because TextInfo.ToTitleCase leaves fully
					// upper-case words unchanged.
					text.text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.text);
				break;

				case TextFormat.UpperCaseFirst:
					if(text.text.Length > 0)
					{
						text.text = text.text.ToLowerInvariant();

						string firstLetter = text.text.Substring(0, 1).ToUpperInvariant();
						text.text = firstLetter + text.text.Substring(1);
					}
				break;

				default:

				break;
			}

			if(truncate >0)
			{
				text.text = LocaleManager.Truncate(text.text, truncate, ".");
			}
		}
	}

	public static string GetGameObjectPath(GameObject obj)
	{
		string path = "/" + obj.name;
		while (obj.transform.parent != null)
		{
			obj = obj.transform.parent.gameObject;
			path = "/" + obj.name + path;
		}
		return path;
	}
}
