/*
 * Plays the GamePlay scene through Session.Run with taps and waits, then reads the player, the
 * score text, the pipe patterns and the scene that follows. Every Run after the first passes null,
 * so it goes on in the level already loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;
using Object = UnityEngine.Object;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GamePlayTests
{
	/// <summary>
	/// FindObjectsOfType looks only at active objects, in creation order, so this returns the first
	/// active PlayerControl.
	/// </summary>
	static PlayerControl Player()
	{
		return Object.FindObjectsOfType<PlayerControl>()[0];
	}

	[Fact]
	public void FirstTapStartsFlappingAndHidesTheHelp()
	{
		Run("GamePlay", "tap");
		Assert.False(Player().rigidbody.isKinematic);
		Assert.False(Player().m_helpImage.activeInHierarchy);
		Assert.False(Player().m_getReadyText.activeInHierarchy);
	}

	[Fact]
	public void TappingEveryHalfSecondScoresAndRecyclesPatternsAndGround()
	{
		Run("GamePlay", "tap");
		// After the first tap come 13 more, each after a half-second wait, so about 6.5 seconds
		// are played.
		for (int i = 0; i < 13; i++)
		{
			Run(null, "wait 0.5", "tap");
		}
		Assert.True(Player().m_score >= 2);
		Assert.Equal("" + Player().m_score, Find("Score").GetComponent<TextMesh>().text);

		// Of five patterns, at most three are out, 4 apart from 6: a pattern at 26, the sixth place,
		// came back from the pool, and none is left far behind the camera.
		GameController game = Find("GameController").GetComponent<GameController>();
		float cameraX = Camera.main.transform.position.x;
		GameObject[] active = Array.FindAll(game.m_pipePatternsLoaded, p => p.activeInHierarchy);
		Assert.True(active.Max(p => p.transform.position.x) >= 26);
		Assert.All(active, p => Assert.True(p.transform.position.x >= cameraX - game.m_distanceToRemove));
		Assert.True(game.m_bottomEndsLoaded[0].transform.position.x > 7);
	}

	[Fact]
	public void HittingAPipeEndsTheGameAndLoadsLeaderboardWithTheScore()
	{
		// ShowReplay is set to 0 first, so the ReplayButton found at the end must be shown because
		// the game ended.
		PlayerPrefs.SetInt("ShowReplay", 0);
		Run("GamePlay", "tap");
		// The loop body is empty on purpose: the condition taps, waits 0.06 seconds and stops once
		// "sound: falling" is printed, or after 40 tries.
		for (int i = 0; i < 40 && !Run(null, "tap", "wait 0.06").Contains("sound: falling"); i++)
		{
		}
		Assert.True(Player().transform.position.y > 0);
		int score = Player().m_score;
		// The level is still GamePlay 0.5 seconds after the hit and Leaderboard 0.65 seconds after
		// it, so the switch happens between those two times.
		Run(null, "wait 0.5");
		Assert.Equal("GamePlay", Engine.level);

		Run(null, "wait 0.15");
		Assert.Equal("Leaderboard", Engine.level);
		Assert.Equal("" + score, PlayerPrefs.GetString("CurrentScore"));
		Run(null, "look");
		Assert.NotNull(Find("ReplayButton"));
	}

	[Fact]
	public void PauseScreenContinuesSwitchesSoundAndLeadsToMenu()
	{
		SoundManager.SetSoundEnabled(true);
		Run("GamePlay", "tap PauseButton", "wait 0.1");
		Assert.NotNull(Find("PauseScreen"));
		Assert.Equal("sound-on", Texture("SoundButton"));

		Run(null, "tap SoundButton");
		Assert.False(SoundManager.IsSoundEnabled());
		Assert.Equal("sound-off", Texture("SoundButton"));
		SoundManager.SetSoundEnabled(true);

		Run(null, "tap ContinueButton", "wait 0.2");
		Assert.Null(Find("PauseScreen"));
		Run(null, "tap PauseButton", "wait 0.1");
		Assert.NotNull(Find("PauseScreen"));

		Run(null, "tap MenuButton");
		Assert.Equal("Menu", Engine.level);
	}
}
