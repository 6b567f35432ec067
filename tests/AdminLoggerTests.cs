/*
 * Checks that an AdminLogger records messages logged after it is created, keyed by their text,
 * with their LogType.
 */
using UnityEngine;
using Xunit;

public class AdminLoggerTests
{
	[Fact]
	public void ALogMadeAfterTheLoggerShowsWithItsType()
	{
		var logger = new AdminLogger();
		Debug.LogError("reel stuck");

		Assert.True(logger.LogStrings.ContainsKey("reel stuck"));
		Assert.Equal(LogType.Error, logger.LogTypes["reel stuck"]);
	}
}
