/*
 * Drives the Menu scene's buttons through Session.Run and checks the textures, the printed output,
 * which screens are found and which level is loaded.
 */
using UnityEngine;
using Xunit;
using static Session;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class MenuTests
{
	[Fact]
	public void SoundButtonSwitchesSoundItsTextureAndTheMusic()
	{
		// Sound is switched on first because the saved setting carries over between tests.
		SoundManager.SetSoundEnabled(true);
		string printed = Run("Menu", "tap SoundButton");
		Assert.False(SoundManager.IsSoundEnabled());
		Assert.Equal("sound-off", Texture("SoundButton"));
		Assert.Contains("music stops: menu-music", printed);

		printed = Run(null, "tap SoundButton");
		Assert.True(SoundManager.IsSoundEnabled());
		Assert.Equal("sound-on", Texture("SoundButton"));
		Assert.Contains("music plays: menu-music", printed);
	}

	[Fact]
	public void HelpScreenBlocksTheMenuUntilCloseButtonOrEscape()
	{
		// While the help screen is shown, tapping Play opens no loading screen.
		Run("Menu", "tap HelpButton", "tap PlayButton");
		Assert.NotNull(Find("HelpScreen"));
		Assert.Null(Find("LoadingScreen"));

		// The help screen is gone only after a 0.2-second wait following Close.
		Run(null, "tap CloseButton", "wait 0.2");
		Assert.Null(Find("HelpScreen"));

		Run(null, "tap HelpButton", "key Escape");
		Assert.Null(Find("HelpScreen"));
		Run(null, "tap LeaderboardButton");
		Assert.Equal("Leaderboard", Engine.level);
	}

	[Fact]
	public void PlayButtonShowsLoadingScreenThenLoadsGamePlay()
	{
		// ShowHelp is set to 0 here and is 1 after Play, so starting a game sets it again.
		PlayerPrefs.SetInt("ShowHelp", 0);
		// The loading screen is shown at 0.1 seconds and GamePlay has loaded by 0.25 seconds.
		Run("Menu", "tap PlayButton", "wait 0.1");
		Assert.NotNull(Find("LoadingScreen"));
		Assert.Equal("Menu", Engine.level);

		Run(null, "wait 0.15");
		Assert.Equal("GamePlay", Engine.level);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowHelp"));
	}

	[Fact]
	public void LeaderboardFromTheMenuHidesReplayAndItsMenuButtonLeadsBack()
	{
		// ShowReplay is 1, yet opened from the menu the leaderboard shows no ReplayButton.
		PlayerPrefs.SetInt("ShowReplay", 1);
		Run("Menu", "tap LeaderboardButton", "wait 0.1");
		Assert.Equal("Leaderboard", Engine.level);
		Assert.Null(Find("ReplayButton"));
		Assert.NotNull(Find("ShareButton"));

		Run(null, "tap MenuButton", "wait 0.1");
		Assert.Equal("Menu", Engine.level);
	}

	[Fact]
	public void RateAndMoreFreeAppsOpenTheirAddresses()
	{
		// Both taps happen in one Run, so the returned output contains both addresses.
		string printed = Run("Menu", "tap RateButton", "tap MoreFreeAppsButton");
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=sollarix.flapfloppybird", printed);
		Assert.Contains("open URL: https://play.google.com/store/search?q=pub:sollarix", printed);
	}

	[Fact]
	public void PressReleasedOnAnotherButtonFiresNothing()
	{
		// A press on Play released over Help starts nothing, and Play's texture returns to "play".
		Run("Menu", "down PlayButton", "up HelpButton", "wait 0.3");
		Assert.Equal("Menu", Engine.level);
		Assert.Null(Find("HelpScreen"));
		Assert.Null(Find("LoadingScreen"));
		Assert.Equal("play", Texture("PlayButton"));
	}

	[Fact]
	public void CancelledTouchReleasesTheButtonAndFiresNothing()
	{
		Run("Menu", "look");
		// Run resets the platform to LinuxPlayer whenever it loads a level, so Android is set
		// after the menu has loaded and before the press.
		Application.platform = RuntimePlatform.Android;
		Run(null, "down PlayButton");
		Assert.Equal("play-pressed", Texture("PlayButton"));

		// Input is cleared after each frame, so this cancelled touch lasts for one frame only.
		Input.touches = new[] { new Touch { phase = TouchPhase.Canceled } };
		Run(null, "wait 0.3");
		Assert.Equal("play", Texture("PlayButton"));
		Assert.Null(Find("LoadingScreen"));
		Assert.Equal("Menu", Engine.level);
	}

	[Fact]
	public void RatingScreenOpensOnEscapeAndResumesMenuOrLeaderboard()
	{
		// Escape on the menu opens the rating screen.
		Run("Menu", "key Escape");
		Assert.NotNull(Find("RatingScreen"));
		Run(null, "tap CloseButton", "wait 0.2");
		Assert.Null(Find("RatingScreen"));
		Run(null, "tap LeaderboardButton", "wait 1.2", "key Escape");
		Assert.False(Find("Score1").renderer.enabled);

		string printed = Run(null, "tap RateButton", "tap CloseButton", "wait 0.2");
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=sollarix.flapfloppybird", printed);
		Assert.Null(Find("RatingScreen"));
		Assert.True(Find("Score1").renderer.enabled);
	}
}
