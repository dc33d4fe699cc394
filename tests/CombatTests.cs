/*
 * Drives the combat day of SceneGameplay end to end. Each test starts the scene from a fresh save
 * through Game.Start, most of them via Combat, which adds the three tutorial-done flags and
 * presses the start panel's button. Time then moves through typed commands such as wait, tap and
 * drag, raw mouse events and single frames on EngineHost. Results are read off the ManagerGameplay
 * that GP finds by name. Some tests set a skill's chance or coefficient field, or call Shoot and
 * OnShot directly, so that a shot has one fixed outcome, and each test ends by asserting that no
 * errors were recorded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The combat day of SceneGameplay, one test per job, through the scene the start builds.</summary>
public class CombatTests
{
	/// <summary>
	/// GP looks the manager up anew on every use, so after Game.Restart it returns the new scene's
	/// manager, while a local gp taken earlier still points at the old one.
	/// </summary>
	static ManagerGameplay GP { get { return Game.Find<ManagerGameplay>("ManagerGameplay"); } }

	/// <summary>A save past the tutorials.</summary>
	static (string, object)[] Save(params (string key, object value)[] save)
	{
		// The tutorial flags come after the caller's pairs and Game.Start stores them in order, so
		// a caller passing one of these keys ends up with 1 anyway.
		return save.Concat(new (string, object)[] { ("IsTutorialBuyGunDone", 1), ("IsTutorialConstructBunkerDone", 1), ("IsTutorialGameplayDone", 1) }).ToArray();
	}

	/// <summary>That save, then the start panel's Start button begins the next day.</summary>
	static void Combat(params (string key, object value)[] save)
	{
		Game.Start("SceneGameplay", Save(save));
		Game.Do("press ButtonStart");
	}

	/// <summary>World point to GUI pixels (76.8 pixels a unit, the origin at the screen's middle).</summary>
	static string At(float x, float y) { return FormattableString.Invariant($"{683 + x * 76.8f} {384 - y * 76.8f}"); }
	static void TapWorld(float x, float y) { Game.Do("tap " + At(x, y)); }

	/// <summary>Holds the fire button (world 6.2, -4) for some seconds.</summary>
	static void HoldFire(float seconds)
	{
		// 1159 and 691 are At(6.2, -4) rounded down: 683 + 476.16 and 384 + 307.2.
		EngineHost.MouseDown(1159, 691);
		EngineHost.Run(seconds);
		EngineHost.MouseUp(1159, 691);
		// One more frame runs after the release, so the program sees the button up before the
		// caller looks at the result.
		EngineHost.Step();
	}

	static int Count(string name) { return EngineHost.Objects.Count(o => o.name == name); }
	/// <summary>
	/// Counts the magazine icons whose renderer is on, which is how many rounds the fire button
	/// shows.
	/// </summary>
	static int Icons(ManagerGameplay gp) { return gp.buttonFire.bullets.Count(b => b.renderer.enabled); }
	/// <summary>
	/// A prefix match, so a label may carry more text after the expected start.
	/// </summary>
	static bool ShowsText(string text) { return EngineHost.Gui.Any(g => g.text.StartsWith(text)); }

	static ZombieDog WaitForZombie(Func<ZombieDog, bool> where)
	{
		// Gives up after 3000 frames; if no living zombie matches by then, First throws and the
		// test fails there.
		for (int i = 0; i < 3000 && !GP.zombieList.Any(z => GP.IsLiving(z) && where(z)); i++) EngineHost.Step();
		return GP.zombieList.First(z => GP.IsLiving(z) && where(z));
	}

	[Fact]
	public void ZombiesSpawnFromTheLeftWalkToTheBarrierAndDamageIt()
	{
		Combat(("day", 1));
		var gp = GP;
		Assert.True(gp.mGeneral.mLevelup.audioGameplay.isPlaying && !gp.mGeneral.mLevelup.audioLevelup.isPlaying);
		Game.Do("wait 4");
		Assert.NotEmpty(gp.zombieList);
		Assert.All(gp.zombieList, z => Assert.True(z.transform.position.x < -7.5f && z.transform.position.y >= -4.5f && z.transform.position.y <= 0.5f));
		Game.Do("wait 22");
		float xBarrier = gp.barrier.transform.position.x;
		// An attacking zombie within one unit to the left of the barrier's x.
		Assert.Contains(gp.zombieList, z => z.state == ZombieDog.State.attack && z.transform.position.x > xBarrier - 1 && z.transform.position.x < xBarrier);
		Assert.True(gp.barrier.hp < 100f);
		Game.NoErrors();
	}

	[Fact]
	public void SwipeAimsAndHeldFireShootsKillsAndReloads()
	{
		Combat(("day", 1), ("0M1 Garand", 1), ("0equiped", "M1 Garand"));
		var gp = GP;
		var aim = gp.aimDisplay.GetComponent<AimDisplay>();
		Game.Do("drag 1200 300 1200 400");
		// A 100 pixel drag down turns the aim by 10 degrees per 76.8 pixels: 1000 / 76.8 ≈ 13.02.
		Assert.Equal(1000f / 76.8f, aim.angle, 2);

		// swipe the aim onto a zombie in range, let the spread settle and hold fire
		ZombieDog zombie = WaitForZombie(z => z.transform.position.x > -3f);
		Vector3 d = zombie.transform.position - gp.bunkerMe.bullet.position;
		// d is negated, so a zombie level with the gun and to its left comes out at 0 degrees.
		float angle = Mathf.Atan2(-d.y, -d.x) * Mathf.Rad2Deg;
		// Uses the same 10 degrees per 76.8 pixels: from 13.02 to a target of 5 the drag ends 8.02
		// / 10 × 76.8 ≈ 61.6 pixels higher, at y 238.4.
		Game.Do("drag 1200 300 1200 " + (300 - (aim.angle - angle) / 10f * 76.8f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal(angle, aim.angle, 1);
		Game.Do("wait 1");
		Assert.Equal(8, Icons(gp));
		HoldFire(1f);
		// 5 shots a second, each hides an icon
		var gun = gp.bunkerMe.gun.GetComponent<Gun>();
		Assert.Equal(8 - gun.numBullet, 8 - Icons(gp));
		// One second at 5 shots a second takes 8 down to 3; 4 allows for one shot fewer because of
		// frame timing.
		Assert.InRange(gun.numBullet, 3, 4);
		Assert.True(gp.mGeneral.kill >= 1);
		Assert.False(gp.IsLiving(zombie));
		Assert.NotEmpty(gp.goldList);

		// The rest of the magazine goes in 1.5 s, so the gun is empty and reloading.
		HoldFire(1.5f);
		Assert.True(gun.isReloadingMag);
		Assert.Equal(0, Icons(gp));
		Game.Do("wait 2");
		Assert.Equal(8, gun.numBullet);
		Assert.Equal(8, Icons(gp));

		// with the reload skill at 50% the 2 s refill takes 1 s: half the magazine after 0.5 s
		gp.bunkerMe.thumbFastReload.GetComponent<ThumbFastReload>().coefReload = 0.5f;
		HoldFire(2f);
		Assert.True(gun.isReloadingMag);
		while (Time.time - gun.t0Reload < 0.5f) EngineHost.Step();
		Assert.Equal(4, gun.numBullet);
		Game.NoErrors();
	}

	[Fact]
	public void HeadShotCriticalPierceAndShieldRules()
	{
		Combat(("day", 1));
		var gp = GP;
		var me = gp.bunkerMe;
		// With no chance of a critical, every hit below deals its plain damage.
		me.thumbCritical.GetComponent<ThumbCritical>().chanceCritical = 0f;
		// the Nambu deals 0.6; the shot at 180 degrees runs level at the gun's height, y -0.6
		Func<Transform, float, float, ZombieDog> put = (pref, x, y) =>
		{
			var z = UnityEngine.Object.Instantiate(pref);
			z.position = new Vector3(x, y, -0.2f);
			gp.zombieList.Add(z.GetComponent<ZombieDog>());
			return z.GetComponent<ZombieDog>();
		};
		// Records hp, fires one level shot at 180 degrees, then takes z out of zombieList so that
		// the next zombie placed is the only target; returns the damage taken.
		Func<ZombieDog, float> hit = z => { float hp = z.hp; gp.Shoot(me, 180f); gp.zombieList.Remove(z); return hp - z.hp; };
		Transform walker = gp.zombiePrefs[0];

		// the top fifth of the body is the head: double damage
		Assert.Equal(1.2f, hit(put(walker, 1f, -1.2f)), 3);
		Assert.Equal(0.6f, hit(put(walker, 1f, -0.6f)), 3);
		// Raised to y 0.3 the body no longer crosses the shot's line at -0.6, so nothing is dealt.
		Assert.Equal(0f, hit(put(walker, 1f, 0.3f)), 3);

		// critical: x3 and a kill blows the zombie apart
		me.thumbCritical.GetComponent<ThumbCritical>().chanceCritical = 1f;
		// 1.8 is three times 0.6.
		Assert.Equal(1.8f, hit(put(walker, 1f, -0.6f)), 3);
		ZombieDog weak = put(walker, 1f, -0.6f);
		// At 1 hp the 1.8 critical is enough to kill.
		weak.hp = 1f;
		hit(weak);
		Assert.Equal(ZombieDog.State.disintegrate, weak.state);
		me.thumbCritical.GetComponent<ThumbCritical>().chanceCritical = 0f;

		// a shield takes the shot first
		ZombieDog shield = put(gp.zombieShieldPref, 1f, -0.6f);
		// The 0.6 all goes to hpShield, none to hp, and one metal splash is cloned.
		Assert.Equal(0f, hit(shield), 3);
		Assert.Equal(5.4f, shield.hpShield, 3);
		Assert.Equal(1, Count("MetalSplash(Clone)"));

		// without pierce the first zombie in the line stops the tracer; with it the shot goes on
		ZombieDog near = put(walker, 1f, -0.6f), far = put(walker, -1f, -0.6f);
		gp.Shoot(me, 180f);
		// The walker starts at 3 hp, as the untouched far one shows: near drops by 0.6 and the
		// tracer is cut at 6.07.
		Assert.Equal(2.4f, near.hp, 3);
		Assert.Equal(3f, far.hp, 3);
		Assert.Equal(6.07f, me.bullet.GetComponent<Bullet>().length, 3);
		me.thumbPierce.GetComponent<ThumbPierce>().chancePierce = 1f;
		int grounds = Count("BulletInGround(Clone)");
		gp.Shoot(me, 180f);
		// With pierce both lose 0.6 (2.4 to 1.8 and 3 to 2.4), the tracer runs its full 11 and one
		// more bullet lands in the ground.
		Assert.Equal(1.8f, near.hp, 3);
		Assert.Equal(2.4f, far.hp, 3);
		Assert.Equal(11f, me.bullet.GetComponent<Bullet>().length, 3);
		Assert.Equal(grounds + 1, Count("BulletInGround(Clone)"));
		Game.NoErrors();
	}

	[Fact]
	public void DoubleTapThrowsAGrenadeThatExplodesThereUntilItReloads()
	{
		Combat(("day", 1));
		var gp = GP;
		ZombieDog zombie = WaitForZombie(z => z.transform.position.x > -6f);
		Vector3 p = zombie.transform.position;
		TapWorld(p.x, p.y);
		// Two taps on the same spot make the double tap.
		TapWorld(p.x, p.y);
		Assert.Equal(1, Count("Grenade M24(Clone)"));
		Assert.True(gp.bunkerMe.isReloadingGrenade);
		// A second double tap during the grenade reload throws nothing.
		TapWorld(p.x, p.y);
		TapWorld(p.x, p.y);
		Assert.Equal(1, Count("Grenade M24(Clone)"));

		// the flight takes 0.15 s a unit
		Game.Do("wait 2");
		Assert.Equal(0, Count("Grenade M24(Clone)"));
		Assert.False(gp.IsLiving(zombie));
		Assert.True(gp.mGeneral.kill >= 1);

		// By 9 s after the throw the grenade reload has finished.
		Game.Do("wait 7");
		Assert.False(gp.bunkerMe.isReloadingGrenade);
		// away from the gold the kill dropped
		TapWorld(0f, -2f);
		TapWorld(0f, -2f);
		Assert.Equal(1, Count("Grenade M24(Clone)"));
		Game.NoErrors();
	}

	[Fact]
	public void ArtilleryFromDayNineOnceADayUnlessUnlimited()
	{
		Game.Start("SceneGameplay", ("day", 8));
		Assert.Null(GameObject.Find("ButtonArty"));

		foreach (int unlimited in new[] { 0, 1 })
		{
			// Day 9 with the zombie-type cards already seen; two GotIt panels are dismissed before
			// the day starts.
			Game.Start("SceneGameplay", Save(("day", 9), ("IAPUnlimitedArty", unlimited),
				("IsZombieDogShown", 1), ("IsZombieBomberShown", 1), ("IsZombieShieldShown", 1)));
			Game.Do("wait 1");
			Game.TapControl("ButtonGotIt");
			Game.Do("wait 0.6");
			Game.TapControl("ButtonGotIt");
			Game.Do("wait 0.6");
			Game.Do("press ButtonStart");
			Assert.NotNull(GameObject.Find("ButtonArty"));
			// The spot of ButtonArty, pixels 1289.72 706.56.
			TapWorld(7.9f, -4.2f);
			Assert.Equal(10, Count("ArtyFall(Clone)"));
			Assert.True(GP.inputGP.buttonArty.isReloading);
			// the shells land within 4.5 s and shake the camera, which comes back
			Game.Do("wait 6");
			Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
			// The second tap comes 12.5 s after the first, when the button is no longer reloading;
			// only the unlimited purchase fires again, the other save opens BuyProPanel instead.
			Game.Do("wait 6.5");
			TapWorld(7.9f, -4.2f);
			Game.Do("wait 0.4");
			Assert.Equal(unlimited == 1 ? 10 : 0, Count("ArtyFall(Clone)"));
			Assert.Equal(unlimited == 0, Game.Shows("BuyProPanel"));
		}
		Game.NoErrors();
	}

	[Fact]
	public void TappedGoldIsCollectedAndTheCoinManCollectsAlone()
	{
		foreach (int coinMan in new[] { 0, 1 })
		{
			Combat(("day", 1), ("gold", 100), ("0ThumbCoin(Clone)", coinMan));
			var gp = GP;
			// a kill that blows the zombie apart always drops gold
			WaitForZombie(z => z.transform.position.x > -7f).OnShot(100f, 1f);
			var gold = gp.goldList[0].GetComponent<GoldDrop>();
			Game.Do("wait 0.5");
			int amount = gold.amount;
			// With the coin man the drop is collected by itself within 0.5 s; without him the test
			// taps it.
			Assert.Equal(coinMan == 1, gold.isCollected);
			if (coinMan == 0) TapWorld(gold.transform.position.x, gold.transform.position.y);
			Game.Do("wait 1");
			Assert.Equal(100 + amount, ManagerGeneral.gold);
			Assert.Equal(amount, gp.mGeneral.goldCollectedToday);
			Assert.Empty(gp.goldList);
		}
		Game.NoErrors();
	}

	[Fact]
	public void DayEndShowsTheSummaryAndReturnsToLevelupSaved()
	{
		Combat(("day", 1), ("gold", 100), ("0ThumbCoin(Clone)", 1));
		var gp = GP;
		// the zombies are shot down now and then, so the barrier holds through the 60 seconds
		for (int i = 0; i < 3; i++)
		{
			// 25 + 25 + 11 = 61 s, past the 60 second day, each round killing every living zombie.
			Game.Do(i < 2 ? "wait 25" : "wait 11");
			foreach (ZombieDog z in gp.zombieList.Where(gp.IsLiving).ToList()) z.OnShot(100f, 0f);
		}
		Assert.False(gp.isSpawning);
		Assert.False(gp.summaryPanel.isShowing);
		Game.Do("wait 1");
		Assert.True(gp.summaryPanel.isShowing);
		int kills = gp.mGeneral.kill;
		Assert.True(kills > 10 && ManagerGeneral.gold > 100);
		// Each number must appear as a whole GUI text.
		foreach (int n in new[] { kills, 0, gp.mGeneral.goldCollectedToday }) Assert.Contains(EngineHost.Gui, g => g.text == n.ToString());
		Assert.Equal(kills, ManagerGeneral.killRecord);
		Assert.Equal(kills, PlayerPrefs.GetInt("killRecord"));
		float hp = gp.barrier.hp;
		int gold = ManagerGeneral.gold;
		Assert.True(hp < 100f);

		Game.TapControl("ButtonAwesome");
		Game.Do("wait 0.5");
		Assert.Equal(ManagerGeneral.Phase.Levelup, gp.mGeneral.phase);
		Assert.Empty(gp.zombieList);
		// Same save, so the next day, the gold and the barrier's hp must have been stored before
		// the return to level-up.
		Game.Restart("SceneGameplay");
		Assert.Equal(2, GP.mGeneral.day);
		Assert.Equal(gold, ManagerGeneral.gold);
		Assert.Equal(hp, GP.barrier.hp);
		Game.NoErrors();
	}

	[Fact]
	public void GameOverWhenAZombieReachesTheBunkersAndQuitGoesToTheMenu()
	{
		// With the barrier at 0 hp nothing stops the zombies; up to 1500 frames are allowed for
		// one to reach the bunkers.
		Combat(("day", 1), ("barrier", 0f));
		var gp = GP;
		for (int i = 0; i < 1500 && !gp.isGameOver; i++) EngineHost.Step();
		Assert.True(gp.isGameOver);
		Assert.False(gp.isSpawning);
		Game.Do("wait 0.5");
		Assert.True(ShowsText("Congratulations! \nYou killed 0 zombies and survived 1 days."));
		int bullets = gp.bunkerMe.gun.GetComponent<Gun>().numBullet;
		HoldFire(0.5f);
		// After game over, holding fire spends no rounds.
		Assert.Equal(bullets, gp.bunkerMe.gun.GetComponent<Gun>().numBullet);

		Game.TapControl("ButtonQuit");
		Game.Do("wait 0.5");
		Assert.Equal("SceneMain", EngineHost.SceneName);
		Game.NoErrors();
	}

	[Fact]
	public void NewZombieTypeCardPausesSpawningUntilGotIt()
	{
		Combat(("day", 5));
		var gp = GP;
		for (int i = 0; i < 900 && !gp.isPaused; i++) EngineHost.Step();
		ZombieDog zombie = gp.zombieOnPanel;
		Assert.Equal(gp.panelZombie.transform, zombie.transform.parent);
		// The card shows either the dog or the bomber; its name decides which shown-flag must now
		// be saved.
		string key = zombie.name == "ZombieDog(Clone)" ? "IsZombieDogShown" : "IsZombieBomberShown";
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		int count = gp.zombieList.Count;
		Game.Do("wait 8");
		Assert.True(ShowsText("New zombie: the " + (key == "IsZombieDogShown" ? "zombie dog" : "bomber")));
		// While the card is up no new zombie joins the list.
		Assert.Equal(count, gp.zombieList.Count);

		Game.TapControl("ButtonGotIt");
		Assert.False(gp.isPaused);
		Game.Do("wait 1");
		// After GotIt the card's zombie leaves the panel and walks again.
		Assert.Null(zombie.transform.parent);
		Assert.True(zombie.enabled);
		Game.Do("wait 6");
		Assert.True(gp.zombieList.Count > count);
		Game.NoErrors();
	}

	[Fact]
	public void FirstCombatDayShowsTheHintsUntilTheFirstGrenade()
	{
		// No Save here, so the tutorial flags are unset and the hints show without pressing Start.
		Game.Start("SceneGameplay");
		Game.Do("wait 1.5");
		Assert.True(Game.Shows("TutorialPanel"));
		Assert.NotNull(GameObject.Find("FingerSwipe"));
		Assert.NotNull(GameObject.Find("Finger3"));
		Game.Do("drag 1200 300 1200 400");
		// A swipe alone leaves the hints up; only the grenade's double tap below ends them.
		Assert.True(Game.Shows("TutorialPanel"));

		TapWorld(-2f, -1.5f);
		TapWorld(-2f, -1.5f);
		Game.Do("wait 0.5");
		Assert.False(Game.Shows("TutorialPanel"));
		Assert.Null(GameObject.Find("FingerSwipe"));
		Assert.Null(GameObject.Find("Finger3"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialGameplayDone"));
		Game.NoErrors();
	}
}
