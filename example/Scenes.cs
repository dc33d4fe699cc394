using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two scenes the code loads by name, built as the engine's scene files would: every object the
/// scripts look up by name, and every field the inspector would set. Objects are created in the
/// order their Awakes must run.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("SceneMain", BuildMain);
		EngineHost.RegisterScene("SceneGameplay", BuildGameplay);
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static AudioSource Audio(string name, Transform parent)
	{
		return Add<AudioSource>(name, parent);
	}

	static SpriteRenderer Sprite(GameObject go, string art, float scale = 1f)
	{
		var sr = go.AddComponent<SpriteRenderer>();
		sr.sprite = Resources.Load<Sprite>(art);
		go.transform.localScale = new Vector3(scale, scale, 1);
		return sr;
	}

	/// <summary>
	/// A bunker's gun barrel with its muzzle flash, and the bullet whose tracer starts at the barrel,
	/// where the aim display turns, so the shot follows the aim line.
	/// </summary>
	static void BunkerGun(Bunker bunker)
	{
		float x = bunker.transform.position.x - 0.33f, y = bunker.transform.position.y + 0.13f;
		var gunBarrel = Obj("GunBarrel", bunker.transform, x, y, -0.5f);
		gunBarrel.AddComponent<SpriteRenderer>();
		var barrel = gunBarrel.AddComponent<GunBarrel>();
		bunker.gunBarrel = gunBarrel.transform;
		var gunFire = Obj("GunFire", gunBarrel.transform, x - 0.4f, y, -0.6f);
		gunFire.AddComponent<SpriteRenderer>();
		gunFire.transform.localScale = new Vector3(0.4f, 0.3f, 1f);
		gunFire.AddComponent<GunFire>();
		barrel.gunFire = gunFire.transform;

		var bullet = Obj("Bullet", bunker.transform, x, y, -0.6f);
		bullet.AddComponent<SpriteRenderer>();
		bullet.transform.localScale = new Vector3(1f, 0.05f, 1f);
		bullet.AddComponent<Bullet>().soundHitFlesh = Audio("AudioHitFlesh", bullet.transform);
		bunker.bullet = bullet.transform;
	}

	static void Camera()
	{
		var cam = Add<Camera>("Main Camera", null, 0, 0, -10);
		cam.orthographicSize = 5f;
	}

	static void BuildMain()
	{
		Camera();
		var resume = Add<ButtonResume>("ButtonResume");
		var newGame = Add<ButtonNewGame>("ButtonNewGame");
		var rate = Add<ButtonRate>("ButtonRate");
		var music = Add<ButtonMusic>("ButtonMusic");
		var loadPanel = Add<LoadPanel>("LoadPanel");
		var warning = Add<WarningDeletePanel>("WarningDeletePanel");
		var loading = Add<Loading>("LoadingSign");

		var go = Obj("ManagerMain");
		var m = go.AddComponent<ManagerMain>();
		m.audioClick = Audio("AudioClick", go.transform);
		m.audioBG = Audio("AudioBG", go.transform);
		m.audioRoar = Audio("AudioRoar", go.transform);
		m.zombieAudioList = new List<AudioSource> { Audio("AudioZombie1", go.transform), Audio("AudioZombie2", go.transform), Audio("AudioZombie3", go.transform) };
		m.loadPanel = loadPanel;
		m.warningPanel = warning;
		m.loadingSign = loading.transform;
		m.buttonNewGame = newGame;
		m.buttonRate = rate;
		m.buttonResume = resume;
		m.buttonMusic = music;
		loadPanel.audioClick = m.audioClick;
		warning.audioClick = m.audioClick;
	}
}
