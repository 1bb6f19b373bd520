// The archery jobs: a drawn and released shot, the countdown's own shot, and the quality tier.
using System;
using UnityEngine.UI;
using Xunit;

public class ArcheryTests
{
	/// <summary>A fresh start of the archery scene: no arrow of an earlier run is still flying.</summary>
	static string Archery (params string[] commands)
	{
		StaticVariables.mb_IsArrowMoving = false;
		return Play.Run ("archery", commands);
	}

	static string Score () => Host.Find ("ScoreText").GetComponent<Text> ().text;

	[Fact]
	public void ReleasedShotStrikesTheBoardAndScores ()
	{
		string output = Archery ("wait 0.1", "touch 960 300", "tap GamePlay Setpos", "wait 0.5", "drag 980 300", "lift", "wait 3");
		Assert.Contains ("plays once ArrowRelease", output);
		Assert.Contains ("plays once ArrowHit", output);
		Assert.Equal ("10", Score ());
	}

	[Fact]
	public void CountdownShootsByItself ()
	{
		Archery ("wait 0.1", "touch 960 300", "tap GamePlay Setpos", "wait 9");
		Assert.Equal ("", Score ());
		Assert.Contains ("plays once ArrowRelease", Play.Run (null, "wait 2"));
		Play.Run (null, "wait 1");
		Assert.Equal ("10", Score ());
	}

	[Theory]
	[InlineData (-1500, 340f)]
	[InlineData (1500, 20f)]
	public void AimIsClampedToTwentyDegrees (int dx, float yaw)
	{
		Archery ("wait 0.1", "touch 960 300", "tap GamePlay Setpos", "drag " + (960 + dx) + " 300", "wait 1");
		Assert.Equal (yaw, Host.Find ("PlayerFinal").transform.eulerAngles.y, 2);
	}

	[Theory]
	[InlineData (eModeDifficulty.Easy, 0f, 0.5f)]
	[InlineData (eModeDifficulty.Medium, 1f, 2.2f)]
	[InlineData (eModeDifficulty.Hard, 2.5f, 3.5f)]
	[InlineData (eModeDifficulty.VeryHard, 5f, 7.5f)]
	public void TimeBasedWindFollowsTheDifficulty (eModeDifficulty difficulty, float min, float max)
	{
		StaticVariables.mGameMode = eGameMode.TimeBased;
		StaticVariables.mModeDifficulty = difficulty;
		try {
			Archery ("wait 0.1");
			Assert.InRange (float.Parse (Host.Find ("WindPowerText").GetComponent<Text> ().text, System.Globalization.CultureInfo.InvariantCulture), min, max);
		} finally {
			StaticVariables.mGameMode = eGameMode.CareerLevel;
			StaticVariables.mModeDifficulty = eModeDifficulty.Easy;
		}
	}

	[Theory]
	[InlineData ("256", 0)]
	[InlineData ("1024", 3)]
	[InlineData ("4096", 5)]
	public void QualityTierFollowsGraphicsMemory (string mb, int level)
	{
		Assert.StartsWith ("[quality] level " + level + Environment.NewLine, Play.RunWith ("GRAPHICS_MEMORY_MB", mb, "archery"));
	}
}
