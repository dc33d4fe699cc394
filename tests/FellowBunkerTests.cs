using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The fellow bunkers of SceneGameplay, one test per job, through the scene the start builds.</summary>
public class FellowBunkerTests
{
	static ManagerLevelup Levelup { get { return Game.Find<ManagerLevelup>("ManagerLevelup"); } }
	static ManagerGameplay GP { get { return Game.Find<ManagerGameplay>("ManagerGameplay"); } }
	/// <summary>The site the day-2 tutorial's finger points at (world 6.17, -1.44), bunker number 1.</summary>
	static BunkerAI Site { get { return Game.Find<BunkerAI>("BunkerAI1"); } }

	static readonly (string, object)[] pastTutorials = { ("IsTutorialBuyGunDone", 1), ("IsTutorialConstructBunkerDone", 1), ("IsTutorialGameplayDone", 1) };

	/// <summary>A grenade in flight (the scene's grenades are prefabs until thrown).</summary>
	static bool Grenade() { return EngineHost.Objects.Any(o => o.GetComponent<Grenade>() != null && o.GetComponent<Grenade>().isInitialized); }

	static void TapSite() { Game.Do("tap 1157 495"); Game.Do("wait 0.6"); }
	static void Tap(string art) { Game.TapControl(art); Game.Do("wait 0.6"); }

	[Fact]
	public void BuildingASiteLastsToTheNextStartAndTheDay2TutorialSeesIt()
	{
		Game.Start("SceneGameplay", ("day", 3), ("gold", 500));
		// no two bunkers' tap areas overlap, so a tap selects one bunker
		System.Func<Rect, Rect, bool> overlap = (a, b) => a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		Assert.All(Levelup.bunkerList, a => Assert.Single(Levelup.bunkerList, b => overlap(a.rect, b.rect)));
		TapSite();
		Assert.True(Game.Shows("ThumbConstruct") && !Game.Shows("ThumbUpgrade"));
		Tap("ThumbConstruct");
		Tap("ButtonBuy");
		Assert.Equal(250, ManagerGeneral.gold);
		Assert.True(Site.isConstructed && Site.audioBuild.isPlaying);
		Assert.False(Game.Find<BunkerAI>("BunkerAI2").isConstructed);
		TapSite();
		Assert.True(Game.Shows("ThumbUpgrade") && Game.Shows("ThumbGrenadeUpgrade") && Game.Shows("ThumbTraining") && Game.Shows("ThumbAIRepair"));

		PlayerPrefs.SetInt("day", 2);
		Game.Restart("SceneGameplay");
		Game.Do("wait 0.5");
		Assert.True(Site.isConstructed);
		Assert.False(Levelup.isInTutorial);
		Game.NoErrors();
	}

	[Fact]
	public void Day2TutorialGivesGoldAndLeadsToBuildingASite()
	{
		Game.Start("SceneGameplay", ("day", 2), ("gold", 0), ("IsTutorialBuyGunDone", 1));
		Game.Do("wait 0.2");
		Assert.Equal(11, Levelup.iTutStep);
		Assert.Equal(375, ManagerGeneral.gold);
		Game.Do("press ButtonMessageBox");
		// before step 13 the site does not answer
		TapSite();
		Assert.False(Game.Find<ScrollView>("ScrollView1").isShowing);
		Game.Do("press ButtonMessageBox");
		Assert.Equal(13, Levelup.iTutStep);
		Assert.Equal(Site.transform.position.x, Levelup.finger.position.x);
		Assert.Equal(Site.transform.position.y, Levelup.finger.GetComponent<Finger2>().yOrigin);
		TapSite();
		Assert.Equal(14, Levelup.iTutStep);
		Tap("ThumbConstruct");
		Assert.Equal(15, Levelup.iTutStep);
		Tap("ButtonBuy");
		Assert.Equal(16, Levelup.iTutStep);
		Assert.True(Site.isConstructed);
		Assert.Equal(125, ManagerGeneral.gold);
		Assert.False(Levelup.isInTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialConstructBunkerDone"));
		Game.NoErrors();
	}

	[Fact]
	public void AGunAndAHeadShotLevelAreSavedUnderTheSitesNumber()
	{
		Game.Start("SceneGameplay", ("day", 3), ("gold", 1000), ("1constructed", 1));
		var aim = GP.aimDisplay.GetComponent<AimDisplay>();
		TapSite();
		Tap("ThumbUpgrade");
		Tap("ThumbGunZhongZheng");
		Tap("ButtonBuy");
		Assert.Equal(740, ManagerGeneral.gold);
		Assert.Equal("Han Yang Type 88", Site.gun.GetComponent<Gun>().name);
		Assert.Equal(1, PlayerPrefs.GetInt("1Han Yang Type 88"));
		Assert.Equal("Han Yang Type 88", PlayerPrefs.GetString("1equiped"));
		// the main bunker's gun, save and aim display stay as they were
		Assert.Equal("Nambu T-14", PlayerPrefs.GetString("0equiped"));
		Assert.Equal(0, PlayerPrefs.GetInt("0Han Yang Type 88"));
		Assert.Equal(11f, aim.length);
		Tap("ThumbTraining");
		Assert.True(Game.Shows("ThumbHeadShot") && Game.Shows("ThumbPierce") && Game.Shows("ThumbReload") && !Game.Shows("ThumbCritical"));
		Tap("ThumbHeadShot");
		Tap("ButtonBuy");
		Assert.Equal(690, ManagerGeneral.gold);
		var headShot = Site.thumbHeadShot.GetComponent<ThumbHeadShot>();
		Assert.Equal(1, PlayerPrefs.GetInt("1" + headShot.name));

		Game.Restart("SceneGameplay");
		Game.Do("wait 0.2");
		Assert.Equal("Han Yang Type 88", Site.gun.GetComponent<Gun>().name);
		Assert.Equal(1, Site.thumbHeadShot.GetComponent<ThumbHeadShot>().level);
		Assert.Equal("Nambu T-14", GP.bunkerMe.gun.GetComponent<Gun>().name);
		Game.NoErrors();
	}

	[Fact]
	public void InCombatItShootsTheNearestZombieByItselfAndThrowsItsFirstGrenade9SecondsIntoTheDay()
	{
		// a rifle that kills a day-2 walker with one shot, so the kill is the shot's
		Game.Start("SceneGameplay", pastTutorials.Concat(new (string, object)[] { ("day", 1), ("1constructed", 1), ("1Han Yang Type 88", 1), ("1equiped", "Han Yang Type 88") }).ToArray());
		// a while in the shop first: the grenade clock starts with the day
		Game.Do("wait 12");
		float t0 = Time.time;
		Game.Do("press ButtonStart");
		var gp = GP;
		var gun = Site.gun.GetComponent<Gun>();
		for (int i = 0; i < 3000 && gp.mGeneral.kill == 0; i++) { EngineHost.Step(); Assert.False(Grenade()); }
		Assert.Equal(1, gp.mGeneral.kill);
		Assert.True(gun.isReloadingMag && Site.bullet.GetComponent<Bullet>().isVisible);
		Assert.DoesNotContain(EngineHost.Objects, o => o.name == "Explosion(Clone)");
		// the one it killed was the nearest, in range
		Vector3 p = Site.bullet.position;
		ZombieDog dead = gp.zombieList.Single(z => !gp.IsLiving(z));
		float distance = Vector2.Distance(p, dead.transform.position);
		Assert.True(distance <= gun.range);
		Assert.All(gp.zombieList.Where(z => gp.IsLiving(z)), z => Assert.True(Vector2.Distance(p, z.transform.position) > distance));
		// its first grenade flies 9 s into the day, not before
		while (Time.time - t0 < 8.95f) { EngineHost.Step(); Assert.False(Grenade()); }
		Game.Do("wait 0.2");
		Assert.True(Grenade());
		Game.NoErrors();
	}

	[Fact]
	public void TheEngineerRepairsTheBarrierInCombatUpToFull()
	{
		Game.Start("SceneGameplay", pastTutorials.Concat(new (string, object)[] { ("day", 1), ("gold", 500), ("barrier", 90f), ("1constructed", 1) }).ToArray());
		TapSite();
		// the engineer is the fourth thumb, below the list's edge: drag the list up beside the thumbs
		Game.Do("drag 1036 700 1036 590");
		Tap("ThumbAIRepair");
		Tap("ButtonBuy");
		Assert.Equal(100, ManagerGeneral.gold);
		Game.Do("wait 1");
		var barrier = GP.barrier;
		// not in the level-up phase
		Assert.Equal(90f, barrier.hp);
		Assert.False(barrier.isRepairing || barrier.spanner.gameObject.activeSelf);
		Game.Do("press ButtonStart");
		Game.Do("wait 1");
		Assert.True(barrier.isRepairing && barrier.spanner.gameObject.activeSelf);
		Assert.InRange(barrier.hp, 91f, 93f);
		Game.Do("wait 5");
		Assert.Equal(100f, barrier.hp);
		Assert.False(barrier.isRepairing || barrier.spanner.gameObject.activeSelf);
		Game.NoErrors();
	}
}
