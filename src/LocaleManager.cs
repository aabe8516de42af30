/*
 * Static localisation store that loads one tab-separated table from the Resources asset
 * locales/locales into a shared key-to-text dictionary and formats numbers, money, times and dates
 * with the loaded separators. loadCurrentLocale picks a column from the saved LANGUAGE preference
 * or the device language. loadLocale fills the dictionary from the default column and then
 * overlays the chosen one, so untranslated entries keep the default text. After loading,
 * resolveCustomVars expands [key:], [var:] and [number:] tags once; getLiteral substitutes caller
 * labels and [name:] tags at every lookup. getLiteral and existsLiteral start loading lazily.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;


// Mini module para la gestion de textos en mas de un idioma




    public class LocaleManager
    {
	
		/// <summary>
		/// Column name of the base table that every other language is overlaid on, and the fallback
		/// when a column is missing.
		/// </summary>
		private const string default_locale = "en";
		/// <summary>
		/// Null until the first successful load; replaced by a fresh dictionary on each base load
		/// and patched in place by overlays.
		/// </summary>
		private static Dictionary<string, string> locale = null;		// Diccionario de terminos
		private static string mile_separator = ",";					
		private static string decimal_separator = ".";
		public static bool isSimbolic = false;
		public static string currentLanguage = string.Empty;
		/// <summary>
		/// Set before any loading work, so loadCurrentLocale runs its body only once per session
		/// even if that load fails.
		/// </summary>
		public static bool localLanguageLoaded = false;
		public static bool isTestMode = false;
		/// <summary>
		/// Becomes true only when loadTSVLocale succeeds; while false, getLiteral and existsLiteral
		/// keep calling loadCurrentLocale.
		/// </summary>
		public static bool isInitialized = false;
		/// <summary>
		/// Lower-cased column header mapped to the cell below it on the table's second line.
		/// </summary>
		public static  Dictionary<string, string> available_languages = new Dictionary<string, string>();
		
		public static Dictionary<string, string> temp_languages;
		
		/// <summary>
		/// Day zero for the float dates below: the whole part counts days after it and the fraction
		/// is the time of day.
		/// </summary>
		private static DateTime default_starting_date = DateTime.Parse("1/1/2005");
		public static string[] months = new string[] { "ENERO", "FEBRERO", "MARZO", "ABRIL", "MAYO", "JUNIO", "JULIO", "AGOSTO", "SEPTIEMBRE", "OCTUBRE", "NOVIEMBRE", "DICIEMBRE" };
		
		//! Idioma con el que se carga por defecto. Si se encuentra un TSV del lenguaje propio del sistema se utiliza ese.
		//! -- En ese caso, si no se encuentra una clave en el diccionario del idioma propio se utiliza el default considerando que no esta completado el idioma.
		public static void loadCurrentLocale ()
		{
			if (localLanguageLoaded)
				return;
			localLanguageLoaded = true;
			
			LocaleManager.LoadLocaleHeaders();
			temp_languages = new Dictionary<string, string>();
			
			// A saved choice takes priority over the device language; the empty default marks a
			// first run.
			string lang = PlayerPrefsCustom.GetString ("LANGUAGE", string.Empty);
			if (lang == string.Empty) {
				mile_separator = " ";
				decimal_separator = ".";
				isSimbolic = false;
				
				// Maps the device language to a table column name; any language not listed gets
				// the default column.
				if (Application.systemLanguage == SystemLanguage.English) {
					loadLocale (default_locale);
				} else if (Application.systemLanguage == SystemLanguage.Spanish || Application.systemLanguage == SystemLanguage.Basque) {
					loadLocale ("es");
				} else if (Application.systemLanguage == SystemLanguage.German) {
					loadLocale ("de");
				} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
					loadLocale ("pt-br");
				} else if (Application.systemLanguage == SystemLanguage.French) {
					loadLocale ("fr");
				} else if (Application.systemLanguage == SystemLanguage.Italian) {
					loadLocale ("it");
				} else if (Application.systemLanguage == SystemLanguage.Polish) {
					loadLocale ("pl");
				} else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
					loadLocale ("tw");
				} else if (Application.systemLanguage == SystemLanguage.Russian) {
					loadLocale ("ru");
				} else if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
					loadLocale ("zh");
				} else if (Application.systemLanguage == SystemLanguage.Japanese) {
					loadLocale ("ja");
				} else if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					loadLocale ("vi");
				} else if (Application.systemLanguage == SystemLanguage.Czech) {
					loadLocale ("cs");
				} else if (Application.systemLanguage == SystemLanguage.Turkish) {
					loadLocale ("tr");
				} else if (Application.systemLanguage == SystemLanguage.Ukrainian) {
					loadLocale ("uk");
				} else if (Application.systemLanguage == SystemLanguage.Catalan) {
					loadLocale ("ca");
				} else {
					loadLocale (default_locale);	
				}
		
				// Only a non-empty dictionary updates the separators and stores the choice, so the
				// next start takes the saved-language branch.
				if (locale != null && locale.Count > 0) {
					mile_separator = getLiteral ("Thousands_separator");
					decimal_separator = getLiteral ("Decimal_separator");
					isSimbolic = (getLiteral ("Symbolic_language") == "Y");
					PlayerPrefsCustom.SetString ("LANGUAGE", currentLanguage);
				}
			} else {
				mile_separator = " ";
				decimal_separator = ".";
				isSimbolic = false;
			
				// The result is not checked; an unknown saved name leaves the default column in
				// place through loadCustomLocale.
				loadLocale (lang);
				mile_separator = getLiteral ("Thousands_separator");
				decimal_separator = getLiteral ("Decimal_separator");
				isSimbolic = (getLiteral ("Symbolic_language") == "Y");
			}
			
			// Control de la division de miles. Si es 1, no se lleva ninguna separacion. Corregirlo recuperando por defecto
			
			if(mile_separator.Length > 1)
			{
				// A missing separator entry makes getLiteral return the key itself,
				// "Thousands_separator", which is longer than one character, so all three settings
				// fall back here as well.
				mile_separator = " ";
				decimal_separator = ".";
				isSimbolic = false;
			}
		
			// Runs after the whole table is built, so [key:] tags can point at any entry
			// regardless of row order.
			resolveCustomVars();
		}

		/// <summary>
		/// Expands [key:], then [var:], then [number:] tags in every entry. New values are gathered
		/// and written after the loop because assigning into a Dictionary while enumerating it
		/// throws; so each [key:] tag copies its target's unexpanded text, whose tags are then
		/// expanded as part of the current entry.
		/// </summary>
		public static void resolveCustomVars()
		{
			
			Dictionary<string, string> replacements = new Dictionary<string, string>();
			
			foreach(KeyValuePair<string, string> pair in locale)
			{
				string newtext = resolveCustomVarsKey(pair.Value);
				newtext = resolveCustomVarsBalanceNumber(newtext);
				newtext = resolveCustomVarsValueNumber(newtext);
	
				if (newtext != pair.Value)
				{
					replacements.Add(pair.Key, newtext);				
				}
			}
			
			foreach(KeyValuePair<string, string> pair in replacements)
			{
				locale[pair.Key] = pair.Value;
			}
			
		}
		
		/// <summary>
		/// Splits the tag body on ':' and dispatches on the first part: "var:gold:i" formats
		/// balance row gold with style i, and "number:1500:m" gives "$1,500" with a comma
		/// separator. Unknown prefixes, wrong part counts and missing keys give an empty string.
		/// </summary>
		public static string resolveCustomVar(string var)
		{
			string[] split = var.Split(":".ToCharArray());
			
			string destination = string.Empty;

			if (split[0] == "key")
			{
				if (split.Length > 1)
				{
					if (locale.ContainsKey(split[1]))
						destination = locale[split[1]];
				}
			}
			else if (split[0] == "var")
			{
				// Without a format part the raw value is printed with no separators;
				// getBalanceValue gives 0 for an unknown id.
				if (split.Length == 2)
				{
					destination = getBalanceValue(split[1]).ToString();
				}
				else if (split.Length > 2)
				{
					long value = getBalanceValue(split[1]);
					destination = formatCustomVarNumber(value, split[2]);				
				}
			}
			else if (split[0] == "number")
			{
				if (split.Length == 3)
				{
					long value = 0;
					if (long.TryParse(split[1], out value))
					{
						destination = formatCustomVarNumber(value, split[2]);
					}
				}
			}
			else if (split[0] == "name")
			{
				if (split.Length > 1)
				{
					if(split[1] == "player")
					{
						destination = "//Not implemented: " + var + "//";
					}
					else if(split[1] == "pro_team")
					{
						destination = "//Not implemented: " + var + "//";
					}
					else
					{
						destination = "//Unknown: " + var + "//";
					}
				}
			}
			
			
			return destination;
		}

		
		/// <summary>
		/// Only the part before the first '/' selects the style: i prints no decimals, f two, m
		/// money with no decimals; letters other than d give an empty string.
		/// </summary>
		private static string formatCustomVarNumber(long value, string formatstring)
		{
			string[] splitformat = formatstring.Split("/".ToCharArray());
			
			string result = string.Empty;
			if (splitformat[0] == "i")
			{
				result = LocaleManager.formatNumber (value, 0);
			}
			else if (splitformat[0] == "f")
			{
				result = LocaleManager.formatNumber (value, 2);
			}
			else if (splitformat[0] == "m")
			{						
				result = LocaleManager.formatMoney (value, 0);					
			}
			else if (splitformat[0] == "d")
			{						
				result = "**decide how to format dates**";					
			}
			
			return result;
		}

		/// <summary>
		/// Repeats until no "[key:" with a later ']' remains; each pass replaces every copy of the
		/// first tag found, and inserted text is scanned again.
		/// </summary>
		public static string resolveCustomVarsKey(string newtext)
		{
			string varvalue = null;
			do {
				
				varvalue = findLabelInText(newtext, "[key:");
				if (varvalue != null)
				{
					string replacing = resolveCustomVar("key:" + varvalue);
					newtext = newtext.Replace("[key:" + varvalue + "]", replacing);
				}
			} while (varvalue != null);

			return newtext;
		}
		
		public static long getBalanceValue(string name)
		{
			DAO.Game_balance curr = DAO.DAOExcel.Game_balance.getByid(name);
							
			if (curr != null)
			{
				return curr.Value;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Called from getLiteral on each lookup, so [name:] tags stay in the stored text and are
		/// resolved only when read.
		/// </summary>
		public static string resolveCustomVarsName(string newtext)
		{
			string varvalue = null;
			do {
				
				varvalue = findLabelInText(newtext, "[name:");
				if (varvalue != null)
				{
					string replacing = resolveCustomVar("name:" + varvalue);
					newtext = newtext.Replace("[name:" + varvalue + "]", replacing);
				}
			} while (varvalue != null);

			return newtext;
		}
		
		public static string resolveCustomVarsBalanceNumber(string newtext)
		{
			string varvalue = null;

			do
			{
				varvalue = findLabelInText(newtext, "[var:");
				if (varvalue != null)
				{
					string replacing = resolveCustomVar("var:" + varvalue);
					newtext = newtext.Replace("[var:" + varvalue + "]", replacing);
				}
			} while(varvalue != null);
			
			return newtext;    
		}
		
		public static string resolveCustomVarsValueNumber(string newtext)
		{
			string varvalue = null;

			do
			{
				varvalue = findLabelInText(newtext, "[number:");
				if (varvalue != null)
				{
					string replacing = resolveCustomVar("number:" + varvalue);
					newtext = newtext.Replace("[number:" + varvalue + "]", replacing);
				}
			} while(varvalue != null);
			
			return newtext;    
		}
		
		/// <summary>
		/// Returns the text between the first label and the next ']' after it, e.g. "Cost
		/// [var:gold:i]!" with "[var:" gives "gold:i"; null when either is missing.
		/// </summary>
		public static string findLabelInText(string text, string label)
		{
			int pos = text.IndexOf(label);
			
			if (pos == -1)
				return null;
			
			int pos2 = text.IndexOf("]", pos);
			
			if (pos2 == -1)
				return null;
			
			string result = text.Substring(pos + label.Length, pos2 - pos - label.Length);
			
			return result;
		}
		
		
		/// <summary>
		/// time is in days; hours keep one decimal, e.g. 0.1 gives 0.1*24*10 = 24, divided by 10 =
		/// 2.4 plus the short hour literal.
		/// </summary>
		public static string formatTime (float time)
		{
			return Mathf.Round (time * 24 * 10) / 10 + " " + getLiteral ("_hora_short");
		}

		public static string formatTimeNoDecimal (float time)
		{
			return Mathf.Round (time * 24) + " " + getLiteral ("_hora_short").ToLower ();
		}
		
		/// <summary>
		/// Splits a day count into whole days and leftover hours, e.g. 2.25 gives 2 days and 54 %
		/// 24 = 6 hours. Negative parts clamp to 0, hours show only while 5 days or fewer remain,
		/// and with zero days the text starts with a space.
		/// </summary>
		public static string formatTimeLeft (float time)
		{
			float days = Mathf.FloorToInt (time);
			float hours = Mathf.FloorToInt (time * 24) % 24;
			
			if (days < 0)
				days = 0;
			
			if (hours < 0)
				hours = 0;
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			
			if (days == 1) {
				sb.Append (days).Append (" ").Append (getLiteral ("_dia_short").ToLower ());
			} else if (days > 1) {
				sb.Append (days).Append (" ").Append (getLiteral ("_dias_short").ToLower ());
			}
			
			if (days <= 5 && hours != 0) {
				sb.Append (" ").Append (hours).Append (getLiteral ("_hora_short").ToLower ());
			}
			
			
			return sb.ToString ();
		}
		
		/// <summary>
		/// Seconds become zero-padded mm:ss, e.g. 125 gives "02:05"; minutes above 99 print all
		/// their digits.
		/// </summary>
		public static string formatTimeLeftSecs (float time)
		{
			float mins = Mathf.FloorToInt (time / 60);
			float secs = Mathf.FloorToInt (time - Mathf.FloorToInt (time / 60) * 60);
			
			if (mins < 0)
				mins = 0;
			
			if (secs < 0)
				secs = 0;
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			
			
			if (mins <= 9)
				sb.Append ("0");
			
			sb.Append (mins).Append (":");
			
			if (secs <= 9)
				sb.Append ("0");
			
			sb.Append (secs);

			
			return sb.ToString ();
		}
		
		/// <summary>
		/// Peels days, hours, minutes and seconds off the fraction by multiply-and-truncate, e.g.
		/// 1.75 gives 1 day 18 hours; anything under a second is dropped.
		/// </summary>
		public static DateTime getDateTime (float current_date)
		{
			int days = (int)current_date;
			current_date -= days;
			current_date *= 24;
		
			int hours = (int)current_date; 
			current_date -= hours;
			current_date *= 60;
			
			int minutes = (int)current_date;
			current_date -= minutes;
			current_date *= 60;
			
			int seconds = (int)current_date;
			
			DateTime result = default_starting_date.Add (new TimeSpan (days, hours, minutes, seconds));

			return result;						
		}
		
		/// <summary>
		/// The default format gives the translated month name and a two-digit day, with the month
		/// cut to three letters when shortformat is set; other format strings go to
		/// DateTime.ToString.
		/// </summary>
		public static string formatDate (float current_date, string format = "default" , bool shortformat = false)
		{
			int days = (int)current_date;
			current_date -= days;
			current_date *= 24;
		
			int hours = (int)current_date; 
			current_date -= hours;
			current_date *= 60;
			
			int minutes = (int)current_date;
			current_date -= minutes;
			current_date *= 60;
			
			int seconds = (int)current_date;
			
			DateTime result = default_starting_date.Add (new TimeSpan (days, hours, minutes, seconds));
			
			if (format == "default") 
			{
				if(shortformat)
				{
					string month = getLiteral(months[result.Month - 1]);

					if(month.Length > 3)
						month = month.Substring(0, 3);
					
					return month + " " + result.ToString("dd");
				}
				
				return getLiteral (months[result.Month - 1]) + " " + result.ToString ("dd");
			} 
			else 
			{
				return result.ToString (format);
			}
		}


		/// <summary>
		/// Both arguments are offsets from the starting date: month 3 and year 2 give two years and
		/// two months after it.
		/// </summary>
		public static DateTime formatDate (int month, int year)
		{
			DateTime result = default_starting_date.AddMonths(month - 1).AddYears(year);

			return result;						
		}

		public static float DeFormatDate(DateTime current_date)
		{
			return (float)current_date.Subtract(default_starting_date).TotalDays;
		}

		public static string formatMoney (float number, int decimals = 0)
		{
			return "$" + formatNumber (number, decimals);
		}
		
		public static string formatMoneyShort (float number, int decimals = 0)
		{
			return "$" + formatNumberShort (number, decimals);
		}
		
		public static string formatMoneyShortDecimals (float number, int decimals)
		{
			return "$" + formatNumberShort (number, decimals);
		}
		
		public static string formatMoneyShortDigits (float number, int decimals, int digits)
		{
			return "$" + formatNumberShortDigits (number, decimals, digits);
		}
		
		
		
		/// <summary>
		/// Builds right to left, putting the separator before every third digit from the right but
		/// never right after a leading minus: -123456 becomes "-123,456" with a comma separator.
		/// </summary>
		public static string formatNumber (long number)
		{
			string numberast = number.ToString ();
			string result = string.Empty;
			
			for (int i = (numberast.Length  - 1); i >= 0; i--) {
				if (((numberast.Length - i - 1) % 3) == 0 && ((numberast.Length - i - 1) > 0) && numberast [i] != '-') {
					result = mile_separator + result;
				}
				
				result = numberast [i] + result;
			}
			
			return result;
		}
		
		/// <summary>
		/// Same grouping on an arbitrary string; every character, a decimal point included, counts
		/// as a digit.
		/// </summary>
		public static string formatNumber (string num)
		{
			string result = string.Empty;
			
			for (int i = (num.Length  - 1); i >= 0; i--) {
				if (((num.Length - i - 1) % 3) == 0 && ((num.Length - i - 1) > 0) && num [i] != '-') {
					result = mile_separator + result;
				}
				
				result = num [i] + result;
			}
			
			return result;
		}
		
		/// <summary>
		/// Uses the "N" format with the loaded separators and rounds to the requested decimals;
		/// Convert.ToDecimal throws for NaN or infinite input.
		/// </summary>
		public static string formatNumber (float number, int decimals = 0)
		{
			NumberFormatInfo format = new NumberFormatInfo { NumberGroupSeparator = mile_separator, NumberDecimalSeparator = decimal_separator };
			return Convert.ToDecimal(number).ToString("N" + decimals, format);
		}
		
		/// <summary>
		/// Scales to B, M or K and drops decimals once the scaled value reaches 100: 2,500,000 with
		/// 1 decimal gives "2.5M", 150,000 gives "150K". Exactly 1000 and any negative value stay
		/// unscaled.
		/// </summary>
		public static string formatNumberShort (float num, int decimals = 0)
		{
			if (num >= 1000000000) {
				return formatNumber (num / 1000000000, (num / 1000000000) >= 100 ? 0 : decimals) + "B";
			} else if (num >= 1000000) {
				return formatNumber (num / 1000000, (num / 1000000) >= 100 ? 0 : decimals) + "M";
			} else if (num > 1000) {
				return formatNumber (num / 1000, (num / 1000) >= 100 ? 0 : decimals) + "K";
			} else {
				return formatNumber (num, num >= 100 ? 0 : decimals);
			}
		}
		
		/// <summary>
		/// Floors the scaled value first, so 2,999,999 with 0 decimals gives "2M" where
		/// formatNumberShort rounds to "3M".
		/// </summary>
		public static string formatNumberShort_Floor (float num, int decimals = 0)
		{
			if (num >= 1000000000) {
				return formatNumber (Mathf.Floor (num / 1000000000), (num / 1000000000) >= 100 ? 0 : decimals) + "B";
			} else if (num >= 1000000) {
				return formatNumber (Mathf.Floor (num / 1000000), (num / 1000000) >= 100 ? 0 : decimals) + "M";
			} else if (num > 1000) {
				return formatNumber (Mathf.Floor (num / 1000), (num / 1000) >= 100 ? 0 : decimals) + "K";
			} else {
				return formatNumber (Mathf.Floor (num), num >= 100 ? 0 : decimals);
			}
		}
		
		/// <summary>
		/// Scaled values start with at least 3 decimals, then decimals drop one at a time until
		/// sign, separators, digits and suffix fit in digits characters, stopping at zero:
		/// 1,234,567 with digits 5 gives "1.235M" (6), then "1.23M" (5).
		/// </summary>
		public static string formatNumberShortDigits (float num, int decimals, int digits)
		{
			float number = 0;
			string postfix = string.Empty;
			bool negative = false;
			
			if (num < 0) {
				negative = true;
				num = Mathf.Abs (num);
			}
			
			if (num >= 1000000000) {
				number = num / 1000000000;
				postfix = "B";
				if (decimals < 3)
					decimals = 3;
			} else if (num >= 1000000) {
				number = num / 1000000;
				postfix = "M";
				if (decimals < 3)
					decimals = 3;
			} else if (num > 1000) {
				number = num / 1000;
				postfix = "K";
				if (decimals < 3)
					decimals = 3;
			} else {
				number = num;
				postfix = string.Empty;
			}
			
			string numberstr = formatNumber (number, decimals);
			
			int maximumdigits = numberstr.Length + postfix.Length;
			
			if (negative)
				maximumdigits++;
			
			while (maximumdigits > digits && decimals > 0) {
				decimals--;
				numberstr = formatNumber (number, decimals);
				maximumdigits = numberstr.Length + postfix.Length;
				
				if (negative)
					maximumdigits++;
			}
			
			if (negative)
				return "-" + numberstr + postfix;
			else
				return numberstr + postfix;
		}
		
		/// <summary>
		/// Returns the fractional part after scaling by a million or a thousand, e.g. 2,500,000
		/// gives 0.5; there is no billions tier here.
		/// </summary>
		public static float formatNumberShortDecimals (float num)
		{
			if (num >= 1000000) {
				return num / 1000000 - Mathf.Floor (num / 1000000);
			} else if (num > 1000) {
				return num / 1000 - Mathf.Floor (num / 1000);
			} else {
				return num - Mathf.Floor (num);
			}
		}
		
		public static string formatNumberShortMHz(float num, int decimals = 0)
		{
			if(num >= 1000)
			{
				return formatNumber(num/1000, decimals) + " GHz";
			}
			else
			{
				return formatNumber(num, decimals) + " MHz";
			}
		}

		
		
		static private string unsupportedLocale(string locale_name)
		{
			return default_locale;
		}
		
		/// <summary>
		/// Runs after a column was not found and reloads the default column unless that was the one
		/// requested.
		/// </summary>
		static private void loadCustomLocale( string locale_name)
		{
			bool bloaded = false;
			if (!bloaded)
			{
				if(locale_name != default_locale)
					loadLocale(default_locale);
			}
		}
		
		/// <summary>
		/// Reads a file from disk and returns column 1 of the first row after the header whose
		/// column 0 is Language_name; null when the file or row is missing.
		/// </summary>
		static private string loadTSVLocaleHeader(string path)
		{
			if(File.Exists(path))
			{
				string content = File.ReadAllText(path);
				
				// split file in lines
				string[] lines = content.Split(new char[] {'\n'});
				
				// find header of the column with the keys and the language to load
				int keyIdx = 0;
				int languageIdx = 1;
				int startLine = 1;
		
				for (int j = startLine; j < lines.Length; j++) {
					string[] cols = lines [j].Trim("\r\n".ToCharArray()).Split (new char[] {'\t'});
					if (cols.Length >= 2 && !string.IsNullOrEmpty(cols[keyIdx]) && !string.IsNullOrEmpty(cols[languageIdx])) 
					{
						if (cols [keyIdx] == "Language_name")
						{
							return cols[languageIdx];
						}
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// The header line needs a "key" column and one matching locale_name ignoring case;
		/// otherwise false is returned before the dictionary is touched.
		/// </summary>
		static private bool loadTSVLocale(string locale_name, string text, bool additive = false)
		{
			// split file in lines
			string[] lines = text.Split (new char[] {'\n'});
			
			// find header of the column with the keys and the language to load
			int keyIdx = -1;
			int languageIdx = -1;
			int startLine = 0;
			
			string[] cols = lines [startLine].Trim("\r\t\n".ToCharArray()).Split (new char[] {'\t'});
			for (int i = 0; i < cols.Length; i++) {
				if (cols [i].ToLower () == "key") {
					keyIdx = i;
				} else if (cols [i].ToLower () == locale_name.ToLower ()) {
					languageIdx = i;
				}
			}
			
			if (keyIdx == -1 || languageIdx == -1) {
				return false;
			}
			
			
			if (!additive)
			{
				locale = new Dictionary<string, string> (); 	// reset dictionary
			}
			
			// populate dictionary. Start from row 1 to avoid csv header
			for (int j = startLine + 1; j < lines.Length; j++) {
				// Data rows are trimmed of line endings only, not tabs, so empty trailing cells
				// keep their column positions.
				string[] columns = lines [j].Trim("\r\n".ToCharArray()).Split (new char[] {'\t'});
				if (!string.IsNullOrEmpty (columns [keyIdx])) 
				{
					if(!additive)
					{
						// In a base load the first row for a repeated key wins and empty cells are
						// stored as empty text.
						if (!locale.ContainsKey (columns [keyIdx])) {
							locale.Add (columns [keyIdx], columns [languageIdx].Replace ("\\n", "\n").Replace ("/n", "\n"));
						}
					}
					else
					{
						// An overlay writes only non-empty cells, so untranslated entries keep the
						// default text; literal \n and /n become line breaks in both paths.
						if(!string.IsNullOrEmpty(columns [languageIdx]))
						{
							if (locale.ContainsKey (columns [keyIdx])) {
								locale[columns [keyIdx]] =  columns [languageIdx].Replace ("\\n", "\n").Replace ("/n", "\n");
							} else {
								locale.Add (columns [keyIdx], columns [languageIdx].Replace ("\\n", "\n").Replace ("/n", "\n"));
							}
						}
					}
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Reads the asset on every call. A non-default locale loads the default as a fresh base
		/// first and is overlaid on it; currentLanguage and isInitialized change only when that
		/// overlay succeeds.
		/// </summary>
		public static void loadLocale (string locale_name)
		{
			Debug.Log ("Loading locale " + locale_name);
			TextAsset textAsset = (TextAsset)Resources.Load ("locales/locales");
			
			if (textAsset == null) {
				Debug.Log ("failed to load locales");
				return;
			}


			if(locale_name != default_locale)
			{
				loadLocale(default_locale);
			}


			if (loadTSVLocale(locale_name, textAsset.text, (locale_name != default_locale)))
			{
				currentLanguage = locale_name.ToLower();
				isInitialized = true;
			}
			else
			{
				Debug.Log("loadTSVLocale failed");
				loadCustomLocale(locale_name);
			}
		}

		/// <summary>
		/// Each header column other than key and version maps, lower-cased, to its cell on the next
		/// line; a repeated name ignoring case makes Add throw.
		/// </summary>
		public static void LoadLocaleHeaders()
		{
			TextAsset textAsset = (TextAsset)Resources.Load ("locales/locales");
			
			if (textAsset == null) {
				Debug.Log ("failed to load locales");
				return;
			}

			available_languages = new Dictionary<string, string>();

			string content = textAsset.text;

			// split file in lines
			string[] lines = content.Split (new char[] {'\n'});

			// find header of the column with the keys and the language to load
			int keyIdx = -1;
			int startLine = 0;
			
			string[] cols = lines [startLine].Trim("\r\t\n".ToCharArray()).Split (new char[] {'\t'});
			for (int i = 0; i < cols.Length; i++) {
				if (cols [i].ToLower () == "key") {
					keyIdx = i;
				} else if (cols [i].ToLower () == "version") {
					continue;
				} else
					available_languages.Add (cols[i].ToLower (), lines[startLine+1].Trim("\r\t\n".ToCharArray()).Split (new char[] {'\t'})[i].Trim());
			}
		}

		/// <summary>
		/// Returns one "credits (language name)" line per column from the Credits and Language_name
		/// rows, skipping key, DESCRIPTION and VERSION by exact name; empty when anything is
		/// missing.
		/// </summary>
		public static string GetLocalesCredits()
		{
			TextAsset textAsset = (TextAsset)Resources.Load ("locales/locales");
			
			if (textAsset == null) {
				Debug.Log ("failed to load locales");
				return string.Empty;
			}
			
			
			string content = textAsset.text;
			
			// split file in lines
			string[] lines = content.Split (new char[] {'\n'});
			
			// find header of the column with the keys and the language to load
			int keyIdx = -1;
			int startLine = 0;
			
			string[] cols = lines [startLine].Trim("\r\t\n".ToCharArray()).Split (new char[] {'\t'});
			for (int i = 0; i < cols.Length; i++) {
				if (cols [i].ToLower () == "key") {
					keyIdx = i;
				}
			}
			
			if (keyIdx == -1) {
				return string.Empty;
			}
			
			int languageNameIdx = -1;
			int creditsIdx = -1;
			
			for (int j = startLine + 1; j < lines.Length; j++) {
				string[] columns = lines [j].Trim("\r\n".ToCharArray()).Split (new char[] {'\t'});
				if (!string.IsNullOrEmpty (columns [keyIdx])) 
				{
					if (columns [keyIdx] == "Language_name")
					{
						languageNameIdx = j;
					}
					else if (columns [keyIdx] == "Credits")
					{
						creditsIdx = j;
					}
					if(languageNameIdx != -1 && creditsIdx != -1)
						break;
				}
			}
			
			if(languageNameIdx == -1 || creditsIdx == -1)
				return string.Empty;
			
			string result = string.Empty;
			string[] colsNames = lines [languageNameIdx].Trim("\r\n".ToCharArray()).Split (new char[] {'\t'});
			string[] colsCredits = lines [creditsIdx].Trim("\r\n".ToCharArray()).Split (new char[] {'\t'});
			
			for (int i = 0; i < cols.Length; i++) {
				if (i != keyIdx && cols[i] != "DESCRIPTION" && cols[i] != "VERSION")
					result += colsCredits[i] + " (" + colsNames[i] + ")\n";
			}
			return result;
		}
		
	
    public static bool existsLiteral(string key)
	{
		if (!isInitialized)
			loadCurrentLocale();

		if (locale.ContainsKey(key))
			return true;
		else
		{
			return false;
		}
	}

	public static string getLiteral(string key, string lab1, string val1)
	{
		Dictionary<string, string> labels = new Dictionary<string, string>();
		labels.Add(lab1, val1);
		return getLiteral(key, labels);
	}
	
	/// <summary>
	/// Passing the same label twice makes Add throw.
	/// </summary>
	public static string getLiteral(string key, string lab1, string val1, string lab2, string val2)
	{
		Dictionary<string, string> labels = new Dictionary<string, string>();
		
		labels.Add(lab1, val1);
		labels.Add(lab2, val2);
		return getLiteral(key, labels);
	}
	
	public static string getLiteral(string key)
	{
		return getLiteral(key, null);		
	}
	
	public static string getLiteral(string key, Dictionary<string, string> labels)
	{
		if (!isInitialized)
				loadCurrentLocale();

		// Because loadCurrentLocale runs its body only once, this call does nothing after the
		// first load attempt.
		if (locale == null || locale.Count<1)
				loadCurrentLocale();

		// A missing key or an unloaded table returns the key itself.
		if(locale == null || key == null || !locale.ContainsKey(key))
			return key;
		
		string value = locale[key];
		
		if (value == null)
			value = key;

		
		// Each label replaces its "[label]" token: "Hi [who]" with who mapped to "Player" gives
		// "Hi Player". A label name containing ':' takes its value as a tag, resolved only if it
		// starts with var:, key: or name:, else a visible marker goes in.
		if(labels != null)
		{
			foreach(string idLabel in labels.Keys)
			{
				if(idLabel.IndexOf(':') >= 0)
				{
					if(labels[idLabel].StartsWith("var:") || labels[idLabel].StartsWith("key:") || labels[idLabel].StartsWith("name:"))
					{
						value = value.Replace("[" + idLabel + "]" , resolveCustomVar(labels[idLabel]));
					}
					else
					{
						value = value.Replace("[" + idLabel + "]", "//Unknown format = " + idLabel + "//");
					}
				}
				else
				{
					value = value.Replace("[" + idLabel + "]", labels[idLabel]);
				}
				
			}
		}
		
		// Resolved after the labels, so [name:] tags carried in label values are expanded too.
		value = resolveCustomVarsName(value);
		
		return value;
	}

	/// <summary>
	/// Cuts over-long text to maximumLength minus the suffix length, trims and appends the suffix:
	/// "Hello world" with 8 and "." gives "Hello w."; null or short text is returned as is.
	/// </summary>
	public static string Truncate(string s, int maximumLength, string suffix)
    {
		if (suffix == null)
		{
			throw new ArgumentNullException("suffix");
		}
		if (maximumLength <= 0)
		{
			throw new ArgumentException("Maximum length must be greater than zero.", "maximumLength");
		}
		int textLength = maximumLength - suffix.Length;
		if (textLength <= 0)
		{
			throw new ArgumentException("Length of suffix string is greater or equal to maximumLength");
		}
		if (s != null && s.Length > maximumLength)
		{
			string text = s.Substring(0, textLength);
			text = text.Trim();
			text += suffix;
			return text;
		}
		return s;
    }
	
	public static string getValidFilename(string name)
	{
		string invalidChars = new String(System.IO.Path.GetInvalidFileNameChars()) + new String(System.IO.Path.GetInvalidPathChars());
		foreach (char c in invalidChars)
		{
			name = name.Replace(c.ToString (), string.Empty);
		}
		
		return name;
	}

	/// <summary>
	/// Lower-cases and keeps only letters, digits and '_', e.g. "My Save-1" becomes "mysave1".
	/// </summary>
	public static string getValidFilenameSecure(string name)
	{
		name = name.ToLower ();
		string result = string.Empty;

		foreach (char c in name)
		{
			if(char.IsLetterOrDigit(c) || c == '_')
				result += c;
		}

		return result;
	}


}
