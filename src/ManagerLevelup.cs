/*
 * Runs the upgrade phase between game days. Awake and Start set up the overlay mask, bunker
 * indexes, screen-relative panel rects and 26 gameplay tips. Every frame, CheckArrowIndicator
 * swaps between two modes. While the first scroll view is open, other panels and ads are hidden.
 * When it closes, all bunker arrows animate and the start panel returns with a random tip.
 * OnSessionEnd saves progress, increments the day and rescales difficulty, and OnSessionStart
 * reloads the barrier and may start a tutorial. LoadNextTut then steps iTutStep from 0 to 8 for
 * the gun-purchase tutorial, or from 10 to 16 for the bunker tutorial, with isInTutorial keeping
 * the start panel away meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ManagerLevelup : MonoBehaviour {

	public ManagerGeneral mGeneral;
	public Transform thumbGun;
	public Transform thumbGrenade;
	public Transform thumbConstruct;
	public Transform thumbWeaponUpgrade;
	public Transform thumbGrenadeUpgrade;
	public Transform thumbTraining;
	public Transform thumbAim;
	public Transform thumbHeadShot;
	public Transform thumbBarrierRepair;
	public Transform thumbFastReload;
	public Transform thumbCritical;
	public Transform thumbRepair;
	public Transform thumbAIRepair;
	public Transform thumbPierce;
	public Transform thumbCoin;
	public Transform thumbSwiftThrower;
	public Transform thumbArty;
	public Transform bunker;
	public Transform scrollView1;
	public Transform scrollView2;
	public Transform detailView;
	/// <summary>
	/// Filled in Start. CheckArrowIndicator indexes it with a random index, so it must not be empty
	/// when the scroll view closes.
	/// </summary>
	public List<Tip> tipList;
	public Transform tipPref;
	/// <summary>
	/// Awake writes each bunker's list position into its num field, so the order here is the
	/// numbering.
	/// </summary>
	public List<Bunker> bunkerList;
	public PanelStartGameUI startGP;
	public UITopDisplay topDisplay;
	public PanelIAP panelIAP;
	/// <summary>
	/// Built in Awake and drawn full-screen by OnGUI only while the day is 0.
	/// </summary>
	public GUIStyle styleMask;
	public RatePanel ratePanel;
	public PinPanel pinPanel;
	public BuyProPanel buyProPanel;
	public PurchasePanel purchasePanel;
	public MessagePanel messagePanel;
	public PanelArtySkill panelArtySkill;
	/// <summary>
	/// Tutorial cursor that LoadNextTut increments before acting. OnSessionStart seeds it with 0 or
	/// 10, so the first shown step is 1 or 11.
	/// </summary>
	public int iTutStep;
	/// <summary>
	/// While true, Update and CheckArrowIndicator keep the start panel from showing so it cannot
	/// cover the tutorial prompts.
	/// </summary>
	public bool isInTutorial;
	public bool isShowingInterstitial;
	public Transform labelPref;
	public Transform UIMessageBox;
	public Transform finger;

	public Transform movingArrowGUI;

	public AudioSource audioLevelup;
	public AudioSource audioGameplay;

	public enum ThumbType1{
		Training,
		Weapon,
		/// <summary>
		/// As the last member, NumOfItems equals the count of the members before it, here 2.
		/// </summary>
		NumOfItems,
	}

	public enum ThumbType2{
		Aim,
		HeadShot,
		Critical,
		Pierce,
		Reload,
		Repair,
		Toolbox,
		/// <summary>
		/// Equals 7, the count of the skill members before it.
		/// </summary>
		NumOfItems,
	}

	public void Awake(){
		styleMask = new GUIStyle();
		// Resources.Load returns null for a missing asset, and the as-cast yields null for a
		// non-texture, so the mask would then draw with no background.
		styleMask.normal.background = Resources.Load("Mask") as Texture2D;

		for(int i = 0; i < bunkerList.Count; i++){
			bunkerList[i].num = i;
		}

		isInTutorial = false;
		isShowingInterstitial = false;
	}

	// Use this for initialization
	public void Start () {
		// Rects are fractions of the current screen size. On 1366x768 this gives x 874.24, y
		// 230.4, width 163.92, height 537.6.
		scrollView1.GetComponent<ScrollView>().rectOriginal = new Rect(Screen.width * 0.64f, Screen.height * 0.3f, Screen.width * 0.12f, Screen.height * 0.7f);
		scrollView1.GetComponent<ScrollView>().rectScrollView = scrollView1.GetComponent<ScrollView>().rectOriginal;
		// The inner content is one screen tall here but 2.3 screens in scrollView2, so the second
		// list has far more to scroll.
		scrollView1.GetComponent<ScrollView>().rectScrollInner = new Rect(0, 0, Screen.width * 0.10f, Screen.height * 1.0f);

		scrollView2.GetComponent<ScrollView>().rectOriginal = new Rect(Screen.width * 0.495f, Screen.height * 0.3f, Screen.width * 0.12f, Screen.height * 0.7f);
		scrollView2.GetComponent<ScrollView>().rectScrollView = scrollView2.GetComponent<ScrollView>().rectOriginal;
		scrollView2.GetComponent<ScrollView>().rectScrollInner = new Rect(0, 0, Screen.width * 0.10f, Screen.height * 2.3f);

		detailView.GetComponent<DetailView>().rectOriginal = new Rect(Screen.width * 0.03f, Screen.height * 0.3f, Screen.width * 0.46f, Screen.height * 0.7f);
		// The buy button sits 0.22 screen widths right of the detail panel's left edge. On a width
		// of 1366 that is 40.98 + 300.52 = 341.5.
		detailView.GetComponent<DetailView>().rectBuy = new Rect(detailView.GetComponent<DetailView>().rectOriginal.x + Screen.width * 0.22f, Screen.height * 0.84f, Screen.width * 0.13f, Screen.height * 0.14f);

		detailView.GetComponent<DetailView>().rect = detailView.GetComponent<DetailView>().rectOriginal;

		// A brand new game, day 0, skips the upgrade screen and enters gameplay after one second.
		// OnGUI masks the screen until then.
		if(mGeneral.day == 0){
			Invoke("StartNextDay", 1f);
		}

		tipList = new List<Tip>();

		Transform tipTrans;
		Tip tip;

		/* Start of actual gameplay tips */
		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbPierce");
		tip.text = "Tips:\nSkill 'Piercing Shot' increases the chance of bullet piercing through all zombies in a straight line.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbHeadShot");
		tip.text = "Tips:\nSkill 'Head Shot' can be picked for your fellow squads to increase their chance of doing headshots. \n(headshots deals x3 damage)";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbAim");
		tip.text = "Tips:\nDon't like the accuracy of your gun? Try skill 'Aim'.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbAIRepair");
		tip.text = "Tips:\nBattle engineers can repair damaged barrier. \n(Only available to your fellow bunkers)";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbCoin");
		tip.text = "Tips:\nTired of picking up coins? Deploy a coin man to do the job for you.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbCritical");
		tip.text = "Tips:\nIncrease the chance of you deliver a critical hit (Critical hit deals x3 damage and a chance to blow zombies apart. Only available to main bunker)";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbReload");
		tip.text = "Tips:\nFaster reload. Especially useful when operating a single-shot rifles, effectively turning them into machine guns";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbRepair");
		tip.text = "Tips:\nDon't forget to construct fellow bunkers, they shoot automatically and you can customize weapons and skills for them.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGrenadeUpgrade");
		tip.text = "Tips:\nDon't forget you can upgrade your grenade as well. Grenade causes area damage and has a chance to blow zombies apart.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("GoldCoinLarge");
		tip.text = "Tips:\nDon't forget to pick up coins, they disappear after a while.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("GoldCoinLarge");
		tip.text = "Tips:\n'Zombie Madness II' offers completely free gameplay. You can buy all items using coins you pick up. \n(no in-app transactions needed)";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("Smoke");
		tip.text = "Tips:\nAim for the head. \n(headshots deals x3 damage and generate x3 gold)";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("Smoke");
		tip.text = "Tips:\nYou can construct a total of 4 bunkers. Follow the arrows on the right to start constructing.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbUpgrade");
		tip.text = "Tips:\n'Zombie Madness II' features a large selection of infantry weapons used in World War II, from the countries that participated in WWII.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbUpgrade");
		tip.text = "Tips:\nYou can upgrade guns, grenades and skills for all your fellow bunkers just as you do with your main bunker";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunPTRS");
		tip.text = "Tips:\nAn anti-tank rifle powerful enough to penetrate any light armours. It has a guaranteed 50% chance of shooting through zombies. \nMade in the USSR.\n(Effect stacks with 'Piercing Shot')";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunK98Scope");
		tip.text = "Tips:\nEquiped with a scope, it is the most accurate gun for snipers. Very effective in doing headshots. \n(Pair it with skill 'Fast Reload' for super fast fire rate)";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunM97");
		tip.text = "Tips:\nA double barrel trench gun. It has 2 devastating shots per load. \n\nUS made.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunNambu");
		tip.text = "Tips:\nA basic Japanese pistol. The gun that players start with. \n\nBad accuracy, lack of fire power. ";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunPPSH41");
		tip.text = "Tips:\nA USSR submachine gun. Its super high fire rate means it can dump a lot of bullets in a short time.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunThompson");
		tip.text = "Tips:\nVery widely used in the US army during WWII. \n\nEffective in fending off large group of zombies.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunVickers");
		tip.text = "Tips:\nA British heavey machine gun. \n\nSomewhat slow firing but powerful nonetheless.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbGunBrowning");
		tip.text = "Tips:\nA very powerful US heavy machine gun. \n\nIts long reel of bullets means you can shoot non-stop without reloading too often.";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("ThumbArty");
		tip.text = "Tips:\nVery powerful bombardment, destroying everything on the battle field. \n(Only available with reinforcements arrival on Day X)";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("IAPAdBlock");
		tip.text = "Tips:\nWant to never see ad again? \n'Ad Blocker' available for only 0.99 USD";
		tipList.Add(tip);

		tipTrans = (Transform)Instantiate(tipPref);
		tip = tipTrans.GetComponent<Tip>(); 
		tip.sprite = Resources.Load<Sprite>("IAP1000");
		tip.text = "Tips:\nYou can exchange gold coins for as low as 0.99 USD";
		tipList.Add(tip);

		/* End of actual gameplay tips */
	}

	public void Update(){
		CheckArrowIndicator();

		if(isInTutorial){
			// A panel whose order is already placed is left alone. Only an idle start panel is
			// dismissed during the tutorial.
			if(startGP.isShowing && !startGP.isOrderPlaced){
				startGP.OnDisappear();
			}
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape closes the first scroll view at once and the other two after 0.1 seconds.
			if(scrollView1.GetComponent<ScrollView>().isShowing){
				scrollView1.GetComponent<ScrollView>().OnDeactivate();
			}
			if(scrollView2.GetComponent<ScrollView>().isShowing){
				scrollView2.GetComponent<ScrollView>().OnDeactivateDelayed(0.1f);
			}
			if(detailView.GetComponent<DetailView>().isShowing){
				detailView.GetComponent<DetailView>().OnDeactivateDelayed(0.1f);
			}
		}
	}

	void OnGUI(){
		if(mGeneral.day == 0){
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", styleMask);
		}
	}
			
	public static Texture2D DarkenImage(Texture2D png, float percentage) { 
		// GetPixels works only on a texture imported as readable, and Unity throws otherwise.
		Color[] pixels = png.GetPixels();
		
		for (int i = 0; i < pixels.Length; i++) {
			// Only RGB are scaled and alpha is kept. A percentage of 0.5 halves each channel, e.g.
			// red 0.8 becomes 0.4. Values above 1 brighten instead of darken.
			pixels[i].r = pixels[i].r * percentage;
			pixels[i].g = pixels[i].g * percentage;
			pixels[i].b = pixels[i].b * percentage;
		}

		// The result is a new texture of the same size, so the pixel array matches SetPixels and
		// the source texture is left unchanged. Apply uploads the edited pixels to the GPU.
		Texture2D result = new Texture2D(png.width, png.height);
		result.SetPixels(pixels);
		result.Apply();
		return result;
	}

	void CheckArrowIndicator(){
		// The open state of the first scroll view selects between two modes that are fully
		// re-applied every frame.
		if(scrollView1.GetComponent<ScrollView>().isShowing){
			// All moving arrows are stopped first, then only the arrow of the bunker on thumbs[0]
			// is started. This leaves just that bunker highlighted while the list is open.
			foreach(Bunker bunker in bunkerList){
				if(bunker.arrow.isUpAndDown){
					bunker.arrow.StopUpAndDown();
				}
			}

			if(!scrollView1.GetComponent<ScrollView>().thumbs[0].GetComponent<Thumb>().bunker.arrow.isUpAndDown){
				scrollView1.GetComponent<ScrollView>().thumbs[0].GetComponent<Thumb>().bunker.arrow.StartUpAndDown();
			}

			if(startGP.isShowing){
				if(!startGP.isOrderPlaced){
					startGP.OnDisappear();
				}
			}

			if(panelIAP.isShowing){
				if(!panelIAP.isOrderPlaced){
					panelIAP.OnDisappear();
				}
			}

			// Ads are hidden on Android or in the non-paid version. A paid non-Android build skips
			// this check.
			if(mGeneral.isAndroid || !mGeneral.isPaidVersion){
				if(mGeneral.mGameplay.isShowingAd){
					mGeneral.mGameplay.HideAd();
				}
			}

			if(ratePanel.isShowing){
				if(!ratePanel.isOrderPlaced){
					ratePanel.OnDeactivate();
				}
			}
		}

		if(!scrollView1.GetComponent<ScrollView>().isShowing){
			// With the list closed, every bunker arrow animates again to show all sites can be
			// selected.
			foreach(Bunker bunker in bunkerList){
				if(!bunker.arrow.isUpAndDown){
					bunker.arrow.StartUpAndDown();
				}
			}

			// The start panel reappears only when nothing blocks it: no order placed, no tutorial
			// and no purchase panel open. Each appearance loads a random tip from the 26 built in
			// Start.
			if(!startGP.isShowing && !startGP.isOrderPlaced && !isInTutorial && !panelIAP.isShowing){
				startGP.OnAppear();
				startGP.OnLoadTip(tipList[Random.Range(0, tipList.Count)]);

				// The ad is requested only if one is not already showing, so repeated frames do
				// not stack requests.
				if(!mGeneral.mGameplay.isShowingAd){
					mGeneral.mGameplay.ShowAd();
				}
			}
		}
	}

	/// <summary>
	/// OnSessionStart invokes this on day 9 or later. The isArtySkillLoaded check keeps the arty
	/// panel and reinforcement message from showing again once the skill is loaded.
	/// </summary>
	public void LoadArtySkillDelayed(){ //first purchase ~(day 9)
		if(!mGeneral.mGameplay.bunkerMe.isArtySkillLoaded){
			panelArtySkill.OnAactivateDelayed(0.1f);
			messagePanel.OnAactivateDelayed(0.1f);
			messagePanel.str = "Reinforcement arrived! \nAn artillery battalion has arrived the field, they'll give us some much needed fire support.";
			// Font size scales with screen width from 32 at 1366 pixels. At 683 pixels it is 16,
			// with the cast truncating fractions.
			messagePanel.styleText.fontSize = (int)(32 * Screen.width / 1366f);
			mGeneral.mGameplay.bunkerMe.LoadArtySkill();
		}
	}

	public void OnSessionEnd(){
		// Arrows stop for gameplay, and unbuilt sites are hidden. OnSessionStart turns their
		// renderers back on.
		foreach(Bunker bunker in bunkerList){
			bunker.arrow.StopUpAndDown();
			if(!bunker.isConstructed){
				bunker.renderer.enabled = false;
			}
		}

		mGeneral.mGameplay.aimDisplay.gameObject.SetActive(true);

		topDisplay.OnHide();
		// Saving happens before the increment below, so the stored day is the day just finished.
		PlayerPrefs.SetFloat("barrier", mGeneral.mGameplay.barrier.hp);
		PlayerPrefs.SetInt("gold", ManagerGeneral.gold);
		PlayerPrefs.SetInt("day", mGeneral.day);

		// The date is formatted with the current culture, so the month abbreviation follows the
		// device language.
		PlayerPrefs.SetString("dateSaved", System.DateTime.Now.ToString("dd-MMM-yyyy"));

		mGeneral.day++;

		int day;

		day = mGeneral.day;
		// The spawn interval uses a copy of the day capped at 35. Day 1 gives 2.6*0.94 = 2.444,
		// and day 35 onward stays near 0.298.
		if(day > 35){
			day = 35;
		}

		mGeneral.mGameplay.tTillNextZombieAverage = 2.6f * Mathf.Pow(0.94f, day);

		day = mGeneral.day;
		// Zombie speed caps at day 33. Day 1 gives 0.514, and the cap gives about 1.244.
		if(day > 33){
			day = 33;
		}

		mGeneral.mGameplay.zSpeedAverage = 0.5f * Mathf.Pow(1.028f, day);

		// HP scaling uses the uncapped day and keeps growing by 12 percent per day. Day 10 gives
		// about 2.95.
		mGeneral.mGameplay.hpScale = 0.95f * Mathf.Pow(1.12f, mGeneral.day);

		day = mGeneral.day;

		// Exact day matches add a prefab to the spawn list. The same prefab is added again on each
		// listed day, so by day 42 the shield prefab is in the list four times.
		if(day == 8 || day == 15 || day == 26 || day == 42){
			mGeneral.mGameplay.zombiePrefs.Add(mGeneral.mGameplay.zombieShieldPref);
		}
		if(day == 3 || day == 12 || day == 30 || day == 45){
			mGeneral.mGameplay.zombiePrefs.Add(mGeneral.mGameplay.zombieDogPref);
		}
		if(day == 5 || day == 18 || day == 36 || day == 48){
			mGeneral.mGameplay.zombiePrefs.Add(mGeneral.mGameplay.zombieBomberPref);
		}
	}

	public void OnSessionStart(){
		// The best day reached is kept both in PlayerPrefs and in the static
		// ManagerGeneral.dayRecord.
		if(mGeneral.day > PlayerPrefs.GetInt("dayRecord", 0)){
			PlayerPrefs.SetInt("dayRecord", mGeneral.day);
			ManagerGeneral.dayRecord = mGeneral.day;
		}

		if(mGeneral.day >= 9 && !mGeneral.mGameplay.bunkerMe.isArtySkillLoaded){
			Invoke("LoadArtySkillDelayed", 0.1f);
		}

		// The rate panel is offered on days 4, 8 and 20, unless the RatePrompt preference has been
		// set to nonzero.
		if(mGeneral.day == 4  || mGeneral.day == 8 || mGeneral.day == 20){
			if(PlayerPrefs.GetInt("RatePrompt", 0) == 0){
				ratePanel.OnAactivateDelayed(0.03f);
			}
		}

		if(!mGeneral.isAndroid){
			if(mGeneral.day == 15 || mGeneral.day == 25){
				pinPanel.OnAactivateDelayed(0.02f);
			}
		}
		
		foreach(Bunker bunker in bunkerList){
			bunker.arrow.StartUpAndDown();
			// Re-enables the unbuilt sites that OnSessionEnd hid.
			if(!bunker.renderer.enabled){
				bunker.renderer.enabled = true;
			}
		}

		// Restores barrier health saved by OnSessionEnd. It falls back to 100 when nothing has
		// been saved yet.
		mGeneral.mGameplay.barrier.hp = PlayerPrefs.GetFloat("barrier", 100f);

		topDisplay.OnShow();

		bool isBunkerValid = false;
		foreach(Bunker bunker in bunkerList){
			if(bunker.isConstructed){
				// GetType equality matches only objects whose exact type is BunkerAI, not
				// subclasses of it.
				if(bunker.GetType() == typeof(BunkerAI)){
					isBunkerValid = true;
					break;
				}
			}
		}

		// The day-1 gun tutorial starts at step 0. The delayed LoadNextTut advances it to step 1.
		if(mGeneral.day == 1 && PlayerPrefs.GetInt("IsTutorialBuyGunDone") == 0){
			isInTutorial = true;
			UIMessageBox.gameObject.SetActive(true);
			iTutStep = 0;
			Invoke("LoadNextTut", 0.1f);

			startGP.OnDisappear();
		}
		else if(mGeneral.day == 2 && PlayerPrefs.GetInt("IsTutorialConstructBunkerDone") == 0 && !isBunkerValid){
			isInTutorial = true;
			UIMessageBox.gameObject.SetActive(true);
			iTutStep = 10;
			Invoke("LoadNextTut", 0.1f);

			startGP.OnDisappear();
		}
		else{
			isInTutorial = false;
		}

		if(audioGameplay.isPlaying){
			audioGameplay.Stop();
		}

		// Only an exact stored volume of 1 plays the level-up music. Any other value keeps it
		// silent.
		if(PlayerPrefs.GetFloat("volume", 1f) == 1){
			audioLevelup.Play();
			audioLevelup.volume = 1;
		}
		else{
			audioLevelup.volume = 0;
		}
	}

	public void StartNextDay(){
		// Used by the day-0 auto start in Start. It switches the phase and hides the start panel.
		mGeneral.ChangePhase(ManagerGeneral.Phase.Gameplay);

		startGP.OnDisappear();
	}

	public void LoadNextTutDelayed(){
		// Same as LoadNextTut, with a half-second pause before the next step.
		Invoke("LoadNextTut", 0.5f);
	}

	public void LoadNextTut(){
		// Each call advances exactly one step. No branch exists for steps 9 and 10 or past 16, so
		// those values do nothing.
		iTutStep++;

		if(iTutStep == 1){
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.gameObject.SetActive(false);
			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textBoxed.text = "Military Supply Arrived! \n\n+100 Gold";

			// Step 1 grants the 100 gold the message announces, enough for the gun the tutorial
			// goes on to buy.
			ManagerGeneral.gold += 100;
		}

		if(iTutStep == 2){
			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textBoxed.text = "Captain, it'll be quite a struggle to defeat zombie hordes with that out-dated gun, let's upgrade your weapon first!";
		}

		if(iTutStep == 3){
			// Step 3 switches to pointer mode. The box image, boxed text and button are hidden,
			// the plain text shows, and the moving arrow points at the bunker.
			finger.gameObject.SetActive(true);

			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.gameObject.SetActive(true);
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "To upgrade gun, select your bunker as indicated";
			UIMessageBox.GetComponent<Image>().enabled = false;
			UIMessageBox.GetComponent<UIMessageBox>().textBoxed.gameObject.SetActive(false);
			UIMessageBox.GetComponent<UIMessageBox>().button.gameObject.SetActive(false);

			movingArrowGUI.gameObject.SetActive(true);
			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(Screen.width * 0.78f, Screen.height * 0.52f);

		}

		if(iTutStep == 4){
			finger.gameObject.SetActive(false);

			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "Now select 'GUN' upgrade";
			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(Screen.width * 0.6f, Screen.height * 0.37f);
		}

		// Turning the arrow object off and on makes Unity run its OnDisable and OnEnable before
		// the new position is set.
		if(iTutStep == 5){
			movingArrowGUI.gameObject.SetActive(false);
			movingArrowGUI.gameObject.SetActive(true);
			
			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "Now select pistol 'Colt 1908'";
			// The arrow moves relative to its step-4 spot, with both offsets scaled by screen
			// width. On 1366x768 it goes from (819.6, 284.16) to (614.7, 448.08), and step 6 moves
			// it to (409.8, 666.64).
			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal.x - Screen.width * 0.15f, movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal.y + Screen.width * 0.12f);
		}

		if(iTutStep == 6){
			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "Let's get this gun";
			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal.x - Screen.width * 0.15f, movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal.y + Screen.width * 0.16f);
		}

		if(iTutStep == 7){
			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "Now let's get back in action";
			// Step 7 returns the arrow to the bunker position used in step 3.
			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(Screen.width * 0.78f, Screen.height * 0.52f);
		}

		if(iTutStep == 8){
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.gameObject.SetActive(false);
			UIMessageBox.GetComponent<Image>().enabled = false;
			movingArrowGUI.gameObject.SetActive(false);
			
			// Step 8 ends the gun tutorial and stores its flag, so OnSessionStart will not start
			// it again.
			isInTutorial = false;
			PlayerPrefs.SetInt("IsTutorialBuyGunDone", 1);
		}

		if(iTutStep == 11){
			// Step 11 switches back to boxed mode, because a finished step 8 leaves the box image
			// and boxed text hidden.
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.gameObject.SetActive(false);
			UIMessageBox.GetComponent<Image>().enabled = true;
			UIMessageBox.GetComponent<UIMessageBox>().textBoxed.gameObject.SetActive(true);
			UIMessageBox.GetComponent<UIMessageBox>().button.gameObject.SetActive(true);

			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textBoxed.text = "Military Supply Arrived! \n\n+375 Gold";

			ManagerGeneral.gold += 375;
		}

		if(iTutStep == 12){
			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textBoxed.text = "Captain, let's build a new bunker and man it with a squad. They will shoot zombies for you.";
		}

		if(iTutStep == 13){
			finger.gameObject.SetActive(true);
			// The finger is placed in world space, and yOrigin is set to the same y as the finger.
			finger.transform.position = new Vector3(6.17f, -1.44f, -1f);
			finger.GetComponent<Finger2>().yOrigin = -1.44f;

			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.gameObject.SetActive(true);
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "To build a bunker, select an empty site";
			UIMessageBox.GetComponent<Image>().enabled = false;
			UIMessageBox.GetComponent<UIMessageBox>().textBoxed.gameObject.SetActive(false);
			UIMessageBox.GetComponent<UIMessageBox>().button.gameObject.SetActive(false);

			movingArrowGUI.gameObject.SetActive(true);
			// The arrow points at the empty site, lower than the bunker position used in the gun
			// tutorial.
			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(Screen.width * 0.78f, Screen.height * 0.68f);
		}

		if(iTutStep == 14){
			finger.gameObject.SetActive(false);

			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "Now select 'Build' bunker.";

			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(Screen.width * 0.6f, Screen.height * 0.37f);
		}

		if(iTutStep == 15){
			finger.gameObject.SetActive(false);

			UIMessageBox.GetComponent<UIMessageBox>().OnAppear();
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.text = "Let's build it.";

			movingArrowGUI.GetComponent<MovingArrowGUI>().positionScreenOriginal = new Vector2(Screen.width * 0.3f, Screen.height * 0.88f);
		}

		if(iTutStep == 16){
			UIMessageBox.GetComponent<UIMessageBox>().textNonBoxed.gameObject.SetActive(false);
			UIMessageBox.GetComponent<Image>().enabled = false;
			movingArrowGUI.gameObject.SetActive(false);
			
			isInTutorial = false;
			// Step 16 ends the bunker tutorial and stores its flag, so day 2 will not start it
			// again.
			PlayerPrefs.SetInt("IsTutorialConstructBunkerDone", 1);
		}
	}
}
