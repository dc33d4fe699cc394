/*
 * Quit confirmation panel that freezes the game clock while open. OnActivate plays the click,
 * bounces the panel in from off-screen left with a fade from half alpha, and sets timeScale to 0
 * at 0.45 s, just after the 0.4 s animation. Quit closes it, loads SceneMain after 0.3 s and hides
 * the ad if one shows; Cancel only closes. The pin, purchase and rate panels read isShowing and
 * isOrderPlaced and stand aside while it is up.
 */
using UnityEngine;

public class QuitPanel : AnimatedObject {
	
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
	
	public virtual void Awake ()
	{
		isShowing = false;
		isOrderPlaced = false;
		
		
		// Found in Awake, so ManagerLevelup must exist when this panel wakes.
		GameObject ao = GameObject.Find("ManagerLevelup");
		mLevelup = ao.GetComponent<ManagerLevelup>();
		
		// At 1366 px wide x is -409.8; OnActivate moves it 0.6 widths right to 409.8.
		rectOriginal = new Rect(-Screen.width*0.3f, Screen.height*0.3f, Screen.width*0.35f, Screen.height*0.35f);
		rect = rectOriginal;
		rectQuit = new Rect(rect.x+rect.width*0.15f, rect.y+rect.height*0.74f, Screen.width*0.28f, Screen.height*0.09f);
		rectCancel = new Rect(rect.x+rect.width*0.55f, rect.y+rect.height*0.74f, Screen.width*0.28f, Screen.height*0.09f);
		
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("QuitPanel") as Texture2D;
		
		styleQuit = new GUIStyle();
		styleQuit.normal.background = Resources.Load("ButtonQuit") as Texture2D;
		styleQuit.active.background = ManagerLevelup.DarkenImage(styleQuit.normal.background, 0.8f);
		
		styleCancel = new GUIStyle();
		styleCancel.normal.background = Resources.Load("ButtonCancel") as Texture2D;
	}
	
	public override void Start ()
	{
		base.Start ();	
	}
	
	public override void Update ()
	{
		base.Update ();
		
		// Update position in animation
		if (isMoving) {
			rect.x = pCurrent.x;
		}
		
		// At 1366x768 at rest, Quit sits at x 428.9 and Cancel at x 706.2, both at y 407.8.
		rectQuit = new Rect(rect.x+rect.width*0.04f, rect.y+rect.height*0.66f, Screen.width*0.12f, Screen.height*0.1f);	
		rectCancel = new Rect(rect.x+rect.width*0.62f, rect.y+rect.height*0.66f, Screen.width*0.12f, Screen.height*0.1f);
		
		// prevent order issued
		if (!isMoving) isOrderPlaced = false;
	}
	
    public void OnGUI() {
	 
		if (isShowing) {
			GUI.backgroundColor = currentColor;
			GUI.Label(rect, string.Empty, stylePanel);	
			
			if (GUI.Button(rectQuit, string.Empty, styleQuit)) {
				
				audioClick.Play();
				
                OnDeactivate();
				
				// Fires only because OnDeactivate has just set timeScale back to 1, and Invoke
				// runs on scaled time.
				Invoke("OnLoadMenu", 0.3f);
				
				// hide ad
				if (mLevelup.mGeneral.mGameplay.isShowingAd == true)
				{
				mLevelup.mGeneral.mGameplay.HideAd();
				}
			}
			
			
			if (GUI.Button(rectCancel, string.Empty, styleCancel)) {
				
				audioClick.Play();
				
                OnDeactivate();
			}
		}
	}
	
	public override void OnFinishMoving ()
	{
		base.OnFinishMoving ();
		// Snaps to the exact end point so the resting x does not depend on the last frame's
		// interpolated value.
		isMoving = false;
		rect.x = pEnd.x;
	}
	
	public void OnActivate() 
        {
		audioClick.Play();
		
		StartMovingBounce(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + 0.6f*Screen.width, rectOriginal.y), 0.4f, true);
		StartColorChange(new Color(1f,1f,1f,0.5f), new Color(1f,1f,1f,1f), 0.4f);
		
		Invoke ("OnShow", 0.01f);
		
		// Delayed past the 0.4 s bounce so the animation can finish before the clock freezes.
		Invoke("OnTimeStop", 0.45f);
		
		isOrderPlaced = true;
	}
	
	public void OnDeactivate()
	{
		audioClick.Play();
		
		Invoke ("OnHide", 0.3f);
		
		// Resumed before the animation starts, because a frozen clock would stall the slide-out
		// and the delayed OnHide; a time stop still pending from OnActivate is dropped.
		CancelInvoke("OnTimeStop");
		OnTimeResume();
		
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
	
	public void OnLoadMenu()
	{
        Application.LoadLevel("SceneMain");
	}
	
	public void OnShow() {		
		isShowing = true;
	}
	
	public void OnHide() {
		isShowing = false;
	}
	
	public void OnTimeStop()
	{
		Time.timeScale = 0f;
	}
	
	public void OnTimeResume()
	{
		Time.timeScale = 1f;
	}
}
