/*
 * Checks the random and list helpers by their bounds and rules rather than by exact values, and
 * checks the comma-separated integer arrays of MathFuncs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RandomAndArrayTests
{
	enum Side { Left, Right }

	[Fact]
	public void RandomHelpersKeepToTheirRules()
	{
		List<int> list = Enumerable.Range(0, 20).ToList();
		list.Shuffle();
		// Shuffle is checked as a permutation: sorted back, the list equals 0..19.
		Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));

		int index = list.PickRandomIndex();
		Assert.InRange(index, 0, 19);

		Assert.Equal(2, new List<string> { "a", "b", null }.PickRandomIndexWhereNull());
		Assert.Equal(-1, new List<string>().PickRandomIndexWhereNull());
		Assert.Equal(-1, new List<string> { "a", "b" }.PickRandomIndexWhereNull());

		Assert.False(MathFuncs.CheckProbability(0));
		Assert.True(MathFuncs.CheckProbability(100));
		// The int RandomRange leaves out its max, so 3 or 4; the float one is checked over 3..5.
		Assert.InRange(MathFuncs.RandomRange(3, 5), 3, 4);
		Assert.InRange(MathFuncs.RandomRange(3f, 5f), 3f, 5f);
		Assert.True(Enum.IsDefined(MathFuncs.RandomEnumValue<Side>()));
		Assert.InRange(MathFuncs.NormalizedRandom(3f, 5f, 4), 3f, 5f);
		Assert.InRange(MathFuncs.NormalizedRandom(3, 5, 0), 3, 5);
	}

	[Fact]
	public void NumbersKeptInAStringArray()
	{
		string array = MathFuncs.stringArrayInit(5, 3);
		Assert.Equal("5,5,5", array);

		array = MathFuncs.stringArraySet(array, 1, 42);
		Assert.Equal("5,42,5", array);
		Assert.Equal(42, MathFuncs.stringArrayGet(array, 1));
		// Reading past the end gives 0, and setting there returns the string unchanged.
		Assert.Equal(0, MathFuncs.stringArrayGet(array, 3));
		Assert.Equal("5,42,5", MathFuncs.stringArraySet(array, 3, 7));
	}
}
