/*
 * Exercises the main menu scene through the same Game host. Each test starts SceneMain, sometimes
 * with a saved day, gold or purchase flags, and waits for the menu to appear. It then taps
 * controls or sends the escape key and checks shown controls, PlayerPrefs, printed output and the
 * loaded scene name. A seeded day counts as a save: it makes Resume appear and makes Play ask
 * before overwriting.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void MenuOpensWithResumeOnlyForASave()
	{
		Game.Start("SceneMain");
		Game.Do("wait 1");
		Assert.True(Game.Shows("ButtonPlay") && Game.Shows("ButtonRate") && Game.Shows("ButtonMusicOn"));
		Assert.False(Game.Shows("ButtonResume"));

		Game.Start("SceneMain", ("day", 1));
		Game.Do("wait 1");
		Assert.True(Game.Shows("ButtonResume"));
		Game.NoErrors();
	}

	[Fact]
	public void MusicButtonTogglesAndIsRememberedOnTheNextStart()
	{
		Game.Start("SceneMain");
		Game.Do("wait 1");
		Game.TapControl("ButtonMusicOn");
		var main = Game.Find<ManagerMain>("ManagerMain");
		// Muting sets both audio sources to 0 and saves a volume of 0; because GetFloat falls back
		// to 1, reading 0 can only come from a stored value.
		Assert.Equal(0f, main.audioBG.volume);
		Assert.Equal(0f, main.audioRoar.volume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("volume", 1));

		Game.Restart("SceneMain");
		Game.Do("wait 1");
		Assert.True(Game.Shows("ButtonMusicOff"));
		Assert.Equal(0f, Game.Find<ManagerMain>("ManagerMain").audioBG.volume);

		Game.TapControl("ButtonMusicOff");
		// Unmuting saves 1; the fallback of 0 shows the key was written.
		Assert.Equal(1f, PlayerPrefs.GetFloat("volume", 0));
		Assert.Equal(1f, Game.Find<ManagerMain>("ManagerMain").audioRoar.volume);
	}

	[Fact]
	public void RateButtonOpensTheStorePage()
	{
		Game.Start("SceneMain");
		Game.Do("wait 1");
		Assert.StartsWith("url market://", Game.Printed(() => Game.TapControl("ButtonRate")));
	}

	[Fact]
	public void NewGameWithoutASaveLoadsTheGame()
	{
		Game.Start("SceneMain");
		Game.Do("wait 1");
		Game.TapControl("ButtonPlay");
		Game.Do("wait 0.2");
		// The load sign is up at 0.2 s, and the scene has switched by 0.7 s.
		Assert.True(Game.Shows("LoadSign"));
		Game.Do("wait 0.5");
		Assert.Equal("SceneGameplay", EngineHost.SceneName);
	}

	[Fact]
	public void NewGameOverASaveAsksFirstAndKeepsThePurchases()
	{
		Game.Start("SceneMain", ("day", 5), ("gold", 900), ("IAPBlockAd", 1), ("IAPUnlimitedArty", 1));
		Game.Do("wait 1");
		Game.TapControl("ButtonPlay");
		Game.Do("wait 1");
		// With a save, Play opens the warning panel and hides the menu buttons instead of
		// starting.
		Assert.False(Game.Shows("ButtonPlay"));
		Game.TapControl("ButtonCancel");
		Game.Do("wait 1");
		Assert.False(Game.Shows("WarningDeletePanel"));
		Assert.True(Game.Shows("ButtonResume") && Game.Shows("ButtonPlay"));
		Assert.Equal("SceneMain", EngineHost.SceneName);

		Game.TapControl("ButtonPlay");
		Game.Do("wait 1");
		Game.TapControl("ButtonConfirm");
		// Confirming clears day and gold, since gold now reads its fallback of -1, but keeps both
		// purchase flags.
		Assert.Equal(0, PlayerPrefs.GetInt("day", 0));
		Assert.Equal(-1, PlayerPrefs.GetInt("gold", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("IAPBlockAd", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("IAPUnlimitedArty", 0));
		Game.Do("wait 0.5");
		Assert.Equal("SceneGameplay", EngineHost.SceneName);
	}

	[Fact]
	public void ResumeShowsTheSaveAndLoadsItOrGoesBack()
	{
		Game.Start("SceneMain", ("day", 3), ("dateSaved", "13-Dec-2026"));
		Game.Do("wait 1");
		Game.TapControl("ButtonResume");
		Game.Do("wait 1");
		// The load panel shows the saved day and date in one text.
		Assert.Contains(EngineHost.Gui, g => g.text == "Day 3\nSaved 13-Dec-2026");
		Game.TapControl("ButtonCancel");
		Game.Do("wait 1");
		Assert.False(Game.Shows("LoadPanel"));
		Assert.True(Game.Shows("ButtonResume"));

		Game.TapControl("ButtonResume");
		Game.Do("wait 1");
		Game.TapControl("ButtonPlay");
		Game.Do("wait 0.2");
		Assert.True(Game.Shows("LoadSign"));
		Game.Do("wait 0.5");
		Assert.Equal("SceneGameplay", EngineHost.SceneName);
	}

	[Fact]
	public void BackKeyClosesThePanelsThenQuits()
	{
		Game.Start("SceneMain", ("day", 2));
		Game.Do("wait 1");
		Game.TapControl("ButtonResume");
		Game.Do("wait 1");
		// Escape with a panel open closes it and prints nothing, so no quit is requested.
		Assert.Equal("", Game.Printed(() => Game.Do("key escape")));
		Game.Do("wait 1");
		Assert.False(Game.Shows("LoadPanel"));

		Game.Restart("SceneMain");
		Game.Do("wait 1");
		Game.TapControl("ButtonPlay");
		Game.Do("wait 1");
		Assert.True(Game.Shows("WarningDeletePanel"));
		Game.Do("key escape");
		Game.Do("wait 1");
		Assert.False(Game.Shows("WarningDeletePanel"));
		Assert.False(EngineHost.QuitRequested);

		// With no panel open, escape prints quit and sets QuitRequested.
		Assert.Equal("quit\n", Game.Printed(() => Game.Do("key escape")));
		Assert.True(EngineHost.QuitRequested);
	}
}
