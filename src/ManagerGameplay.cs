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
	public float tTillNextZombieAverage;
	public float zSpeedAverage;
	public float hpScale;

	public Transform goldDropPref;
	public List<Transform> goldList;
	public Transform explosionPref;
	public Transform explosionArtyPref;
	public Transform smokePref;
	public Transform mudPref;
	public Transform burntMarkPref;

	public AudioSource audioBloodSplatter;

	public int numFlyingBody;
	public bool isShowingAd;
	public bool isPaused;
	public GUIStyle styleMask;

	public void AddNumFlyingBody(){
	}

	public void GenerateTrail(Vector3 p, float angle){
	}

	public void OnShakeCamera(){
	}

	public void ExplosionZombieDetection(Vector2 p, float damage, float radius){
	}

	public void Awake(){
		styleMask = new GUIStyle();
		styleMask.normal.background = Resources.Load("Mask") as Texture2D;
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

	public void OnDismissZombiePanel(){
	}

	public void OnSessionStart(){
	}

	public void OnSessionEnd(){
	}
}
