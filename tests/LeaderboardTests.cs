/*
 * Fills the ten saved high-score slots, loads the Leaderboard scene and checks the ranking, the
 * name entry, replay and share. Each test writes the saved values it relies on first, because they
 * persist across tests.
 */
using System;
using UnityEngine;
using Xunit;
using static Session;
using Object = UnityEngine.Object;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class LeaderboardTests
{
	/// <summary>
	/// Ten saved scores, 100 down to 10, and the score of the last game.
	/// </summary>
	static void Saved(string currentScore)
	{
		// Slot i gets score 100 - 10 * i, for example 100 in slot 0 and 10 in slot 9.
		for (int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetString("TGHighScore" + i + "Name", "x");
			PlayerPrefs.SetInt("TGHighScore" + i + "Score", 100 - 10 * i);
		}
		PlayerPrefs.SetString("CurrentScore", currentScore);
	}

	static string[] Scores()
	{
		// This is the text of each row of the first LeaderboardController, top row first.
		return Array.ConvertAll(Object.FindObjectsOfType<LeaderboardController>()[0].m_scores, s => s.text);
	}

	[Fact]
	public void NewScoreIsPlacedInOrderAndSavedButZeroIsNot()
	{
		// A score of 55 ranks sixth, between 60 and 50, so it moves into slot 5 and the old 10
		// drops off the end.
		string[] expected = { "100", "90", "80", "70", "60", "55", "50", "40", "30", "20" };
		Saved("55");
		Run("Leaderboard", "look");
		Assert.Equal(expected, Scores());
		Assert.Equal(55, PlayerPrefs.GetInt("TGHighScore5Score"));
		Assert.Equal(20, PlayerPrefs.GetInt("TGHighScore9Score"));

		// Reloading with a current score of 0 leaves the list unchanged, and no keyboard is open
		// afterwards.
		PlayerPrefs.SetString("CurrentScore", "0");
		Run("Leaderboard", "look");
		Assert.Equal(expected, Scores());
		Assert.Null(Engine.keyboard);
	}

	[Fact]
	public void NameTypedAfterANewHighScoreAppearsInItsRow()
	{
		// A score of 95 ranks second, so the typed name goes into saved slot 1 and is shown in the
		// row named Name2. The keyboard first opens with "Player".
		Saved("95");
		string printed = Run("Leaderboard", "type Ann");
		Assert.Contains("keyboard opens with: Player", printed);
		Assert.Equal("Ann", Find("Name2").GetComponent<TextMesh>().text);
		Assert.Equal("Ann", PlayerPrefs.GetString("TGHighScore1Name"));
	}

	[Fact]
	public void ReplayGoesThroughTheInterstitialToGamePlay()
	{
		// ShowReplay is 1 here so that the ReplayButton is shown. After the tap the level is still
		// Leaderboard, and it becomes GamePlay 0.05 seconds later.
		PlayerPrefs.SetInt("ShowReplay", 1);
		string printed = Run("Leaderboard", "tap ReplayButton");
		Assert.Contains("blank interstitial shown", printed);
		Assert.Equal("Leaderboard", Engine.level);

		Run(null, "wait 0.05");
		Assert.Equal("GamePlay", Engine.level);
	}

	[Fact]
	public void ShareSharesTheFirstPlaceScore()
	{
		// A current score of 0 leaves 100 in first place, and that score is the one shared, in the
		// escaped body of a mailto link.
		Saved("0");
		string printed = Run("Leaderboard", "tap ShareButton");
		Assert.Contains("open URL: mailto:?body=" + Uri.EscapeDataString("Scored:100 in Flap Floppy Bird"), printed);
	}
}
