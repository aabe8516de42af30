/*
 * List extension helpers: an in-place Fisher–Yates shuffle and random index picks drawn from
 * Unity's shared random generator.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random; 

static public class Extensions
{
	public static void Shuffle<T>(this IList<T> list)
	{
		System.Random rnd = new System.Random();
		
		int n = list.Count;
		
		while (n > 1)
		{
			n--;
			
			int k = rnd.Next(n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
	
	public static int PickRandomIndex<T>(this IList<T> source)
	{
		return Random.Range(0, source.Count);
	}

	/// <summary>
	/// Samples random indices up to 100 times and returns the first one whose slot is null; returns
	/// -1 on a null or empty list or when no null slot is hit.
	/// </summary>
	public static int PickRandomIndexWhereNull<T>(this IList<T> source)
	{
		if (source == null || source.Count == 0)
			return -1;

		int cont = 0;
		int idx = -1;

		while(true)
		{
			idx = source.PickRandomIndex();

			if(source[idx] == null)
				break;

			cont++;
			if(cont == 100)
				return -1;
		}

		return idx;
	}
}
