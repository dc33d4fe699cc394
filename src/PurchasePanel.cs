/*
 * Purchase confirmation panel, drawn over a full-screen mask only while the quit panel is neither
 * showing nor has an order pending. OnActivate nudges it 0.02 widths right from its on-screen
 * origin and fades it in. Update follows the animated x and lays out both buttons from rect each
 * frame. Yes closes the panel after 0.2 s and Cancel closes it at once; closing slides back, fades
 * out and clears isShowing after 0.3 s.
 */
using UnityEngine;

public class PurchasePanel : AnimatedObject {
	
	public ManagerLevelup mLevelup;
	public Rect rect;
	public Rect rectOriginal;
	public Rect rectButtonPurchase;
	public Rect rectButtonCancel;
	public GUIStyle stylePanel;
	public GUIStyle stylePurchase;
	public GUIStyle styleCancel;
	
	public bool isShowing;
	public bool isOrderPlaced;
	
	public AudioSource audioClick;
	
	public virtual void Awake ()
	{
		isShowing = false;
		isOrderPlaced = false;
		
		// At 1366x768 it sits at (273.2, 153.6), 683 by 460.8 px.
		rectOriginal = new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.5f, Screen.height*0.6f);
		rect = rectOriginal;
		rectButtonPurchase = new Rect(rect.x+rect.width*0.05f, rect.y+rect.height*0.7f, Screen.width*0.2f, Screen.height*0.09f);
		rectButtonCancel = new Rect(rect.x+rect.width*0.35f, rect.y+rect.height*0.74f, Screen.width*0.28f, Screen.height*0.09f);
		
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("PurchasePanel") as Texture2D;
		
		stylePurchase = new GUIStyle();
		stylePurchase.normal.background = Resources.Load("ButtonYes") as Texture2D;
		stylePurchase.active.background = ManagerLevelup.DarkenImage(stylePurchase.normal.background, 0.8f);
		
		styleCancel = new GUIStyle();
		styleCancel.normal.background = Resources.Load("ButtonCancel") as Texture2D;
	}
	
	public override void Start ()
	{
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
		
		// Both buttons share one row; at 1366x768 at rest it lies at y 153.6 + 0.76 × 460.8 =
		// 503.8.
		rectButtonPurchase = new Rect(rect.x+rect.width*0.035f, rect.y+rect.height*0.76f, Screen.width*0.17f, Screen.height*0.12f);	
		rectButtonCancel = new Rect(rect.x+rect.width*0.62f, rect.y+rect.height*0.76f, Screen.width*0.17f, Screen.height*0.12f);
		
		// prevent order issued
		if (!isMoving) isOrderPlaced = false;
	}

	public void OnGUI() {
		 
		// Yields to the quit panel so only one of them takes clicks.
		if (isShowing && !mLevelup.mGeneral.quitPanel.isShowing && !mLevelup.mGeneral.quitPanel.isOrderPlaced) {
			
			// Depth 0 draws above GUI at higher depths, such as the zombie panel at 7.
			GUI.depth = 0;
			
			GUI.backgroundColor = currentColor;
			GUI.Label(new Rect(0,0,Screen.width,Screen.height), string.Empty, mLevelup.mGeneral.mGameplay.styleMask);	
			GUI.Label(rect, string.Empty, stylePanel);
			
			if (GUI.Button(rectButtonPurchase, string.Empty, stylePurchase)) {
				
				audioClick.Play();
				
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
		
		// Starts from the current x, so closing mid-slide continues from where the panel is.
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
	
}
