/*
 * Confirmation panel for pinning, drawn over a full-screen mask only while the quit panel is
 * neither showing nor has an order pending. OnActivate nudges it 0.02 widths right from its
 * on-screen origin and fades it in. Update follows the animated x and lays out both buttons from
 * rect. Yes calls the platform pin hook and closes after 0.2 s, No closes at once; closing slides
 * back, fades out and clears isShowing after 0.3 s.
 */
using UnityEngine;

public class PinPanel : AnimatedObject {
	
	public ManagerLevelup mLevelup;
	public Rect rect;
	public Rect rectOriginal;
	public Rect rectButtonPin;
	public Rect rectButtonCancel;
	public GUIStyle stylePanel;
	public GUIStyle stylePin;
	public GUIStyle styleCancel;
	
	public bool isShowing;
	public bool isOrderPlaced;
	
	public AudioSource audioClick;
	
	public virtual void Awake ()
	{
		isShowing = false;
		isOrderPlaced = false;
		
		// Starts on screen: at 1366x768 it sits at (273.2, 230.4), 683 by 361 px.
		rectOriginal = new Rect(Screen.width*0.2f, Screen.height*0.3f, Screen.width*0.5f, Screen.height*0.47f);
		rect = rectOriginal;
		rectButtonPin = new Rect(rect.x+rect.width*0.05f, rect.y+rect.height*0.7f, Screen.width*0.2f, Screen.height*0.09f);
		rectButtonCancel = new Rect(rect.x+rect.width*0.35f, rect.y+rect.height*0.74f, Screen.width*0.28f, Screen.height*0.09f);
		
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("PinPanel") as Texture2D;
		
		stylePin = new GUIStyle();
		stylePin.normal.background = Resources.Load("ButtonYes") as Texture2D;
		stylePin.active.background = ManagerLevelup.DarkenImage(stylePin.normal.background, 0.8f);
		
		styleCancel = new GUIStyle();
		styleCancel.normal.background = Resources.Load("ButtonNo") as Texture2D;
		styleCancel.active.background = ManagerLevelup.DarkenImage(styleCancel.normal.background, 0.8f);
	}
	
	public override void Start ()
	{
		// Looked up in Start; OnGUI reads its general manager's quit panel and gameplay mask every
		// frame.
		GameObject ao = GameObject.Find("ManagerLevelup");
		mLevelup = ao.GetComponent<ManagerLevelup>();
		
		base.Start ();	
	}
	
	public override void Update ()
	{
		base.Update ();
		
		// Update position in animation
		if (isMoving) {
			rect.x = pCurrent.x;
		}
		
		// At 1366x768 with rect at rest, Yes sits at x 297.1, y 479.5, 232 by 92 px, and No at x
		// 696.7 on the same row.
		rectButtonPin = new Rect(rect.x+rect.width*0.035f, rect.y+rect.height*0.69f, Screen.width*0.17f, Screen.height*0.12f);
		rectButtonCancel = new Rect(rect.x+rect.width*0.62f, rect.y+rect.height*0.69f, Screen.width*0.17f, Screen.height*0.12f);
		
		// prevent order issued
		if (!isMoving) isOrderPlaced = false;
	}
	
    public void OnGUI() {
		 
		// While the quit panel is up or mid-order, this panel draws nothing and takes no clicks.
		if (isShowing && !mLevelup.mGeneral.quitPanel.isShowing && !mLevelup.mGeneral.quitPanel.isOrderPlaced) {
			
			GUI.backgroundColor = currentColor;
			// The mask spans the whole screen behind the panel and shares its currentColor tint.
			GUI.Label(new Rect(0,0,Screen.width,Screen.height), string.Empty, mLevelup.mGeneral.mGameplay.styleMask);	
			GUI.Label(rect, string.Empty, stylePanel);
			
			if (GUI.Button(rectButtonPin, string.Empty, stylePin)) {
				
				audioClick.Play();
				
				WP8CallBack.Pin(string.Empty);
				
                OnDeactivateDelayed(0.2f);
			}
			
			
			if (GUI.Button(rectButtonCancel, string.Empty, styleCancel)) {
				audioClick.Play();
				OnDeactivateDelayed(0f);
			}
		}
	}
	
	public void OnActivate() 
        {
		// start move
		StartMoving(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + 0.02f*Screen.width, rectOriginal.y), 0.3f, true);
		StartColorChange(new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), 0.3f);
		
		Invoke ("OnShow", 0.01f);
		
		isOrderPlaced = true;
	}
	
	public void OnDeactivate()
	{
		Invoke ("OnHide", 0.3f);
		
		// Slides from the current x, so closing mid-animation starts where the panel is.
		StartMoving(new Vector2(rect.x, rect.y), new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1f,1f,1f,1f), new Color(1f,1f,1f,0f), 0.3f);
		
		t0Anim = Time.time;	
		
		isOrderPlaced = true;
	}
	
	public void OnDeactivateDelayed(float delay)
	{
		Invoke ("OnDeactivate", delay);
		
		isOrderPlaced = true;
	}
	
	public void OnAactivateDelayed(float delay)
	{
		Invoke ("OnActivate", delay);		
		
		isOrderPlaced = true;
	}
	
	public void OnShow() {		
		isShowing = true;
	}
	
	public void OnHide() {
		isShowing = false;
	}
	
}
