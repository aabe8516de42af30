/*
 * Random helpers sharing one lazily created System.Random, plus title-casing and helpers that keep
 * an int list as a comma-separated string.
 */
using UnityEngine;
using System;

public class MathFuncs
{
	static System.Random rand;

	/// <summary>
	/// prob is a percentage: Next(0, 100) yields 0 to 99, so prob 30 is true for 30 of the 100
	/// values, 0 or less never and 100 or more always.
	/// </summary>
	static public bool CheckProbability (int prob)
	{
		if (rand == null) {
			rand = new System.Random ();
		}	

		int num = rand.Next (0, 100);

		return num < prob;
	}
	
	static public int RandomRange (int min, int max)
	{
		if (rand == null) {
			rand = new System.Random ();
		}
	
		return rand.Next (min, max);
	}

	static public float RandomRange (float min, float max)
	{
		if (rand == null) {
			rand = new System.Random ();
		}
	
		return ((float)rand.NextDouble() * (max - min) + min);
	}

	static public T RandomEnumValue<T>()
	{
        var v = Enum.GetValues(typeof(T));
        var result = (T)v.GetValue(RandomRange(0, v.Length));
        return result;
    }

	/// <summary>
	/// Averages inverse_dispersion uniform draws, so larger values cluster results nearer the
	/// middle; values below 1 act as 1.
	/// </summary>
	static public float NormalizedRandom(float min,float max, int inverse_dispersion)
	{
		if(inverse_dispersion < 1)
			inverse_dispersion = 1;

		float result = 0;

		for(int i = 0; i < inverse_dispersion; i++)
		{
			result = result + RandomRange(min, max);	
		}

		return result/inverse_dispersion;
	}

	static public int NormalizedRandom(int min,int max, int inverse_dispersion)
	{
		// max+1 lets the truncated average reach max: for 1 and 6 draws fall in [1, 7) and
		// truncate to 1 through 6.
		int result = (int)NormalizedRandom((float)min, (float)(max+1), inverse_dispersion);

		return result;
	}

	static public string toTitleCase(string value)
	{
		if (value == null) 
			return null;

		if (value.Length == 0)
			return value;

		var sb = new System.Text.StringBuilder(value);
		sb[0] = char.ToUpper(sb[0]); // title case first letter
		for (int i = 1; i < sb.Length; ++i)
		{
			if (char.IsWhiteSpace(sb[i - 1]))
				sb[i] = char.ToUpper(sb[i]);
			else
				sb[i] = char.ToLower(sb[i]);
		}
		return sb.ToString();
	}
	

	// String Arrays

	public static string stringArrayInit(int val, int count)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Empty);

		for (int i = 0; i < count; i++) 
		{
			if(i > 0)
				sb.Append(",");

			sb.Append(val);
		}

		return sb.ToString();
	}

	/// <summary>
	/// An out-of-range index returns 0 here and leaves the list unchanged in stringArraySet.
	/// </summary>
	public static int stringArrayGet(string array, int index)
	{
		string[] list = array.Split(',');

		if(index < list.Length)
		{
			return int.Parse(list[index]);
		}

		return 0;
	}

	public static string stringArraySet(string array, int index, int val)
	{
		string[] list = array.Split(',');
		
		if(index < list.Length)
		{
			list[index] = val.ToString();
		}
		
		return string.Join(",",list);
	}
}
