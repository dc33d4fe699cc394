/*
 * Shows a game-over panel with a results message, a quit button and a share button, drawn through
 * immediate-mode GUI and animated through the AnimatedObject base. OnActivate builds the message
 * from ManagerGeneral's kill and day records, asks the base to move the panel 2% of screen width
 * to the right and to fade alpha from 0 to 1 over 0.3 s, and turns drawing on shortly after.
 * Update copies the base's pCurrent.x into the panel while moving and rebuilds the text and button
 * rects from it each frame. Either button hides the panel, clears any showing ad banner and then
 * loads the main scene.
 */
using UnityEngine;

public class GameOverSharePanel : AnimatedObject 
{
	public ManagerGeneral mGeneral;

	public Rect rect;
	public Rect rectOriginal;
	public Rect rectQuit;
	public Rect rectShare;
	public Rect rectText;
	public GUIStyle stylePanel;
	public GUIStyle styleQuit;
	public GUIStyle styleShare;
	public GUIStyle styleText;
	private string str;
	
	public bool isShowing;
	public bool isOrderPlaced;
	public AudioSource audioClick;

	// Use this for initialization
	public virtual void Awake () 
	{
		isShowing = false;
		isOrderPlaced = false;

		GameObject o = GameObject.Find("ManagerGeneral");
		mGeneral = o.GetComponent<ManagerGeneral>();
	
		// On 1366×768 the panel is 573.7×337.9 at (409.8, 230.4).
		rectOriginal = new Rect(Screen.width * 0.3f, Screen.height * 0.3f,
		                        Screen.width * 0.42f, Screen.height * 0.44f);
		rect = rectOriginal;

		rectText = new Rect(rect.x + rect.width * 0.05f, rect.y + rect.height * 0.05f,
		                    rect.width * 0.88f, rect.height * 0.7f);
		rectQuit = new Rect(rect.x + rect.width * 0.15f, rect.y + rect.height * 0.74f,
		                    Screen.width * 0.28f, Screen.height * 0.09f);
		rectShare = new Rect(rect.x + rect.width * 0.51f, rect.y + rect.height * 0.74f,
		                      Screen.width * 0.46f, Screen.height * 0.09f);

		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("GameOverSharePanel") as Texture2D;

		styleQuit = new GUIStyle();
		styleQuit.normal.background = Resources.Load("ButtonQuit") as Texture2D;
		styleQuit.active.background = ManagerLevelup.DarkenImage(styleQuit.normal.background, 0.8f);

		styleShare = new GUIStyle();
		styleShare.normal.background = Resources.Load("ButtonShareFacebook") as Texture2D;
		styleShare.active.background = ManagerLevelup.DarkenImage(styleShare.normal.background, 0.8f);

		styleText = new GUIStyle();
		// Font size scales with screen width against 1366: 34 at 1366 wide, 17 at 683.
		styleText.fontSize = (int)(34 * Screen.width/1366.0f);
		// Color channels are given as 0-255 values divided by 255, since Color takes 0-1.
		styleText.normal.textColor = new Color(217.0f/255.0f, 192.0f/255.0f, 153.0f/255.0f);
		styleText.alignment = TextAnchor.UpperLeft;
		styleText.wordWrap = true;
	}

	public override void Start () 
	{
		base.Start();
	}
	
	public override void Update () 
	{
		base.Update();
		if (isMoving)
			rect.x = pCurrent.x;

		// Rebuilt every frame from rect so the buttons and text follow the panel as its x changes;
		// these replace the Awake values.
		rectQuit = new Rect(rect.x + rect.width * 0.04f, rect.y + rect.height * 0.68f,
		                    Screen.width * 0.12f, Screen.height * 0.1f);
		rectShare = new Rect(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.68f,
		                      Screen.width * 0.19f, Screen.height * .1f);
		rectText = new Rect(rect.x + rect.width * 0.06f, rect.y + rect.height * 0.08f,
		                    rect.width * 0.88f, rect.height * 0.7f);

		if (!isMoving)
			isOrderPlaced = false;
	}
	
	public void OnGUI()
	{
		if (isShowing)
		{
			GUI.depth = 1;
			GUI.backgroundColor = currentColor;
			GUI.Label(rect, string.Empty, stylePanel);
			// str is only built in OnActivate, the same call that schedules OnShow, so it is set
			// before this first draws.
			GUI.Label(rectText, str, styleText);


			if ( GUI.Button(rectQuit, string.Empty, styleQuit) )
			{
				audioClick.Play();
				OnDeactivate();
				Invoke("OnLoadMenu", 0.3f);
				
				if (mGeneral.mGameplay.isShowingAd)
				{
					mGeneral.mGameplay.isShowingAd = false;
					mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled = false;
					WP8CallBack.HideAd(string.Empty);
				}
			}
			if ( GUI.Button(rectShare, string.Empty, styleShare) )
			{
				audioClick.Play();
				OnDeactivate();
				// The share call runs before the scene change, and the menu load waits 2.3 s here
				// rather than 0.3 s.
				WP8CallBack.FireOpenUrlShare(string.Empty);
				Invoke("OnLoadMenu", 2.3f);
				
				if (mGeneral.mGameplay.isShowingAd)
				{
					mGeneral.mGameplay.isShowingAd = false;
					mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled = false;
					WP8CallBack.HideAd(string.Empty);
				}
			}
		}
	}
	
	public void OnActivate()
	{
		StartMoving(new Vector2(rectOriginal.x, rectOriginal.y), 
		            new Vector2(rectOriginal.x + Screen.width * 0.02f, rectOriginal.y), 0.3f, true);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.3f);
		
		Invoke("OnShow", 0.01f);
		isOrderPlaced = true;
		// The message reads the records at activation time, so later changes to them are not shown
		// until the next OnActivate.
		str = "Congratulations! \nYou killed " + ManagerGeneral.killRecord.ToString()
			+ " zombies and survived " + ManagerGeneral.dayRecord.ToString() + " days. \n\nSHARE the AWESOMENESS?";
		WP8CallBack.FireOpenUrlGetData("");
	}

	public void OnDeactivate()
	{
		// OnHide waits the same 0.3 s as the move and fade, so drawing stops when they end.
		Invoke("OnHide", 0.3f);
		StartMoving(new Vector2(rect.x, rect.y), 
		            new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.3f);
		
		// Records the time of this order in the base's t0Anim.
		t0Anim = Time.time;
		isOrderPlaced = true;
	}
	
	public void OnDeactivateDelayed(float delay)
	{
		Invoke("OnDeactivate", delay);
		isOrderPlaced = true;
	}
	
	public void OnAactivateDelayed(float delay)
	{
		Invoke("OnActivate", delay);
		isOrderPlaced = true;
	}
	
	public void OnLoadMenu()
	{
		Application.LoadLevel("SceneMain");
	}
	
	public void OnShow()
	{
		isShowing = true;
	}
	
	public void OnHide()
	{
		isShowing = false;
	}
}
