/*
 * Drives the level-up phase of the gameplay scene end to end through the Game test host. Each test
 * starts SceneGameplay with seeded save values such as day, gold or barrier HP. It then taps
 * screen points or named controls, presses buttons and waits for the UI to settle. The assertions
 * read scene objects, PlayerPrefs and the visible GUI. Tests that call Restart reload the scene on
 * the state left behind, which shows that purchases, tutorial progress and answered prompts
 * persist. Each test ends with NoErrors, so any logged error fails it.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

/// <summary>The level-up phase of SceneGameplay, one test per job, through the scene the start builds.</summary>
public class LevelupTests
{
	/// <summary>
	/// These are looked up through Game.Find on every access rather than cached, so after Start or
	/// Restart they reach the objects of the scene loaded at that moment.
	/// </summary>
	static ManagerLevelup Levelup { get { return Game.Find<ManagerLevelup>("ManagerLevelup"); } }
	static BunkerMe Bunker { get { return Game.Find<BunkerMe>("BunkerMe"); } }
	/// <summary>
	/// ScrollView1 holds the categories opened from the bunker and ScrollView2 holds the items of
	/// the chosen category; this is true while the named list reports isShowing.
	/// </summary>
	static bool Showing(string view) { return Game.Find<ScrollView>(view).isShowing; }
	static DetailView Detail { get { return Game.Find<DetailView>("DetailView"); } }

	/// <summary>Taps the own bunker (world 7.4, -0.73) or the barrier (world 2.27, -1.7).</summary>
	static void TapBunker() { Game.Do("tap 1251 440"); Game.Do("wait 0.5"); }
	/// <summary>
	/// The taps are screen pixels, matching the 1366 by 768 launch mask checked in the first test,
	/// and the half-second wait lets a list open or close before the next check.
	/// </summary>
	static void TapBarrier() { Game.Do("tap 857 515"); Game.Do("wait 0.5"); }
	/// <summary>
	/// Taps a control by name instead of by pixel, then waits 0.6 s so the detail view or list has
	/// settled before the caller checks it.
	/// </summary>
	static void Tap(string art) { Game.TapControl(art); Game.Do("wait 0.6"); }

	/// <summary>
	/// Matches the whole text of one GUI element exactly, so a label such as "Cost: 95" must be
	/// spelled exactly as shown.
	/// </summary>
	static bool ShowsText(string text) { return EngineHost.Gui.Any(g => g.text == text); }

	[Fact]
	public void FirstLaunchIsMaskedAndTheFirstDayStartsAfterOneSecond()
	{
		// No save values are seeded, so this is the first-launch path.
		Game.Start("SceneGameplay");
		Assert.Equal(new Rect(0, 0, 1366, 768), Game.Control("Mask").rect);
		var mGeneral = Game.Find<ManagerGeneral>("ManagerGeneral");
		// The phase is still Levelup at 0.8 s and is Gameplay by 1.2 s, so the day starts on its
		// own somewhere between the two checks.
		Game.Do("wait 0.8");
		Assert.Equal(ManagerGeneral.Phase.Levelup, mGeneral.phase);
		Game.Do("wait 0.4");
		Assert.Equal(ManagerGeneral.Phase.Gameplay, mGeneral.phase);
		Assert.False(Game.Shows("Mask"));
		Game.NoErrors();
	}

	[Fact]
	public void StartPanelShowsATipStartsTheDayOrOpensTheShop()
	{
		Game.Start("SceneGameplay", ("day", 3));
		Game.Do("wait 0.5");
		Assert.True(Levelup.startGP.isShowing);
		// The tip shown must be one of the texts in the manager's tipList.
		Assert.Contains(Levelup.startGP.textTip.text, Levelup.tipList.Select(t => t.text));
		Game.Do("press ButtonStart");
		Game.Do("wait 0.5");
		Assert.Equal(ManagerGeneral.Phase.Gameplay, Levelup.mGeneral.phase);
		Assert.False(Levelup.startGP.isShowing);

		Game.Start("SceneGameplay", ("day", 3));
		Game.Do("wait 0.5");
		// ButtonBuy on the start panel opens both lists with the gun items already listed and
		// hides the start panel.
		Game.Do("press ButtonBuy");
		Game.Do("wait 0.5");
		Assert.True(Showing("ScrollView1") && Showing("ScrollView2"));
		Assert.True(Game.Shows("ThumbGunColt"));
		Assert.False(Levelup.startGP.isShowing);
		// closing the list brings the panel back
		TapBunker();
		Assert.False(Showing("ScrollView1"));
		Assert.True(Levelup.startGP.isShowing);
		Game.NoErrors();
	}

	[Fact]
	public void OwnBunkerShopBuysEquipsAndRestoresGuns()
	{
		// Gold 100 against a Colt costing 95 leaves 5, which is too little for the next gun.
		Game.Start("SceneGameplay", ("day", 3), ("gold", 100));
		TapBunker();
		Assert.True(Game.Shows("ThumbUpgrade") && Game.Shows("ThumbGrenadeUpgrade") && Game.Shows("ThumbTraining") && Game.Shows("ThumbCoin"));
		Tap("ThumbUpgrade");
		Tap("ThumbGunColt");
		Assert.True(Detail.isShowing && Game.Shows("CardColt") && ShowsText("Cost: 95"));
		Tap("ButtonBuy");
		Assert.Equal(5, ManagerGeneral.gold);
		Assert.Equal("Colt 1908", Bunker.gun.GetComponent<Gun>().name);
		// Both keys carry the prefix 0; one marks the Colt as owned and the other names the
		// equipped gun, and the Restart at the end reads them back.
		Assert.Equal(1, PlayerPrefs.GetInt("0Colt 1908"));
		Assert.Equal("Colt 1908", PlayerPrefs.GetString("0equiped"));
		// too little gold
		Tap("ThumbGunZhongZheng");
		Tap("ButtonBuy");
		Assert.True(ShowsText("Not enough gold"));
		Assert.Equal(5, ManagerGeneral.gold);
		Assert.Equal("Colt 1908", Bunker.gun.GetComponent<Gun>().name);
		// owned guns are equipped again for free
		Tap("ThumbGunNambu");
		Tap("ButtonBuy");
		Assert.Equal("Nambu T-14", Bunker.gun.GetComponent<Gun>().name);
		Tap("ThumbGunColt");
		Tap("ButtonBuy");
		// Equipping the owned Colt again leaves gold at 5.
		Assert.Equal(5, ManagerGeneral.gold);

		Game.Restart("SceneGameplay");
		Game.Do("wait 0.5");
		Assert.Equal("Colt 1908", Bunker.gun.GetComponent<Gun>().name);
		Game.NoErrors();
	}

	[Fact]
	public void GrenadesAndTrainingLevelUpAndCoinManIsRecruitedOnce()
	{
		Game.Start("SceneGameplay", ("day", 3), ("gold", 1000));
		TapBunker();
		Tap("ThumbGrenadeUpgrade");
		Tap("ThumbGrenadeF1");
		Tap("ButtonBuy");
		// The F1 costs 420: 1000 - 420 = 580.
		Assert.Equal(580, ManagerGeneral.gold);
		Assert.Equal("Grenade F1", Bunker.grenade.name);
		Tap("ThumbTraining");
		Tap("ThumbAim");
		// Aim training costs 40 at first and 50 once bought: 580 - 40 = 540, and after the restart
		// it is level 1 with cost 50.
		Assert.True(ShowsText("Cost: 40"));
		Tap("ButtonBuy");
		Assert.Equal(540, ManagerGeneral.gold);
		Assert.True(ShowsText("Cost: 50"));
		// the coin man is the fourth thumb of the first list: scroll it up
		Game.Do("drag 956 700 956 240");
		Tap("ThumbCoin");
		Tap("ButtonBuy");
		Tap("ButtonBuy");
		// Two buys take 200 gold in all, 540 to 340, and leave the coin man no longer obtainable.
		Assert.Equal(340, ManagerGeneral.gold);

		Game.Restart("SceneGameplay");
		Game.Do("wait 0.5");
		Assert.Equal("Grenade F1", Bunker.grenade.name);
		Assert.Equal(1, Bunker.thumbAim.GetComponent<ThumbAim>().level);
		Assert.Equal(50, Bunker.thumbAim.GetComponent<ThumbAim>().cost);
		Assert.False(Bunker.thumbCoin.GetComponent<ThumbCoin>().isObtainable);
		Game.NoErrors();
	}

	[Fact]
	public void BarrierRepairAddsTenHpForTenGoldUpToAHundred()
	{
		Game.Start("SceneGameplay", ("day", 3), ("gold", 100), ("barrier", 85f));
		TapBarrier();
		Tap("ThumbBarrierRepair");
		// The detail text shows HP before one repair and after it.
		Assert.True(ShowsText("HP = 85\n\nHP = 95"));
		Tap("ButtonBuy");
		Assert.Equal(95f, Levelup.mGeneral.mGameplay.barrier.hp);
		Tap("ButtonBuy");
		Tap("ButtonBuy");
		// HP stops at 100, and only two of the three buys are charged 10 each: 100 - 20 = 80.
		Assert.Equal(100f, Levelup.mGeneral.mGameplay.barrier.hp);
		Assert.Equal(80, ManagerGeneral.gold);
		Game.NoErrors();
	}

	[Fact]
	public void DayOneTutorialBuysTheColtOnce()
	{
		Game.Start("SceneGameplay", ("day", 1));
		Game.Do("wait 0.5");
		var box = Levelup.UIMessageBox.GetComponent<UIMessageBox>();
		// On day 1 the tutorial grants 100 gold, bringing gold to 150, and holds back the start
		// panel.
		Assert.Contains("+100 Gold", box.textBoxed.text);
		Assert.Equal(150, ManagerGeneral.gold);
		Assert.False(Levelup.startGP.isShowing);
		Game.Do("press ButtonMessageBox");
		Game.Do("press ButtonMessageBox");
		// The two message presses bring the tutorial to step 3. Each accepted tap after that adds
		// one, until step 8 ends the tutorial and saves it as done.
		Assert.Equal(3, Levelup.iTutStep);
		TapBunker();
		Assert.Equal(4, Levelup.iTutStep);
		// at step 4 only the GUN category answers
		Tap("ThumbTraining");
		Assert.False(Showing("ScrollView2"));
		Tap("ThumbUpgrade");
		Assert.Equal(5, Levelup.iTutStep);
		Tap("ThumbGunNambu");
		// At step 5 only the Colt opens the detail view.
		Assert.False(Detail.isShowing);
		Tap("ThumbGunColt");
		Assert.Equal(6, Levelup.iTutStep);
		Tap("ButtonBuy");
		Assert.Equal(7, Levelup.iTutStep);
		Assert.Equal("Colt 1908", Bunker.gun.GetComponent<Gun>().name);
		// 150 - 95 = 55.
		Assert.Equal(55, ManagerGeneral.gold);
		TapBunker();
		Assert.Equal(8, Levelup.iTutStep);
		Assert.False(Levelup.isInTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialBuyGunDone"));

		Game.Restart("SceneGameplay");
		Game.Do("wait 0.5");
		Assert.False(Levelup.isInTutorial);
		// With the done flag saved, no tutorial message box is created.
		Assert.Null(GameObject.Find("UIMessageBox"));
		Game.NoErrors();
	}

	[Fact]
	public void TopBarShowsGunGoldDayAndOpensTheIAPPanelOnlyInTheShop()
	{
		Game.Start("SceneGameplay", ("day", 3), ("gold", 321));
		Game.Do("wait 0.5");
		// The screen must list the three top-bar texts one after another in this order.
		Assert.Contains("ui text TextGun \"Nambu T-14\"\nui text TextGold \"321\"\nui text TextDay \"3\"", Game.Screen());
		Game.Do("press ButtonIAP");
		Game.Do("wait 0.5");
		Assert.True(Levelup.panelIAP.isShowing);
		Assert.False(Levelup.startGP.isShowing);

		Game.Start("SceneGameplay", ("day", 1));
		Game.Do("wait 0.5");
		// On day 1, during the tutorial, the IAP button does not open the panel.
		Game.Do("press ButtonIAP");
		Game.Do("wait 0.5");
		Assert.False(Levelup.panelIAP.isShowing);

		Game.Start("SceneGameplay", ("day", 3));
		Game.Do("wait 0.5");
		Game.Do("press ButtonStart");
		// Once the day has started, the IAP button no longer opens the panel either.
		Game.Do("press ButtonIAP");
		Game.Do("wait 0.5");
		Assert.False(Levelup.panelIAP.isShowing);
		Game.NoErrors();
	}

	[Fact]
	public void IAPPanelAsksTheStoreAndOnlyAPaidPurchaseCounts()
	{
		Game.Start("SceneGameplay", ("day", 3), ("gold", 100));
		Game.Do("wait 0.5");
		// Captures what the store prints while each of the five buttons is pressed, with the panel
		// reopened before each press.
		string printed = Game.Printed(() =>
		{
			foreach (string b in new[] { "Button099", "Button199", "Button299", "ButtonBlockAds", "ButtonUnlimitedArty" })
			{
				Game.Do("press ButtonIAP");
				Game.Do("wait 0.5");
				Game.Do("press " + b);
				Game.Do("wait 0.5");
			}
		});
		// Only lines that begin with "store" are kept and rejoined, so other printed output does
		// not affect the comparison; every item answers "not paid" and nothing is granted.
		Assert.Equal("store: gold1000 not paid\nstore: gold2500 not paid\nstore: gold5000 not paid\nstore: BlockAds not paid\nstore: UnlimitedArty not paid\n",
			string.Concat(printed.Split('\n').Where(l => l.StartsWith("store")).Select(l => l + "\n")));
		Assert.Equal(100, ManagerGeneral.gold);
		Assert.False(ManagerGeneral.isIAPAdBlock || ManagerGeneral.isIAPUnlimitedArty);
		Game.Do("press ButtonIAP");
		Game.Do("wait 0.5");
		Game.Do("press ButtonCancelIAP");
		Game.Do("wait 0.5");
		Assert.False(Levelup.panelIAP.isShowing);

		// the store's answer to a paid purchase of the panel's items, once, after a second load
		Game.Restart("SceneGameplay");
		// Raising the store's purchase event directly stands in for a paid answer: gold1000 adds
		// 1000 (100 to 1100), and the two unlocks set their flags and save them.
		StoreEvents.RaiseMarketPurchase(AndroidStoreAssets.gold1000);
		Assert.Equal(1100, ManagerGeneral.gold);
		StoreEvents.RaiseMarketPurchase(AndroidStoreAssets.BlockAds);
		StoreEvents.RaiseMarketPurchase(AndroidStoreAssets.UnlimitedArty);
		Assert.True(ManagerGeneral.isIAPAdBlock && ManagerGeneral.isIAPUnlimitedArty);
		Assert.Equal(1, PlayerPrefs.GetInt("IAPBlockAd"));
		Assert.Equal(1, PlayerPrefs.GetInt("IAPUnlimitedArty"));
		Game.NoErrors();
	}

	[Fact]
	public void RatePromptUntilAnsweredAndReinforcementOnDayNine()
	{
		Game.Start("SceneGameplay", ("day", 4));
		Game.Do("wait 0.5");
		// Day 4 brings up the rate prompt.
		Assert.True(Game.Shows("RatePanel"));
		string printed = Game.Printed(() => Tap("ButtonYes"));
		// Answering yes opens the store page and saves RatePrompt as 1, so the restart below shows
		// no prompt.
		Assert.Contains("url market://details?id=", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("RatePrompt"));
		Assert.False(Game.Shows("RatePanel"));
		Game.Restart("SceneGameplay");
		Game.Do("wait 0.5");
		Assert.False(Game.Shows("RatePanel"));

		Game.Start("SceneGameplay", ("day", 9));
		// On day 9 the reinforcement message stops time within a second. The first GotIt restores
		// a time scale of 1, the second hides the button, and the training list then offers
		// artillery.
		Game.Do("wait 1");
		Assert.True(Game.Shows("PanelArtySkill"));
		Assert.StartsWith("Reinforcement arrived!", Levelup.messagePanel.str);
		Assert.Equal(0f, Time.timeScale);
		Tap("ButtonGotIt");
		Assert.Equal(1f, Time.timeScale);
		Tap("ButtonGotIt");
		Assert.False(Game.Shows("ButtonGotIt"));
		TapBunker();
		Tap("ThumbTraining");
		Assert.True(Game.Shows("ThumbArty"));

		// the message closed before time stops leaves time running
		Game.Start("SceneGameplay", ("day", 9));
		Game.Do("wait 0.3");
		Tap("ButtonGotIt");
		Assert.False(Levelup.messagePanel.isShowing);
		Assert.Equal(1f, Time.timeScale);
		Game.NoErrors();
	}

	[Fact]
	public void BackKeyClosesListsAndOpensTheQuitPanel()
	{
		Game.Start("SceneGameplay", ("day", 3));
		TapBunker();
		Tap("ThumbUpgrade");
		Tap("ThumbGunColt");
		// With a detail open, escape closes both lists and the detail together and opens the quit
		// panel, which stops time until it is cancelled.
		Game.Do("key escape");
		Game.Do("wait 0.6");
		Assert.False(Showing("ScrollView1") || Showing("ScrollView2") || Detail.isShowing);
		Assert.True(Game.Shows("QuitPanel"));
		Assert.Equal(0f, Time.timeScale);
		Tap("ButtonCancel");
		Assert.False(Game.Shows("QuitPanel"));
		Assert.Equal(1f, Time.timeScale);
		// cancelled before time stops, it leaves time running
		Game.Do("key escape");
		Game.Do("wait 0.3");
		Tap("ButtonCancel");
		Assert.False(Game.Shows("QuitPanel"));
		Assert.Equal(1f, Time.timeScale);
		Game.Do("key escape");
		Game.Do("wait 0.6");
		Tap("ButtonQuit");
		// Quit leads back to SceneMain.
		Assert.Equal("SceneMain", EngineHost.SceneName);
		Game.NoErrors();
	}

	[Fact]
	public void AdBannerShowsWithTheStartPanelUnlessAdsAreBlocked()
	{
		Game.Start("SceneGameplay", ("day", 3));
		Game.Do("wait 0.5");
		// The banner shows with the start panel; opening the bunker shop removes it and clears
		// isShowingAd.
		Assert.Contains("sprite AdBanner", Game.Screen());
		TapBunker();
		Assert.DoesNotContain("sprite AdBanner", Game.Screen());
		Assert.False(Levelup.mGeneral.mGameplay.isShowingAd);

		// With IAPBlockAd saved as 1, the start panel shows without the banner.
		Game.Start("SceneGameplay", ("day", 3), ("IAPBlockAd", 1));
		Game.Do("wait 0.5");
		Assert.True(Levelup.startGP.isShowing);
		Assert.DoesNotContain("sprite AdBanner", Game.Screen());
		Game.NoErrors();
	}
}
