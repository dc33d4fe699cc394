using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The base of SceneGameplay: the three managers, the level-up phase's panels, lists, prefabs and
	/// UI, the barrier, the own bunker and what ManagerGameplay needs of them. The field runs left to
	/// right: zombies come from the left edge, the barrier stands right of the middle and the bunkers
	/// right of it. The combat part is added at the end, the fellow bunker sites before ManagerGeneral.
	/// </summary>
	static void BuildGameplay()
	{
		Camera();

		// prefabs: assets that are only cloned
		Transform gunPref = GunPref();
		Transform grenadePref = GrenadePref();

		var levelupGO = Obj("ManagerLevelup");
		var mLevelup = levelupGO.AddComponent<ManagerLevelup>();
		mLevelup.thumbGun = ThumbPref<ThumbGun>("ThumbGun", null, null);
		mLevelup.thumbGun.GetComponent<ThumbGun>().gunPref = gunPref;
		mLevelup.thumbGrenade = ThumbPref<ThumbGrenade>("ThumbGrenade", null, null);
		mLevelup.thumbGrenade.GetComponent<ThumbGrenade>().grenadePref = grenadePref;
		mLevelup.thumbWeaponUpgrade = ThumbPref<ThumbWeaponUpgrade>("ThumbWeaponUpgrade", null, null);
		mLevelup.thumbGrenadeUpgrade = ThumbPref<ThumbGrenadeUpgrade>("ThumbGrenadeUpgrade", "ThumbGrenadeUpgrade", null);
		mLevelup.thumbTraining = ThumbPref<ThumbTraining>("ThumbTraining", null, null);
		mLevelup.thumbAim = ThumbPref<ThumbAim>("ThumbAim", "ThumbAim", "DetailAim");
		mLevelup.thumbCritical = ThumbPref<ThumbCritical>("ThumbCritical", "ThumbCritical", "DetailCritical");
		mLevelup.thumbPierce = ThumbPref<ThumbPierce>("ThumbPierce", null, null);
		mLevelup.thumbFastReload = ThumbPref<ThumbFastReload>("ThumbFastReload", null, null);
		mLevelup.thumbSwiftThrower = ThumbPref<ThumbSwiftThrower>("ThumbSwiftThrower", null, null);
		mLevelup.thumbHeadShot = ThumbPref<ThumbHeadShot>("ThumbHeadShot", null, null);
		mLevelup.thumbCoin = ThumbPref<ThumbCoin>("ThumbCoin", "ThumbCoin", "DetailCoin");
		mLevelup.thumbBarrierRepair = ThumbPref<ThumbBarrierRepair>("ThumbBarrierRepair", "ThumbBarrierRepair", "DetailBarrierRepair");
		mLevelup.thumbConstruct = ThumbPref<ThumbConstruct>("ThumbConstruct", "ThumbConstruct", "DetailConstruct");
		mLevelup.thumbAIRepair = ThumbPref<ThumbAIRepair>("ThumbAIRepair", "ThumbAIRepair", "DetailAIRepair");
		mLevelup.thumbRepair = ThumbPref<ThumbRepair>("ThumbRepair", null, null);
		// artillery has no class of its own: a plain thumb in the training list
		mLevelup.thumbArty = ThumbPref<Thumb>("ThumbArty", "ThumbArty", "DetailArty");
		mLevelup.tipPref = EngineHost.MakePrefab(Add<Tip>("Tip").transform);
		mLevelup.labelPref = EngineHost.MakePrefab(Add<Label>("Label").transform);
		mLevelup.audioLevelup = Audio("AudioLevelup", levelupGO.transform);
		mLevelup.audioGameplay = Audio("AudioGameplay", levelupGO.transform);
		AudioSource audioClick = Audio("AudioClick", levelupGO.transform);

		// the fellow bunker sites come before ManagerGeneral: its Start runs the day-2 tutorial's
		// check, which must see a site built in an earlier run (a site reads that in its Start)
		mLevelup.bunkerList = new List<Bunker>();
		BuildFellowBunkers(mLevelup);
		var generalGO = Obj("ManagerGeneral");
		var mGeneral = generalGO.AddComponent<ManagerGeneral>();
		mLevelup.mGeneral = mGeneral;
		mGeneral.mLevelup = mLevelup;
		var adBanner = Obj("AdBanner", null, 0, -4.6f, -1);
		adBanner.AddComponent<SpriteRenderer>().enabled = false;
		adBanner.transform.localScale = new Vector3(4.2f, 0.65f, 1);
		mGeneral.adBanner = adBanner.transform;

		var mGameplay = Add<ManagerGameplay>("ManagerGameplay");
		mGameplay.mGeneral = mGeneral;
		mGameplay.zombiePrefs = new List<Transform>();
		mGeneral.mGameplay = mGameplay;

		// the two lists of the shop and the detail view
		mLevelup.scrollView1 = ShopList("ScrollView1", mLevelup, 4.9f, -0.5f);
		mLevelup.scrollView2 = ShopList("ScrollView2", mLevelup, 2.3f, -0.5f);
		var detailView = Add<DetailView>("DetailView");
		detailView.audioClick = audioClick;
		detailView.audioMove = Audio("AudioMove", detailView.transform);
		mLevelup.detailView = detailView.transform;

		// the start panel: a tip and two buttons
		var startGP = Add<PanelStartGameUI>("PanelStartGameUI", null, -4f, 0f);
		startGP.image = Add<Image>("ImageTip", startGP.transform, -6.5f, 0.8f);
		startGP.textTip = Add<Text>("TextTip", startGP.transform, -3.5f, 0.8f);
		startGP.audioButtonClick = Audio("AudioButtonClick", startGP.transform);
		var buttonStart = Add<Button>("ButtonStart", startGP.transform, -2.5f, -1.5f);
		buttonStart.onClick.AddListener(startGP.OnButtonClickStart);
		buttonStart.onClick.AddListener(startGP.PlayAudio);
		var buttonBuy = Add<Button>("ButtonBuy", startGP.transform, -5.5f, -1.5f);
		buttonBuy.onClick.AddListener(startGP.OnButtonClickBuy);
		buttonBuy.onClick.AddListener(startGP.PlayAudio);
		startGP.button = buttonStart;
		mLevelup.startGP = startGP;

		// the IAP panel waits off screen to the left and bounces in 13 units
		var panelIAP = Add<PanelIAP>("PanelIAP", null, -13f, 0f);
		panelIAP.audioButtonClick = Audio("AudioButtonClick", panelIAP.transform);
		panelIAP.scrollRect = Add<ScrollRect>("ScrollRectIAP", panelIAP.transform, -13f, 0f).transform;
		panelIAP.button099 = Add<Button>("Button099", panelIAP.transform, -16f, 0.5f);
		panelIAP.button099.onClick.AddListener(panelIAP.OnButtonClickBuy099);
		panelIAP.button199 = Add<Button>("Button199", panelIAP.transform, -14.5f, 0.5f);
		panelIAP.button199.onClick.AddListener(panelIAP.OnButtonClickBuy199);
		panelIAP.button299 = Add<Button>("Button299", panelIAP.transform, -13f, 0.5f);
		panelIAP.button299.onClick.AddListener(panelIAP.OnButtonClickBuy299);
		Add<Button>("ButtonBlockAds", panelIAP.transform, -11.5f, 0.5f).onClick.AddListener(panelIAP.OnButtonClickBuyBlockAd);
		Add<Button>("ButtonUnlimitedArty", panelIAP.transform, -10f, 0.5f).onClick.AddListener(panelIAP.OnButtonClickBuyUnlimitedArty);
		panelIAP.buttonCancel = Add<Button>("ButtonCancelIAP", panelIAP.transform, -13f, -2.5f);
		panelIAP.buttonCancel.onClick.AddListener(panelIAP.OnButtonClickCancel);
		mLevelup.panelIAP = panelIAP;

		// the top bar: equipped gun, gold, day and the IAP button; it hides one unit up
		var topDisplay = Add<UITopDisplay>("UITopDisplay", null, 0f, 4.5f);
		topDisplay.textGun = Add<Text>("TextGun", topDisplay.transform, -3f, 4.5f).transform;
		topDisplay.textGold = Add<Text>("TextGold", topDisplay.transform, 0f, 4.5f).transform;
		topDisplay.textDay = Add<Text>("TextDay", topDisplay.transform, 3f, 4.5f).transform;
		Add<Button>("ButtonIAP", topDisplay.transform, 5.5f, 4.5f).onClick.AddListener(topDisplay.OnClickIAP);
		mLevelup.topDisplay = topDisplay;

		// prompts and panels
		mLevelup.ratePanel = Add<RatePanel>("RatePanel");
		mLevelup.ratePanel.audioClick = audioClick;
		mLevelup.pinPanel = Add<PinPanel>("PinPanel");
		mLevelup.pinPanel.audioClick = audioClick;
		mLevelup.buyProPanel = Add<BuyProPanel>("BuyProPanel");
		mLevelup.buyProPanel.audioClick = audioClick;
		mLevelup.purchasePanel = Add<PurchasePanel>("PurchasePanel");
		mLevelup.purchasePanel.audioClick = audioClick;
		mLevelup.messagePanel = Add<MessagePanel>("MessagePanel");
		mLevelup.messagePanel.audioClick = audioClick;
		mLevelup.messagePanel.str = string.Empty;
		mLevelup.panelArtySkill = Add<PanelArtySkill>("PanelArtySkill");
		mLevelup.panelArtySkill.audioClick = audioClick;
		// the panel's art tells of the artillery; its text stays empty, as the inspector leaves it
		mLevelup.panelArtySkill.str = string.Empty;
		mGeneral.quitPanel = Add<QuitPanel>("QuitPanel");
		mGeneral.quitPanel.audioClick = audioClick;

		// the tutorial's message box, finger and arrows wait inactive
		var msgBox = Obj("UIMessageBox", null, -2f, 2f);
		var uiMessageBox = msgBox.AddComponent<UIMessageBox>();
		msgBox.AddComponent<Image>();
		msgBox.AddComponent<AudioSource>();
		uiMessageBox.textBoxed = Add<Text>("TextBoxed", msgBox.transform, -2f, 2.3f);
		uiMessageBox.textNonBoxed = Add<Text>("TextNonBoxed", msgBox.transform, -2f, 2f);
		uiMessageBox.button = Add<Button>("ButtonMessageBox", msgBox.transform, -0.5f, 1.2f);
		uiMessageBox.button.onClick.AddListener(mLevelup.LoadNextTut);
		uiMessageBox.button.onClick.AddListener(uiMessageBox.PlayAudio);
		msgBox.SetActive(false);
		mLevelup.UIMessageBox = msgBox.transform;

		// the finger first points at the own bunker; the day-2 tutorial moves it to a fellow site
		var finger = Obj("Finger", null, 7.4f, 0.16f, -1f);
		finger.AddComponent<Finger2>();
		finger.AddComponent<SpriteRenderer>();
		var fingerTap = Obj("FingerTap", finger.transform, 7.4f, 0.16f, -1f);
		fingerTap.AddComponent<SpriteRenderer>();
		fingerTap.SetActive(false);
		finger.SetActive(false);
		mLevelup.finger = finger.transform;

		var movingArrowGUI = Add<MovingArrowGUI>("MovingArrowGUI");
		movingArrowGUI.gameObject.SetActive(false);
		mLevelup.movingArrowGUI = movingArrowGUI.transform;

		// the barrier, right of the middle, between the columns of the two lists
		var barrierGO = Obj("Barrier", null, 2.27f, -1.7f);
		barrierGO.AddComponent<SpriteRenderer>();
		barrierGO.transform.localScale = new Vector3(0.5f, 5f, 1);
		var barrier = barrierGO.AddComponent<Barrier>();
		barrier.audioClick = audioClick;
		barrier.audioBuild = Audio("AudioBuild", barrierGO.transform);
		BunkerArrow(barrierGO.transform, 2.27f, 1.2f);
		var spanner = Obj("Spanner", barrierGO.transform, 2.27f, 0.9f, -0.5f);
		spanner.AddComponent<SpriteRenderer>();
		spanner.SetActive(false);
		barrier.spanner = spanner.transform;
		mGameplay.barrier = barrier;

		// the own bunker, right of the barrier and of site 1, so that no two tap areas overlap; the
		// tutorial's arrows at screen (0.78 W, 0.52 H) point at it
		var bunkerGO = Obj("BunkerMe", null, 7.4f, -0.73f);
		bunkerGO.AddComponent<SpriteRenderer>();
		bunkerGO.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		var bunkerMe = bunkerGO.AddComponent<BunkerMe>();
		bunkerMe.audioClick = audioClick;
		bunkerMe.audioBuild = Audio("AudioBuild", bunkerGO.transform);
		BunkerArrow(bunkerGO.transform, 7.4f, 0.3f);
		BunkerGun(bunkerMe);
		mLevelup.bunker = bunkerGO.transform;
		mLevelup.bunkerList.Insert(0, bunkerMe);
		mGameplay.bunkerMe = bunkerMe;

		// the aim display at the own gun; active from the start so that its Awake runs before the
		// bunker equips its gun
		var aimGO = Obj("AimDisplay", null, 7.07f, -0.6f, -0.5f);
		var aimDisplay = aimGO.AddComponent<AimDisplay>();
		aimDisplay.upperArm = Obj("UpperArm", aimGO.transform, 7.07f, -0.6f, -0.5f).transform;
		aimDisplay.upperArm.gameObject.AddComponent<SpriteRenderer>();
		aimDisplay.lowerArm = Obj("LowerArm", aimGO.transform, 7.07f, -0.6f, -0.5f).transform;
		aimDisplay.lowerArm.gameObject.AddComponent<SpriteRenderer>();
		aimDisplay.bulletLine = Obj("BulletLine", aimGO.transform, 7.07f, -0.6f, -0.5f).transform;
		aimDisplay.bulletLine.gameObject.AddComponent<SpriteRenderer>();
		mGameplay.aimDisplay = aimGO.transform;

		// the input of the combat phase; its artillery button shows once the skill is loaded
		var inputGP = Add<InputGP>("InputGP");
		var buttonArty = Obj("ButtonArty", null, 7.9f, -4.2f, -1f);
		buttonArty.AddComponent<SpriteRenderer>();
		inputGP.buttonArty = buttonArty.AddComponent<ButtonArty>();
		var liquid = Obj("Liquid", buttonArty.transform, 7.9f, -4.2f, -1.1f);
		liquid.AddComponent<SpriteRenderer>();
		inputGP.buttonArty.liquid = liquid.transform;
		buttonArty.SetActive(false);
		mGameplay.inputGP = inputGP;

		BuildCombat(mGameplay);
	}

	/// <summary>A thumb prefab with its art, as the inspector sets it; some thumbs load their own.</summary>
	static Transform ThumbPref<T>(string name, string art, string detail) where T : Thumb, new()
	{
		var thumb = Add<T>(name);
		thumb.styleThumb = new GUIStyle();
		thumb.styleDetail = new GUIStyle();
		if (art != null) thumb.styleThumb.normal.background = Resources.Load<Texture2D>(art);
		if (detail != null) thumb.styleDetail.normal.background = Resources.Load<Texture2D>(detail);
		thumb.detailText1 = string.Empty;
		thumb.detailText2 = string.Empty;
		thumb.thumbsSec = new List<Transform>();
		return EngineHost.MakePrefab(thumb.transform);
	}

	static Transform GunPref()
	{
		var gun = Add<Gun>("Gun");
		gun.audioFire = gun.gameObject.AddComponent<AudioSource>();
		return EngineHost.MakePrefab(gun.transform);
	}

	/// <summary>Each grenade thumb keeps a grenade of its own, off screen until thrown.</summary>
	static Transform GrenadePref()
	{
		var grenade = Obj("Grenade", null, -20f, 20f, -0.9f);
		grenade.AddComponent<SpriteRenderer>();
		grenade.transform.localScale = new Vector3(0.3f, 0.3f, 1);
		grenade.AddComponent<Grenade>();
		return EngineHost.MakePrefab(grenade.transform);
	}

	static Transform ShopList(string name, ManagerLevelup mLevelup, float xArrow, float yArrow)
	{
		var view = Add<ScrollView>(name);
		view.mLevelup = mLevelup;
		view.thumbs = new List<Transform>();
		var arrow = Obj("Arrow" + name, null, xArrow, yArrow, -1f);
		arrow.AddComponent<SpriteRenderer>();
		view.arrow = arrow.AddComponent<ArrowScrollView>();
		view.audioClick = Audio("AudioClick", view.transform);
		view.audioScroll = Audio("AudioScroll", view.transform);
		view.audioMove = Audio("AudioMove", view.transform);
		return view.transform;
	}

	/// <summary>The bobbing arrow above a bunker, its child.</summary>
	static void BunkerArrow(Transform bunker, float x, float y)
	{
		var arrow = Obj("Arrow", bunker, x, y, -0.5f);
		arrow.AddComponent<SpriteRenderer>();
		arrow.transform.localScale = new Vector3(0.4f, 0.4f, 1);
		arrow.AddComponent<Arrow>();
	}
}
