/*
 * Checks parsing of suffixed numbers, and that a local date survives a round trip through its
 * string form.
 */
using System;
using Xunit;

public class NumberFormatterTests
{
	[Fact]
	public void ParsesSuffixesAndRoundTripsDates()
	{
		// 1.5 times 1000, compared to six decimal places.
		Assert.Equal(1500, NumberFormatter.Parse("1.5K"), 6);
		Assert.Equal(3e12, NumberFormatter.Parse("3T"), 0);
		var now = new DateTime(2026, 12, 18, 10, 0, 0, DateTimeKind.Local);
		Assert.Equal(now, NumberFormatter.DateFromString(NumberFormatter.DateToString(now)));
		Assert.Null(NumberFormatter.DateFromString(""));
	}
}
