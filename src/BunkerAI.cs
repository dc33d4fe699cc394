using UnityEngine;

/// <summary>
/// A fellow bunker site: empty until built, then it shoots by itself at the nearest zombie and
/// throws its grenade; its engineer repairs the barrier during combat.
/// </summary>
public class BunkerAI : Bunker {

	public Transform thumbConstruct, thumbTraining, thumbHeadShot, thumbPierce, thumbFastReload, thumbAIRepair;

	public float t0Grenade;
	public float intervalGrenade;

	public override void Awake () {
		base.Awake ();
		// Tap area in world units, centred on the transform and taken once, as BunkerMe's.
		rect = new Rect(transform.position.x - gameObject.renderer.bounds.size.x / 2,
			transform.position.y - gameObject.renderer.bounds.size.y / 2,
				gameObject.renderer.bounds.size.x,
					gameObject.renderer.bounds.size.y);

		t0Grenade = Time.time;
		// A fellow bunker throws its grenade every 9 seconds.
		intervalGrenade = 9;
	}

	public override void Start () {
		base.Start ();
		// num is set by ManagerLevelup.Awake, so the stored flag can only be read from here on.
		if (PlayerPrefs.GetInt(num + "constructed", 0) == 1) {
			isConstructed = true;
			InitializeThumbsBunker();
		}
		else {
			InitializeThumbsBunkerEmpty();
		}
	}

	public override void Update () {
		base.Update ();
		// Taps count in the level-up phase outside a tutorial, and in the tutorial at step 13 on an
		// empty site, where selecting it is the expected action.
		if ((mLevelup.mGeneral.phase == ManagerGeneral.Phase.Levelup && !mLevelup.isInTutorial) ||
			(mLevelup.isInTutorial && mLevelup.iTutStep == 13 && !isConstructed)) {
			if (Input.GetMouseButtonDown(0)) {
				Vector3 mousePos = Input.mousePosition;
				Vector2 inputVector = new Vector2(BunkerMe.CastRayToWorld(mousePos).x, BunkerMe.CastRayToWorld(mousePos).y);
				if (rect.Contains(inputVector)) {
					OnSelect();
					if (mLevelup.isInTutorial) {
						mLevelup.LoadNextTutDelayed();
					}
				}
			}
		}

		if (mLevelup.mGeneral.phase == ManagerGeneral.Phase.Gameplay && isConstructed && !mLevelup.mGeneral.mGameplay.isPaused) {
			UpdateCombat();
		}

		UpdateEngineer();
	}

	/// <summary>
	/// Fires at the nearest living zombie whenever the gun is ready and the zombie is within its
	/// range, and throws the grenade at it every intervalGrenade seconds.
	/// </summary>
	void UpdateCombat () {
		ManagerGameplay mGameplay = mLevelup.mGeneral.mGameplay;

		ZombieDog target = null;
		float distanceMin = 0;
		foreach (ZombieDog zombie in mGameplay.zombieList) {
			if (mGameplay.IsLiving(zombie)) {
				float distance = Vector2.Distance(bullet.position, zombie.transform.position);
				if (target == null || distance < distanceMin) {
					target = zombie;
					distanceMin = distance;
				}
			}
		}

		if (target == null) {
			return;
		}

		Gun g = gun.GetComponent<Gun>();
		if (distanceMin <= g.range && !g.isReloading && !g.isReloadingMag) {
			Vector3 d = target.transform.position - bullet.position;
			mGameplay.Shoot(this, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg);
		}

		if (Time.time - t0Grenade > intervalGrenade) {
			mGameplay.ThrowGrenade(this, new Vector2(target.transform.position.x, target.transform.position.y));
			t0Grenade = Time.time;
		}
	}

	/// <summary>
	/// The barrier repairs while any built fellow bunker has its engineer recruited, in the combat
	/// phase and below hpMax. Every fellow bunker works out the same answer.
	/// </summary>
	void UpdateEngineer () {
		Barrier barrier = mLevelup.mGeneral.mGameplay.barrier;
		bool isEngineerWorking = false;
		if (mLevelup.mGeneral.phase == ManagerGeneral.Phase.Gameplay && barrier.hp < barrier.hpMax) {
			foreach (Bunker b in mLevelup.bunkerList) {
				BunkerAI bunkerAI = b as BunkerAI;
				if (bunkerAI != null && bunkerAI.isConstructed && bunkerAI.thumbAIRepair.GetComponent<ThumbAIRepair>().isObtained == 1) {
					isEngineerWorking = true;
				}
			}
		}
		barrier.isRepairing = isEngineerWorking;
		// The spanner shows only while it turns.
		if (barrier.spanner.gameObject.activeSelf != isEngineerWorking) {
			barrier.spanner.gameObject.SetActive(isEngineerWorking);
		}
	}

	public override void OnSelect () {
		base.OnSelect ();
		ToggleThumbs();
	}

	/// <summary>
	/// Called by ThumbConstruct.OnObtain: the site is built for good and offers its full list.
	/// </summary>
	public override void OnConstruction () {
		base.OnConstruction ();
		PlayerPrefs.SetInt(num + "constructed", 1);
		PlayerPrefs.Save();
		audioBuild.Play();
		InitializeThumbsBunker();
	}

	/// <summary>
	/// An empty site offers only the construction.
	/// </summary>
	public override void InitializeThumbsBunkerEmpty () {
		base.InitializeThumbsBunkerEmpty ();
		thumbsPri.RemoveRange(0, thumbsPri.Count);

		thumbConstruct = Instantiate(mLevelup.thumbConstruct) as Transform;
		thumbConstruct.GetComponent<Thumb>().bunker = this;
		thumbsPri.Add(thumbConstruct);
	}

	/// <summary>
	/// The same guns and grenades as the main bunker, the training a fellow squad can take (head
	/// shot, pierce, fast reload) and the engineer; a gun and a grenade are equipped by the end.
	/// </summary>
	public override void InitializeThumbsBunker () {
		base.InitializeThumbsBunker ();
		thumbsPri.RemoveRange(0, thumbsPri.Count);

		InitializeThumbsGunGrenade();

		// thumb training
		thumbTraining = Instantiate(mLevelup.thumbTraining) as Transform;
		thumbTraining.GetComponent<Thumb>().bunker = this;

		// thumb skill head shot
		thumbHeadShot = Instantiate(mLevelup.thumbHeadShot) as Transform;
		thumbHeadShot.GetComponent<Thumb>().bunker = this;

		// thumb skill pierce
		thumbPierce = Instantiate(mLevelup.thumbPierce) as Transform;
		thumbPierce.GetComponent<Thumb>().bunker = this;

		// thumb skill fast reload
		thumbFastReload = Instantiate(mLevelup.thumbFastReload) as Transform;
		thumbFastReload.GetComponent<Thumb>().bunker = this;

		// thumb engineer
		thumbAIRepair = Instantiate(mLevelup.thumbAIRepair) as Transform;
		thumbAIRepair.GetComponent<Thumb>().bunker = this;

		thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbHeadShot);
		thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbPierce);
		thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbFastReload);

		thumbsPri.Add(thumbWeaponUpgrade);
		thumbsPri.Add(thumbGrenadeUpgrade);
		thumbsPri.Add(thumbTraining);
		thumbsPri.Add(thumbAIRepair);

		LoadGunGrenade();
	}

	public override void OnEquipGun (ThumbGun thumbGun) {
		base.OnEquipGun (thumbGun);
		gun = thumbGun.gun;
		// Saved at once as BunkerMe does; the aim display is the main bunker's and is left alone.
		PlayerPrefs.SetString(num + "equiped", thumbGun.gun.GetComponent<Gun>().name);
		PlayerPrefs.Save();
	}

	public override void OnEquipGrenade (ThumbGrenade thumbGrenade) {
		base.OnEquipGrenade (thumbGrenade);
		grenade = thumbGrenade.grenade;
		PlayerPrefs.SetString(num + "grenade equiped", thumbGrenade.grenade.GetComponent<Grenade>().name);
		PlayerPrefs.Save();
	}
}
