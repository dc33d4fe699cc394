using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the combat phase of a day, between ManagerGeneral.ChangePhase(Gameplay) and the summary's
/// return to the level-up phase.
/// </summary>
public class ManagerGameplay : MonoBehaviour {

	public ManagerGeneral mGeneral;
	public Barrier barrier;
	public BunkerMe bunkerMe;
	public Transform aimDisplay;
	public InputGP inputGP;

	public List<Transform> zombiePrefs;
	public Transform zombieShieldPref;
	public Transform zombieDogPref;
	public Transform zombieBomberPref;
	public List<ZombieDog> zombieList;
	public float tTillNextZombieAverage;
	public float tTillNextZombie;
	public float t0Zombie;
	public float zSpeedAverage;
	public float hpScale;
	public float xSpawn;
	public float yFieldMin;
	public float yFieldMax;

	public float t0Day;
	public float lengthDay;
	public bool isSpawning;
	public bool isDayEnded;
	public bool isGameOver;
	public bool isInTutorial;
	public int numArtyToday;

	public Transform goldDropPref;
	public List<Transform> goldList;
	public Transform explosionPref;
	public Transform explosionArtyPref;
	public Transform smokePref;
	public Transform mudPref;
	public Transform burntMarkPref;
	public Transform bloodTrailPref;
	public List<Transform> bloodTrailList;
	public Transform bloodShootPref;
	public Transform bloodDropPref;
	public Transform bulletInGroundPref;
	public Transform metalSplashPref;
	public Transform shellPref;
	public Transform artyFallPref;

	public ButtonFire buttonFire;
	public SummaryPanel summaryPanel;
	public GameOverSharePanel gameOverSharePanel;
	public PanelZombie panelZombie;
	public TutorialPanel tutorialPanel;
	public Transform finger;
	public Transform finger3;
	public ZombieDog zombieOnPanel;

	public AudioSource audioBloodSplatter;

	public int numFlyingBody;
	public bool isShowingAd;
	public bool isPaused;
	public GUIStyle styleMask;

	public bool isShaking;
	public float t0Shake;
	public float lengthShake;
	public Vector3 pCamera;

	public void AddNumFlyingBody(){
		// Each flying part counts for the two seconds of its flight (BodyPart.tLength).
		numFlyingBody++;
		Invoke("SubtractNumFlyingBody", 2f);
	}

	public void SubtractNumFlyingBody(){
		numFlyingBody--;
	}

	/// <summary>
	/// Trails come from a pool: a free one (not in use) is reused, and a new one is instantiated only
	/// when none is free.
	/// </summary>
	public void GenerateTrail(Vector3 p, float angle){
		foreach(Transform trail in bloodTrailList){
			if(!trail.GetComponent<BloodTrail>().isInUse){
				trail.gameObject.SetActive(true);
				trail.GetComponent<BloodTrail>().Initialize(p, angle);
				return;
			}
		}

		Transform newTrail = Instantiate(bloodTrailPref) as Transform;
		newTrail.GetComponent<BloodTrail>().Initialize(p, angle);
		bloodTrailList.Add(newTrail);
	}

	public void OnShakeCamera(){
		// The resting place is taken only when no shake runs, so overlapping shakes still end there.
		if(!isShaking){
			pCamera = Camera.main.transform.position;
		}
		isShaking = true;
		t0Shake = Time.time;
	}

	/// <summary>
	/// Hurts each living zombie within radius of p, blowing it apart (1) half of the time.
	/// </summary>
	public void ExplosionZombieDetection(Vector2 p, float damage, float radius){
		foreach(ZombieDog zombie in zombieList.ToArray()){
			if(IsLiving(zombie) && Vector2.Distance(p, new Vector2(zombie.transform.position.x, zombie.transform.position.y)) <= radius){
				if(Random.Range(0f, 1f) < 0.5f){
					zombie.OnShot(damage, 1f);
				}
				else{
					zombie.OnShot(damage, 0f);
				}
			}
		}
	}

	public void Awake(){
		styleMask = new GUIStyle();
		styleMask.normal.background = Resources.Load("Mask") as Texture2D;

		zombieList = new List<ZombieDog>();
		goldList = new List<Transform>();
		bloodTrailList = new List<Transform>();

		// Zombies come in just past the left edge, at a height inside the field the barrier guards.
		xSpawn = -9.5f;
		yFieldMin = -4.5f;
		yFieldMax = 0.5f;
		lengthDay = 60f;
		lengthShake = 0.4f;

		isSpawning = false;
		isDayEnded = false;
		isGameOver = false;
		isInTutorial = false;
		isShaking = false;
	}

	public void Update(){
		// Destroyed zombies and drops leave the lists.
		for(int i = zombieList.Count - 1; i >= 0; i--){
			if(zombieList[i] == null){
				zombieList.RemoveAt(i);
			}
		}
		for(int i = goldList.Count - 1; i >= 0; i--){
			if(goldList[i] == null){
				goldList.RemoveAt(i);
			}
		}

		// While paused the day's clock stands still, so no zombie spawns and none is owed after.
		if(isPaused){
			t0Day += Time.deltaTime;
			t0Zombie += Time.deltaTime;
		}
		else if(isSpawning){
			if(Time.time - t0Day > lengthDay){
				isSpawning = false;
			}
			else if(Time.time - t0Zombie > tTillNextZombie){
				SpawnZombie();
			}
		}

		foreach(ZombieDog zombie in zombieList){
			if(!isGameOver && IsLiving(zombie) && zombie.transform.position.x >= bunkerMe.transform.position.x){
				OnGameOver();
			}
		}

		if(!isSpawning && !isDayEnded && !isGameOver && !IsAnyZombieLiving()){
			OnDayEnd();
		}

		// The coin man collects every drop without a tap.
		if(bunkerMe.thumbCoin.GetComponent<ThumbCoin>().isObtained == 1){
			foreach(Transform gold in goldList.ToArray()){
				if(!gold.GetComponent<GoldDrop>().isCollected){
					CollectGold(gold.GetComponent<GoldDrop>());
				}
			}
		}

		if(isShaking){
			if(Time.time - t0Shake > lengthShake){
				isShaking = false;
				Camera.main.transform.position = pCamera;
			}
			else{
				Camera.main.transform.position = pCamera + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f);
			}
		}
	}

	public void ShowAd(){
		if(ManagerGeneral.isIAPAdBlock){
			return;
		}
		isShowingAd = true;
		mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled = true;
		WP8CallBack.CreateAd(string.Empty);
	}

	public void HideAd(){
		isShowingAd = false;
		mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled = false;
		WP8CallBack.HideAd(string.Empty);
	}

	/// <summary>
	/// A random entry of zombiePrefs at the left edge; its prefab's speed and hp are scaled by the
	/// day's values. The first dog, bomber or shield zombie of a save rides in on PanelZombie.
	/// </summary>
	public void SpawnZombie(){
		Transform zombiePref = zombiePrefs[Random.Range(0, zombiePrefs.Count)];
		Transform zombieTrans = Instantiate(zombiePref) as Transform;
		zombieTrans.position = new Vector3(xSpawn, Random.Range(yFieldMin, yFieldMax), zombiePref.position.z);

		ZombieDog zombie = zombieTrans.GetComponent<ZombieDog>();
		zombie.speed = zombie.speed * zSpeedAverage;
		zombie.hp = zombie.hp * hpScale;
		// Set after Instantiate, since ZombieDog.Awake clears the flag.
		if(zombiePref == zombieBomberPref){
			zombie.isCarryingBomb = true;
			zombie.InvokeGenerateSmoke();
		}
		zombieList.Add(zombie);

		if(zombiePref == zombieDogPref){
			CheckNewZombie(zombie, "IsZombieDogShown", "New zombie: the zombie dog, fast on its feet!");
		}
		else if(zombiePref == zombieBomberPref){
			CheckNewZombie(zombie, "IsZombieBomberShown", "New zombie: the bomber, it blows up the barrier!");
		}
		else if(zombiePref == zombieShieldPref){
			CheckNewZombie(zombie, "IsZombieShieldShown", "New zombie: the shield zombie, shoot its shield off first!");
		}

		t0Zombie = Time.time;
		// From half to one and a half times the average wait.
		tTillNextZombie = tTillNextZombieAverage * Random.Range(0.5f, 1.5f);
	}

	public void CheckNewZombie(ZombieDog zombie, string key, string str){
		if(PlayerPrefs.GetInt(key, 0) == 0){
			PlayerPrefs.SetInt(key, 1);

			// OnHide turns the panel off, so it is turned on again for each new type.
			panelZombie.gameObject.SetActive(true);
			zombie.transform.position = new Vector3(panelZombie.transform.position.x, panelZombie.transform.position.y, zombie.transform.position.z);
			zombie.transform.parent = panelZombie.transform;
			// It stands still on the card; OnDismissZombiePanel lets it walk on.
			zombie.enabled = false;
			zombieOnPanel = zombie;
			panelZombie.zombie = zombie.transform;
			panelZombie.str = str;
			panelZombie.OnActivate();
		}
	}

	public void OnDismissZombiePanel(){
		isPaused = false;
		if(zombieOnPanel != null){
			zombieOnPanel.enabled = true;
		}
		zombieOnPanel = null;
	}

	public bool IsLiving(ZombieDog zombie){
		return zombie != null && (zombie.state == ZombieDog.State.run || zombie.state == ZombieDog.State.attack);
	}

	public bool IsAnyZombieLiving(){
		foreach(ZombieDog zombie in zombieList){
			if(IsLiving(zombie)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// One shot from the bunker's gun. Angle is in degrees in world space (0 is +x, 180 is -x); the
	/// bullet, the barrel and the aim display count their angle from -x instead.
	/// </summary>
	public void Shoot(Bunker bunker, float angle){
		Gun gun = bunker.gun.GetComponent<Gun>();
		BunkerMe me = bunker as BunkerMe;
		BunkerAI ai = bunker as BunkerAI;

		float coefReload = 1f;
		float chanceCritical = 0f;
		float chancePierce = 0f;
		float chanceHeadShot = 0f;
		if(me != null){
			coefReload = me.thumbFastReload.GetComponent<ThumbFastReload>().coefReload;
			chanceCritical = me.thumbCritical.GetComponent<ThumbCritical>().chanceCritical;
			chancePierce = me.thumbPierce.GetComponent<ThumbPierce>().chancePierce;
		}
		else if(ai != null){
			coefReload = ai.thumbFastReload.GetComponent<ThumbFastReload>().coefReload;
			chanceHeadShot = ai.thumbHeadShot.GetComponent<ThumbHeadShot>().chance;
			chancePierce = ai.thumbPierce.GetComponent<ThumbPierce>().chancePierce;
		}
		// The anti-tank rifle shoots through zombies half of the time, on top of the skill.
		if(gun.name == "PTRS-41"){
			chancePierce += 0.5f;
		}

		gun.Fire(coefReload);

		// A critical hit deals x3 damage and blows a killed zombie apart.
		float damage = gun.damage;
		float isDisintegrating = 0f;
		if(Random.Range(0f, 1f) < chanceCritical){
			damage = damage * 3f;
			isDisintegrating = 1f;
		}

		Bullet bullet = bunker.bullet.GetComponent<Bullet>();
		Vector2 pStart = new Vector2(bunker.bullet.position.x, bunker.bullet.position.y);
		Vector2 pEnd = bullet.OnStart(angle - 180f, damage, gun.range, pStart);

		bunker.gunBarrel.GetComponent<GunBarrel>().OnStart(angle - 180f);
		bunker.gunBarrel.GetComponent<GunBarrel>().gunFire.GetComponent<GunFire>().OnStart();
		Transform shell = Instantiate(shellPref) as Transform;
		shell.position = bunker.gunBarrel.position;

		// The zombies the line crosses (their body spans their height around their position),
		// nearest to the gun first: the shot flies left, so from the largest x.
		List<ZombieDog> zombiesInLine = new List<ZombieDog>();
		foreach(ZombieDog zombie in zombieList){
			if(IsLiving(zombie) && zombie.transform.position.x <= pStart.x && zombie.transform.position.x >= pEnd.x
			   && Mathf.Abs(LineY(pStart, pEnd, zombie.transform.position.x) - zombie.transform.position.y) <= zombie.height / 2f){
				int i = 0;
				while(i < zombiesInLine.Count && zombiesInLine[i].transform.position.x > zombie.transform.position.x){
					i++;
				}
				zombiesInLine.Insert(i, zombie);
			}
		}

		foreach(ZombieDog zombie in zombiesInLine){
			Vector2 pHit = new Vector2(zombie.transform.position.x, LineY(pStart, pEnd, zombie.transform.position.x));

			if(zombie.hpShield > 0f){
				zombie.hpShield -= damage;
				Transform splash = Instantiate(metalSplashPref) as Transform;
				splash.GetComponent<MetalSplash>().Initialize(new Vector3(pHit.x, pHit.y, zombie.transform.position.z - 0.1f), angle - 180f);
			}
			else{
				// The top fifth of the body is the head; a fellow bunker's head shot skill makes any
				// hit a head shot.
				if(pHit.y > zombie.transform.position.y + zombie.height * 0.3f || Random.Range(0f, 1f) < chanceHeadShot){
					zombie.OnHeadShot(damage);
				}
				else{
					zombie.OnShot(damage, isDisintegrating);
				}

				Transform bloodShoot = Instantiate(bloodShootPref) as Transform;
				bloodShoot.GetComponent<BloodShoot>().Initialize(pHit, angle - 180f);
				Transform bloodDrop = Instantiate(bloodDropPref) as Transform;
				bloodDrop.GetComponent<BloodDrop>().Initialize(new Vector3(pHit.x, pHit.y, zombie.transform.position.z - 0.1f), Random.Range(0f, 360f));
			}

			// Without a pierce the tracer ends at this zombie.
			if(Random.Range(0f, 1f) >= chancePierce){
				bullet.SetLength(pHit);
				return;
			}
		}

		bullet.SetLength(pEnd);
		Transform bulletInGround = Instantiate(bulletInGroundPref) as Transform;
		bulletInGround.position = new Vector3(pEnd.x, pEnd.y, bulletInGroundPref.position.z);
	}

	public float LineY(Vector2 pStart, Vector2 pEnd, float x){
		return pStart.y + (pEnd.y - pStart.y) * (x - pStart.x) / (pEnd.x - pStart.x);
	}

	/// <summary>
	/// A clone of the bunker's grenade, thrown from the bunker; the clone's Awake resets damage and
	/// radius, so they are taken from the bunker's own grenade.
	/// </summary>
	public void ThrowGrenade(Bunker bunker, Vector2 target){
		Transform grenade = Instantiate(bunker.grenade) as Transform;
		grenade.GetComponent<Grenade>().InitializeParameter(new Vector2(bunker.transform.position.x, bunker.transform.position.y), target,
			bunker.grenade.GetComponent<Grenade>().damage, bunker.grenade.GetComponent<Grenade>().radius);
	}

	public void CallArty(){
		numArtyToday++;
		for(int i = 0; i < 10; i++){
			Instantiate(artyFallPref);
		}
	}

	public void CollectGold(GoldDrop gold){
		gold.OnCollection();
		ManagerGeneral.gold += gold.amount;
		mGeneral.goldCollectedToday += gold.amount;
		goldList.Remove(gold.transform);
	}

	/// <summary>
	/// Like the day record, the kill record only grows, and the stored value and the static copy are
	/// updated together.
	/// </summary>
	public void UpdateKillRecord(){
		if(mGeneral.kill > PlayerPrefs.GetInt("killRecord", 0)){
			PlayerPrefs.SetInt("killRecord", mGeneral.kill);
			ManagerGeneral.killRecord = mGeneral.kill;
		}
	}

	public void OnDayEnd(){
		isDayEnded = true;
		UpdateKillRecord();

		// The day is won: a start from the save comes back to this day's level-up phase.
		PlayerPrefs.SetInt("day", mGeneral.day);
		PlayerPrefs.SetFloat("barrier", barrier.hp);

		summaryPanel.OnActivate();
	}

	public void OnGameOver(){
		isGameOver = true;
		isSpawning = false;
		UpdateKillRecord();

		gameOverSharePanel.OnActivate();
	}

	public void OnTutorialEnd(){
		isInTutorial = false;
		PlayerPrefs.SetInt("IsTutorialGameplayDone", 1);
		OnHideTutorial();
	}

	public void OnHideTutorial(){
		if(tutorialPanel.isShowing){
			tutorialPanel.OnDeactivate();
		}
		finger.gameObject.SetActive(false);
		// Finger3 loops itself by Invoke, and its OnActivate would turn it on again.
		finger3.GetComponent<Finger3>().CancelInvoke("OnActivate");
		finger3.gameObject.SetActive(false);
	}

	public void OnSessionStart(){
		mGeneral.kill = 0;
		mGeneral.headshot = 0;
		mGeneral.goldCollectedToday = 0;

		if(mGeneral.mLevelup.audioLevelup.isPlaying){
			mGeneral.mLevelup.audioLevelup.Stop();
		}
		if(PlayerPrefs.GetFloat("volume", 1f) == 1){
			mGeneral.mLevelup.audioGameplay.Play();
			mGeneral.mLevelup.audioGameplay.volume = 1;
		}
		else{
			mGeneral.mLevelup.audioGameplay.volume = 0;
		}

		// The day starts with a full magazine, as the fire button shows it.
		Gun gun = bunkerMe.gun.GetComponent<Gun>();
		gun.numBullet = gun.magSize;
		buttonFire.Initialize(gun.magSize);
		buttonFire.UnhideAll();

		zombieList.Clear();
		numArtyToday = 0;
		isPaused = false;
		isDayEnded = false;
		isGameOver = false;
		isSpawning = true;
		t0Day = Time.time;
		t0Zombie = Time.time;
		tTillNextZombie = tTillNextZombieAverage * Random.Range(0.5f, 1.5f);
		// A fellow bunker's first grenade comes intervalGrenade seconds into the day.
		foreach(Bunker bunker in mGeneral.mLevelup.bunkerList){
			BunkerAI ai = bunker as BunkerAI;
			if(ai != null){
				ai.t0Grenade = Time.time;
			}
		}

		// The first combat day shows the swipe and double-tap hints until the first grenade.
		if(mGeneral.day == 1 && PlayerPrefs.GetInt("IsTutorialGameplayDone", 0) == 0){
			isInTutorial = true;
			tutorialPanel.OnAactivateDelayed(0.1f);
			finger.gameObject.SetActive(true);
			finger3.GetComponent<Finger3>().OnActivate();
		}
	}

	/// <summary>
	/// Also runs when no combat day ran (ManagerGeneral.Start changes to the level-up phase first).
	/// </summary>
	public void OnSessionEnd(){
		isSpawning = false;
		aimDisplay.gameObject.SetActive(false);

		foreach(ZombieDog zombie in zombieList){
			if(zombie != null){
				Destroy(zombie.gameObject);
			}
		}
		zombieList.Clear();
		foreach(Transform gold in goldList){
			if(gold != null){
				Destroy(gold.gameObject);
			}
		}
		goldList.Clear();

		if(isInTutorial){
			isInTutorial = false;
			OnHideTutorial();
		}

		if(isShaking){
			isShaking = false;
			Camera.main.transform.position = pCamera;
		}
	}
}
