using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The combat part of SceneGameplay: the zombie and effect prefabs, the fire button, and the panels and hints of the combat day. Zombies walk in
	/// from the left edge (x -9.5, y from -4.5 to 0.5) to the barrier at x 2.27.
	/// </summary>
	static void BuildCombat(ManagerGameplay mGameplay)
	{
		// zombies: the walker of the first days and the three types later days add
		Transform walker = ZombiePref("Zombie", 1f, 3f, 1.6f, 0f);
		mGameplay.zombieDogPref = ZombiePref("ZombieDog", 2f, 2f, 0.8f, 0f);
		mGameplay.zombieBomberPref = ZombiePref("ZombieBomber", 0.8f, 4f, 1.6f, 0f);
		mGameplay.zombieShieldPref = ZombiePref("ZombieShield", 0.7f, 3f, 1.6f, 6f);
		mGameplay.zombiePrefs.Add(walker);

		// gold and effects
		var gold = Obj("GoldDrop", null, 0f, 0f, -0.5f);
		Sprite(gold, "GoldCoinLarge", 0.4f);
		gold.AddComponent<GoldDrop>().audioCollect = Audio("AudioCollect", gold.transform);
		mGameplay.goldDropPref = EngineHost.MakePrefab(gold.transform);

		var explosion = Obj("Explosion", null, 0f, 0f, -1f);
		Sprite(explosion, "Smoke", 1.5f);
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<Explosion>();
		mGameplay.explosionPref = EngineHost.MakePrefab(explosion.transform);

		var explosionArty = Obj("ExplosionArty", null, 0f, 0f, -1f);
		Sprite(explosionArty, "Smoke", 3f);
		explosionArty.AddComponent<AudioSource>();
		explosionArty.AddComponent<ExplosionBig>();
		mGameplay.explosionArtyPref = EngineHost.MakePrefab(explosionArty.transform);

		mGameplay.smokePref = EffectPref<Smoke>("Smoke", "Smoke", 0.5f);
		mGameplay.mudPref = EffectPref<Mud>("Mud", null, 0.2f);
		mGameplay.burntMarkPref = EffectPref<BurntMark>("BurntMark", null, 1.5f);
		mGameplay.bloodTrailPref = EffectPref<BloodTrail>("BloodTrail", null, 0.1f);
		mGameplay.bloodShootPref = EffectPref<BloodShoot>("BloodShoot", null, 0.2f);
		mGameplay.bloodDropPref = EffectPref<BloodDrop>("BloodDrop", null, 0.2f);
		mGameplay.bulletInGroundPref = EffectPref<BulletInGround>("BulletInGround", null, 0.2f);
		mGameplay.metalSplashPref = EffectPref<MetalSplash>("MetalSplash", null, 0.3f);
		mGameplay.shellPref = EffectPref<Shell>("Shell", null, 0.1f);

		var arty = Add<ArtyFall>("ArtyFall");
		arty.artyFire = Audio("AudioArtyFire", arty.transform);
		arty.artyBlast = Audio("AudioArtyBlast", arty.transform);
		mGameplay.artyFallPref = EngineHost.MakePrefab(arty.transform);

		mGameplay.audioBloodSplatter = Audio("AudioBloodSplatter", mGameplay.transform);

		// the fire button, left of the artillery button, with a row of bullet icons above it
		var buttonFireGO = Obj("ButtonFire", null, 6.2f, -4f, -1f);
		Shape(buttonFireGO, 1.3f);
		var buttonFire = buttonFireGO.AddComponent<ButtonFire>();
		buttonFire.bullets = new List<Transform>();
		for (int i = 0; i < 18; i++)
		{
			var icon = Obj("BulletIcon" + i, buttonFireGO.transform, 3.9f + i * 0.28f, -3.1f, -1f);
			Shape(icon, 0.2f);
			buttonFire.bullets.Add(icon.transform);
		}
		var buttonEffect = Obj("ButtonEffect", buttonFireGO.transform, 6.2f, -4f, -1.1f);
		Shape(buttonEffect, 1.3f);
		buttonEffect.AddComponent<ButtonEffect>();
		buttonFire.buttonEffect = buttonEffect.transform;
		buttonFire.audioReload = Audio("AudioReload", buttonFireGO.transform);
		mGameplay.buttonFire = buttonFire;

		// panels of the combat day
		AudioSource audioClick = mGameplay.mGeneral.quitPanel.audioClick;
		mGameplay.summaryPanel = Add<SummaryPanel>("SummaryPanel");
		mGameplay.summaryPanel.audioClick = audioClick;
		mGameplay.summaryPanel.audioAppear = Audio("AudioAppear", mGameplay.summaryPanel.transform);
		mGameplay.gameOverSharePanel = Add<GameOverSharePanel>("GameOverSharePanel");
		mGameplay.gameOverSharePanel.audioClick = audioClick;
		mGameplay.panelZombie = Add<PanelZombie>("PanelZombie");
		mGameplay.panelZombie.audioClick = audioClick;
		mGameplay.tutorialPanel = Add<TutorialPanel>("TutorialPanel");
		mGameplay.tutorialPanel.audioClick = audioClick;

		// the tutorial's hints wait inactive: a finger swiping down beside the own bunker and one
		// double-tapping the field
		var fingerSwipe = Obj("FingerSwipe", null, 7.5f, 0f, -1f);
		Shape(fingerSwipe, 0.6f);
		fingerSwipe.AddComponent<Finger>();
		fingerSwipe.SetActive(false);
		mGameplay.finger = fingerSwipe.transform;

		var finger3 = Obj("Finger3", null, -2f, -1.5f, -1f);
		Shape(finger3, 0.6f);
		finger3.AddComponent<Finger3>();
		var finger3Tap = Obj("Finger3Tap", finger3.transform, -2f, -1.5f, -1f);
		Shape(finger3Tap, 0.3f);
		finger3Tap.SetActive(false);
		finger3.SetActive(false);
		mGameplay.finger3 = finger3.transform;
	}

	/// <summary>
	/// A zombie prefab at the origin: its body parts in ZombieDog.PartName order (torso, four legs,
	/// head), each a BodyPart with a sprite, spread over its height.
	/// </summary>
	static Transform ZombiePref(string name, float speed, float hp, float height, float hpShield)
	{
		var go = Obj(name, null, 0f, 0f, -0.2f);
		go.AddComponent<Animation>();
		var zombie = go.AddComponent<ZombieDog>();
		zombie.speed = speed;
		zombie.hp = hp;
		zombie.height = height;
		zombie.hpShield = hpShield;
		zombie.audioBloodSplatterHead = Audio("AudioBloodSplatterHead", go.transform);
		zombie.bodyParts = new List<Transform>
		{
			BodyPartPref("Torso", go.transform, 0f, 0f, 0.4f * height),
			BodyPartPref("LegFrontL", go.transform, -0.1f, -0.35f * height, 0.3f * height),
			BodyPartPref("LegFrontR", go.transform, 0.1f, -0.35f * height, 0.3f * height),
			BodyPartPref("LegRearL", go.transform, -0.15f, -0.35f * height, 0.3f * height),
			BodyPartPref("LegRearR", go.transform, 0.15f, -0.35f * height, 0.3f * height),
			BodyPartPref("Head", go.transform, 0f, 0.4f * height, 0.2f * height),
		};
		return EngineHost.MakePrefab(go.transform);
	}

	static Transform BodyPartPref(string name, Transform zombie, float x, float y, float size)
	{
		var part = Obj(name, zombie, x, y, -0.2f);
		Shape(part, size);
		part.AddComponent<BodyPart>();
		return part.transform;
	}

	static Transform EffectPref<T>(string name, string art, float scale) where T : Component, new()
	{
		var go = Obj(name, null, 0f, 0f, -0.8f);
		if (art != null) Sprite(go, art, scale);
		else Shape(go, scale);
		go.AddComponent<T>();
		return EngineHost.MakePrefab(go.transform);
	}

	/// <summary>A sprite renderer with no art of its own (the shapes are placeholders anyway).</summary>
	static SpriteRenderer Shape(GameObject go, float scale)
	{
		var sr = go.AddComponent<SpriteRenderer>();
		go.transform.localScale = new Vector3(scale, scale, 1);
		return sr;
	}
}
