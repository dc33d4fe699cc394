/*
 * Shows a game-over panel with a quit button, drawn through immediate-mode GUI and animated
 * through the AnimatedObject base. OnActivate asks the base to move from rectOriginal to a point
 * 2% of screen width to its right and to take alpha from 0 to 1 over 0.3 s; OnDeactivate reverses
 * both and then hides the panel. Update copies the base's pCurrent.x into the panel while moving.
 * Pressing quit hides the panel, clears any showing ad banner and loads the main scene.
 */
using UnityEngine;

public class GameOverPanel : AnimatedObject 
{
	public ManagerLevelup mLevelup;

	public Rect rect;
	public Rect rectOriginal;
	public Rect rectQuit;
	public Rect rectCancel;
	public GUIStyle stylePanel;
	public GUIStyle styleQuit;
	public GUIStyle styleCancel;

	public bool isShowing;
	public bool isOrderPlaced;
	public AudioSource audioClick;
	
	// Use this for initialization
	public virtual void Awake () 
	{
		isShowing = false;
		isOrderPlaced = false;

		GameObject o = GameObject.Find("ManagerLevelup");
		mLevelup = o.GetComponent<ManagerLevelup>();

		// The panel is sized and placed in screen fractions; on 1366×768 it is 546.4×322.56 at
		// (409.8, 230.4).
		rectOriginal = new Rect(Screen.width * 0.3f, Screen.height * 0.3f, 
		                        Screen.width * 0.4f, Screen.height * 0.42f);
		rect = rectOriginal;

		rectQuit = new Rect(rect.x + rect.width * 0.15f, rect.y + rect.height * 0.74f,
		                    Screen.width * 0.28f, Screen.height * 0.09f);
		rectCancel = new Rect(rect.x + rect.width * 0.55f, rect.y + rect.height * 0.74f,
		                      Screen.width * 0.28f, Screen.height * 0.09f);

		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("GameOverPanel") as Texture2D;

		styleQuit = new GUIStyle();
		styleQuit.normal.background = Resources.Load("ButtonQuit") as Texture2D;
		styleQuit.active.background = ManagerLevelup.DarkenImage(styleQuit.normal.background, 0.8f);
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

		// These are rebuilt every frame from rect, replacing the Awake values, so the buttons
		// follow the panel; on 1366×768 quit sits 196.7 right of the panel's left edge and 235.5
		// below its top, 163.9×69.1 in size.
		rectQuit = new Rect(rect.x + rect.width * 0.36f, rect.y + rect.height * 0.73f,
		                    Screen.width * 0.12f, Screen.height * 0.09f);
		rectCancel = new Rect(rect.x + rect.width * 0.62f, rect.y + rect.height * 0.66f,
		                      Screen.width * 0.12f, Screen.height * 0.1f);

		// isOrderPlaced is cleared on any frame with no move running, so it stays set only while
		// one runs.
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
		
			if ( GUI.Button(rectQuit, string.Empty, styleQuit) )
			{
				audioClick.Play();
				OnDeactivate();
				Invoke("OnLoadMenu", 0.3f);
				
				if (mLevelup.mGeneral.mGameplay.isShowingAd)
				{
					mLevelup.mGeneral.mGameplay.isShowingAd = false;
					mLevelup.mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled = false;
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
		
		// isShowing turns on 0.01 s later, so OnGUI starts drawing just after the move and fade
		// are started.
		Invoke("OnShow", 0.01f);
		isOrderPlaced = true;
	}

	public void OnDeactivate()
	{
		// OnHide waits the same 0.3 s as the move and fade, so drawing stops when they end.
		Invoke("OnHide", 0.3f);
		StartMoving(new Vector2(rect.x, rect.y), 
		            new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.3f);
		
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
