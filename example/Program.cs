using System;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part for one label: a GameObject with a Text holding a key,
// a LocaleTextReplacer set up while the object is inactive, then woken.
// Usage: dotnet run --project example -- KEY [Normal|UpperCase|LowerCase|Capitalize|UpperCaseFirst] [truncate]

public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length < 1) {
			Console.Error.WriteLine ("usage: KEY [format] [truncate]");
			return 1;
		}

		GameObject label = new GameObject ("Label");
		// Kept inactive so the replacer is not woken inside AddComponent; format and truncate must
		// be set before activation wakes it.
		label.SetActive (false);

		Text text = label.AddComponent<Text> ();
		text.text = args [0];

		LocaleTextReplacer replacer = label.AddComponent<LocaleTextReplacer> ();
		if (args.Length > 1)
			replacer.format = Enum.Parse<LocaleTextReplacer.TextFormat> (args [1]);
		if (args.Length > 2)
			replacer.truncate = int.Parse (args [2]);

		label.SetActive (true);

		Console.WriteLine (text.text);
		return 0;
	}
}
