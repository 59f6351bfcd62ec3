/*
 * Checks a timed-events scene: nothing is printed for the first 0.9 seconds, the one-second
 * callbacks print just after one second, and a final timestamped line prints at two seconds.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TimedEventsTests
{
	[Fact]
	public void TheInvokeAndTheCallbacksFireAfterOneSecondWithTheirArgumentsAndTheLastAfterTwo()
	{
		Play.Run("timedevents");
		float started = Time.time;
		// An empty result means no callback printed anything in the first 0.9 seconds.
		Assert.Equal("", Play.Do("wait 0.9"));
		var lines = Play.Do("wait 0.2").Replace("\r", "").Split('\n');
		Assert.Contains("Pushing Completed - so.fsmSystem.FireEvent(so.PushingComplete", lines);
		// The plain "test " line ends with a timestamp; subtracting the start time must give 1
		// second to three decimal places.
		Assert.Equal(1f, float.Parse(lines.Single(l => l.StartsWith("test ") && !l.StartsWith("test line")).Substring(5), CultureInfo.InvariantCulture) - started, 3);
		Assert.Single(lines, l => l.StartsWith("test line 2 "));
		Assert.Single(lines, l => l.StartsWith("string params ") && l.EndsWith(", param passed string test"));
		Assert.Single(lines, l => l.StartsWith("object params just use string for now ") && l.EndsWith(", param passed object test"));
		// The next second prints only one line, a "test " line whose timestamp is 2 seconds after
		// the start.
		Assert.Equal(2f, float.Parse(Play.Do("wait 1").Trim().Substring(5), CultureInfo.InvariantCulture) - started, 3);
	}
}
