using UnityEngine;

/// <summary>
/// Turns touches in the combat phase into the player's actions: fire, artillery, gold, a grenade
/// by double tap, or a swipe that turns the aim.
/// </summary>
public class InputGP : MonoBehaviour {

	public ManagerGameplay mGameplay;
	public ButtonArty buttonArty;

	public Vector2 pSwipeStart;
	public bool isSwiping;
	public bool isFiring;

	public float t0Tap;
	public float intervalDoubleTap;

	public void Awake(){
		GameObject g = GameObject.Find("ManagerGameplay");
		mGameplay = g.GetComponent<ManagerGameplay>();

		isSwiping = false;
		isFiring = false;
		// A second tap within this many seconds of the first throws a grenade.
		intervalDoubleTap = 0.3f;
		t0Tap = -intervalDoubleTap;
	}

	void Update(){
		if(mGameplay.mGeneral.phase != ManagerGeneral.Phase.Gameplay || mGameplay.isPaused || mGameplay.isGameOver
		   || mGameplay.mGeneral.quitPanel.isShowing){
			isSwiping = false;
			isFiring = false;
			return;
		}

		// Only x and y of the ray point are compared with the world rects.
		Vector3 p3 = BunkerMe.CastRayToWorld(Input.mousePosition);
		Vector2 p = new Vector2(p3.x, p3.y);

		if(Input.GetMouseButtonDown(0)){
			if(mGameplay.buttonFire.rect.Contains(p)){
				isFiring = true;
			}
			else if(buttonArty.gameObject.activeSelf && buttonArty.rect.Contains(p)){
				if(!buttonArty.isReloading){
					OnArty();
				}
			}
			else if(GetGold(p) != null){
				mGameplay.CollectGold(GetGold(p));
			}
			else if(Time.time - t0Tap < intervalDoubleTap){
				OnDoubleTap(p);
			}
			else{
				t0Tap = Time.time;
				TakeControl(p);
			}
		}

		if(Input.GetMouseButton(0)){
			if(isFiring){
				Fire();
			}
			else if(isSwiping){
				mGameplay.aimDisplay.GetComponent<AimDisplay>().Move(p.y - pSwipeStart.y);
			}
		}
		else{
			isSwiping = false;
			isFiring = false;
		}
	}

	/// <summary>
	/// Starts a swipe at p: the aim turns from where it is by the vertical distance from p.
	/// </summary>
	public void TakeControl(Vector2 p){
		pSwipeStart = p;
		isSwiping = true;
		mGameplay.aimDisplay.GetComponent<AimDisplay>().ResetAngle0();
	}

	/// <summary>
	/// Fires whenever the gun is ready. The aim display counts its angle from -x, so 180 degrees
	/// turn it into the world angle of the shot.
	/// </summary>
	public void Fire(){
		Gun gun = mGameplay.bunkerMe.gun.GetComponent<Gun>();
		if(!gun.isReloading && !gun.isReloadingMag){
			AimDisplay aim = mGameplay.aimDisplay.GetComponent<AimDisplay>();
			aim.ResetEachShot();
			mGameplay.Shoot(mGameplay.bunkerMe, 180f + aim.angle + aim.deltaAngleShot);

			mGameplay.buttonFire.HideOne();
			mGameplay.buttonFire.buttonEffect.GetComponent<ButtonEffect>().OnAppear(1f, 1f, 0.2f);
			// The last bullet started the magazine's reload; the icons come back when it ends.
			if(gun.isReloadingMag){
				mGameplay.buttonFire.UnhideAllDelayed(gun.lengthReloadingMag * gun.coefReload);
			}
		}
	}

	/// <summary>
	/// One call a day, or any number with the unlimited purchase; with none left the purchase is
	/// offered.
	/// </summary>
	public void OnArty(){
		if(mGameplay.numArtyToday < 1 || ManagerGeneral.isIAPUnlimitedArty){
			mGameplay.CallArty();
			buttonArty.OnButtonClick();
		}
		else{
			mGameplay.mGeneral.mLevelup.buyProPanel.OnActivate();
		}
	}

	public void OnDoubleTap(Vector2 p){
		// The next tap starts over, so a third quick tap is not a second double tap.
		t0Tap = -intervalDoubleTap;

		BunkerMe bunkerMe = mGameplay.bunkerMe;
		if(!bunkerMe.isReloadingGrenade){
			mGameplay.ThrowGrenade(bunkerMe, p);
			bunkerMe.isReloadingGrenade = true;
			bunkerMe.t0Grenade = Time.time;

			if(mGameplay.isInTutorial){
				mGameplay.OnTutorialEnd();
			}
		}
	}

	public GoldDrop GetGold(Vector2 p){
		foreach(Transform gold in mGameplay.goldList){
			if(gold != null && !gold.GetComponent<GoldDrop>().isCollected && gold.GetComponent<GoldDrop>().rect.Contains(p)){
				return gold.GetComponent<GoldDrop>();
			}
		}
		return null;
	}
}
