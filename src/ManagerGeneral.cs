/*
 * Runs the game's two phases, loads saved progress, and holds the in-app purchase flags. Awake
 * reads the saved day, gold and records from PlayerPrefs, then adds extra zombie prefabs to the
 * gameplay list based on the day reached. Start opens the levelup phase, restores the purchase
 * flags and starts the store on Android. Update handles the Escape key for the quit panel and
 * timed ads on non-Android builds.
 */
using UnityEngine;
using Soomla.Store;

public class ManagerGeneral : MonoBehaviour 
{
	public ManagerGameplay mGameplay;
	public ManagerLevelup mLevelup;
	public QuitPanel quitPanel;
	public Transform adBanner;
	

	public Phase phase;
	
	public GUIStyle stylePanel;
	public GUIStyle styleText;
	public Rect rectCornerPanel;
	public Rect rectText;
	
	public int day;
	public int goldCollectedToday;
	public static int gold;
	public int kill;
	public int headshot;
	
	public static int dayRecord;
	public static int killRecord;

	public bool isPaidVersion;
	public bool isAndroid;
	public static bool isIAPAdBlock;
	public static bool isIAPUnlimitedArty;
	
	public float t0Ad;

	
	private static SoomlaEventHandler soomlaEventHandler;
 			
		
	public enum Phase
	{
		Gameplay, 
		Levelup
	}
	
	
	
	public  void Awake()
	{
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("CornerPanel") as Texture2D;
		
		styleText = new GUIStyle();
		// Font size scales with screen width against 1366; at 683 pixels wide, 23*0.5 = 11.5
		// truncates to 11.
		styleText.fontSize = (int)(23*(float)Screen.width/1366);
		styleText.normal.textColor = new Color(0.8509804f, 0.7529412f, 0.6f);
		styleText.alignment = TextAnchor.UpperLeft;
		
		
		rectCornerPanel = new Rect(Screen.width*0.74f, Screen.height*0, Screen.width*0.26f, Screen.height*0.15f);
		rectText = new Rect(rectCornerPanel.x + Screen.width*0.055f, rectCornerPanel.y + Screen.height*0.025f, Screen.width*0.1f, Screen.height*0.1f);
		
		
		//load saves
		day = PlayerPrefs.GetInt("day", 0);
		// A player with no save starts with 50 gold.
		gold = PlayerPrefs.GetInt("gold", 50);
		dayRecord = PlayerPrefs.GetInt("dayRecord", 0);
		killRecord = PlayerPrefs.GetInt("killRecord", 0);
		
		// Today's gold count is not saved, so it starts at zero on every load.
		goldCollectedToday = 0;
		
		// day 8
		if(day >= 8)	mGameplay.zombiePrefs.Add( mGameplay.zombieShieldPref );
		// day 15
		if(day >= 15)	mGameplay.zombiePrefs.Add( mGameplay.zombieShieldPref );
		// day 22
		if(day >= 22)	mGameplay.zombiePrefs.Add( mGameplay.zombieShieldPref );
		// day 30
		if(day >= 30)	mGameplay.zombiePrefs.Add( mGameplay.zombieShieldPref );

		// day 2
		if(day >= 2)	mGameplay.zombiePrefs.Add( mGameplay.zombieDogPref );
		// day 15
		if(day >= 15)	mGameplay.zombiePrefs.Add( mGameplay.zombieDogPref );
		
		// day 4
		if(day >= 4)	mGameplay.zombiePrefs.Add( mGameplay.zombieBomberPref );
		
		
		
		// VERSION
		isPaidVersion = false;
		isAndroid = true;
		

		if(isAndroid)
		{
		}
		
	}
	
	
	
	
	
	// Use this for initialization
	void Start () 
	{
		// The gameplay manager ends its session and the levelup manager starts, so every launch
		// opens on the levelup screen.
		ChangePhase(Phase.Levelup);
		
		
		
		// Check IAP
		int tmp = PlayerPrefs.GetInt("IAPBlockAd", 0);
		// Any nonzero saved value counts as purchased; PurchaseBlockAd stores 1.
		if(tmp == 0)
		{
			isIAPAdBlock = false;
		}
		else
		{
			isIAPAdBlock = true;
		}
		
		tmp = PlayerPrefs.GetInt("IAPUnlimitedArty", 0);
		if(tmp == 0)
		{
			isIAPUnlimitedArty = false;
		}
		else
		{
			isIAPUnlimitedArty = true;
		}
		
		
		if(isAndroid)
		{
			// The store and its event handler are set up only once per process. The handler is
			// kept in a static field, so later scene loads find the store already initialized.
			if (!SoomlaStore.initialized) 
			{
				soomlaEventHandler = new SoomlaEventHandler();
            	// If the store is not initialized, meaning it wasn't started on Boot, start it.
            	// This is done so that we can listen to store events on any one of our scenes.
            	SoomlaStore.Initialize(new Soomla.Store.Example.AndroidStoreAssets());
				

				SoomlaStore.StartIabServiceInBg();
        	}
		}
		
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		// Rebuilt each frame from rectCornerPanel, so the text follows any change to the panel
		// rect.
		rectText = new Rect(rectCornerPanel.x + Screen.width*0.055f, rectCornerPanel.y + Screen.height*0.025f, Screen.width*0.1f, Screen.height*0.1f);
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			// Escape toggles the quit panel, but does nothing once an order has been placed.
			if(quitPanel.isShowing && !quitPanel.isOrderPlaced)
			{
				quitPanel.OnDeactivate();
			}
			else if(!quitPanel.isShowing && !quitPanel.isOrderPlaced)
			{
				quitPanel.OnActivate();
			}
		}
		
		// While an ad is showing on a non-Android build, a new ad is requested at most once every
		// 30 seconds.
		if(mGameplay.isShowingAd && !isAndroid && (Time.time - t0Ad)>30)
		{
			WP8CallBack.CreateAd(string.Empty);
			t0Ad = Time.time;
		}
		
		
	}
	
	
	
	void OnGUI()
	{
	}
	
	
	
	
	
	
	public void ChangePhase(Phase newPhase)
	{
		phase = newPhase;
		// The outgoing manager ends its session before the incoming one starts. Only then are the
		// enabled flags swapped.
		switch(phase)
		{
		case Phase.Gameplay:
			mLevelup.OnSessionEnd();
			mGameplay.OnSessionStart();
			mGameplay.enabled = true;
			mLevelup.enabled = false;
			break;
		case Phase.Levelup:
			mGameplay.OnSessionEnd();
			mLevelup.OnSessionStart();
			mGameplay.enabled = false;
			mLevelup.enabled = true;
			break;
		}
	}
	
	
	public static void PurchaseGold(int gold)
	{
		// The parameter hides the static field, so the field is reached through the class name.
		// The new total is not written to PlayerPrefs here.
		ManagerGeneral.gold += gold;
	}
	
	
	
	public static void PurchaseBlockAd()
	{
		isIAPAdBlock = true;
		// Stored so that Start restores the flag on the next launch.
		PlayerPrefs.SetInt("IAPBlockAd", 1);
	}
	
	public static void PurchaseArty()
	{
		isIAPUnlimitedArty = true;
		PlayerPrefs.SetInt("IAPUnlimitedArty", 1);
	}
	
	
}
