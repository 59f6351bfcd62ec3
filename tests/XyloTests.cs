/*
 * Checks that the xylophone scene lowers its looping background music at start.
 */
using UnityEngine;
using Xunit;

public class XyloTests
{
	[Fact]
	public void BackgroundMusicDropsAtStart()
	{
		// The scene reports the lowered volume in its output and keeps the music playing.
		Assert.Contains("Music volume 0.005", Play.Run("xylo"));
		var music = GameObject.Find("ContinousMusic").audio;
		Assert.Equal(0.005f, music.volume);
		Assert.True(music.isPlaying);
	}
}
