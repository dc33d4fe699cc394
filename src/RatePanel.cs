/*
 * Rating prompt drawn over a full-screen mask only while the quit panel is neither showing nor has
 * an order pending. OnActivate bounces it in from off-screen left and fades it in from half alpha.
 * Update follows the animated x and rebuilds both buttons from rect every frame. Yes records the
 * answer, opens the platform rating page and closes after 0.2 s; No closes at once. Closing slides
 * back, fades out and clears isShowing after 0.3 s.
 */
using UnityEngine;

public class RatePanel : AnimatedObject {
	
	public ManagerLevelup mLevelup;
	public Rect rect;
	public Rect rectOriginal;
	public Rect rectButtonRate;
	public Rect rectButtonCancel;
	public GUIStyle stylePanel;
	public GUIStyle styleRate;
	public GUIStyle styleCancel;
	
	public bool isShowing;
	public bool isOrderPlaced;
	
	public AudioSource audioClick;
	
	public virtual void Awake ()
	{
		isShowing = false;
		isOrderPlaced = false;
		
		// At 1366 px wide x is -409.8; OnActivate bounces it 0.55 widths right to 341.5.
		rectOriginal = new Rect(-Screen.width*0.3f, Screen.height*0.3f, Screen.width*0.5f, Screen.height*0.47f);
		rect = rectOriginal;
		rectButtonRate = new Rect(rect.x+rect.width*0.05f, rect.y+rect.height*0.7f, Screen.width*0.2f, Screen.height*0.09f);
		rectButtonCancel = new Rect(rect.x+rect.width*0.35f, rect.y+rect.height*0.74f, Screen.width*0.28f, Screen.height*0.09f);
		
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("RatePanel") as Texture2D;
		
		styleRate = new GUIStyle();
		styleRate.normal.background = Resources.Load("ButtonYes") as Texture2D;
		styleRate.active.background = ManagerLevelup.DarkenImage(styleRate.normal.background, 0.8f);
		
		styleCancel = new GUIStyle();
		styleCancel.normal.background = Resources.Load("ButtonNo") as Texture2D;
		styleCancel.active.background = ManagerLevelup.DarkenImage(styleCancel.normal.background, 0.8f);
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
		
		// At 1366x768 at rest, Rate sits at x 365.3 and Cancel at x 765.0, both at y 479.5.
		rectButtonRate = new Rect(rect.x+rect.width*0.035f, rect.y+rect.height*0.69f, Screen.width*0.17f, Screen.height*0.12f);
		rectButtonCancel = new Rect(rect.x+rect.width*0.62f, rect.y+rect.height*0.69f, Screen.width*0.17f, Screen.height*0.12f);
		
		// prevent order issued
		if (!isMoving) isOrderPlaced = false;
	}
	
    public void OnGUI() {
		 
		// While the quit panel is up or mid-order, this panel draws nothing and takes no clicks.
		if (isShowing && !mLevelup.mGeneral.quitPanel.isShowing && !mLevelup.mGeneral.quitPanel.isOrderPlaced) {
			
			GUI.backgroundColor = currentColor;
			GUI.Label(new Rect(0,0,Screen.width,Screen.height), string.Empty, mLevelup.mGeneral.mGameplay.styleMask);	
			GUI.Label(rect, string.Empty, stylePanel);

			if (GUI.Button(rectButtonRate, string.Empty, styleRate)) {
				
				audioClick.Play();
				
                // PlayerPrefs keeps the value across launches; the No button leaves it unset.
                PlayerPrefs.SetInt("RatePrompt", 1);
                WP8CallBack.FireOpenUrlRate(string.Empty);

                OnDeactivateDelayed(0.2f);
			}
			
			
			if (GUI.Button(rectButtonCancel, string.Empty, styleCancel)) {
				audioClick.Play();
				OnDeactivateDelayed(0f);
			}
		}
	}
	


	public override void OnFinishMoving ()
	{
		base.OnFinishMoving ();
		// Clears the moving state and snaps rect to the exact end, so the resting x does not
		// depend on the last frame.
		isMoving = false;
		rect.x = pEnd.x;
	}
	
	public void OnActivate() 
        {
		// start move
		StartMovingBounce(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + 0.55f*Screen.width, rectOriginal.y), 0.4f, true);
		StartColorChange(new Color(1f,1f,1f,0.5f), new Color(1f,1f,1f,1f), 0.4f);
		
		Invoke ("OnShow", 0.01f);
		
		isOrderPlaced = true;
	}
	
	public void OnDeactivate()
	{
		Invoke ("OnHide", 0.3f);
		
		// Starts from the current x, so closing mid-bounce continues from where the panel is.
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
