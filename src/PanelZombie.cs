/*
 * Shows a slide-in text panel with one dismiss button, kept in screen space and mirrored by this
 * object's world transform. OnActivate pauses gameplay, bounces the panel in from off-screen left
 * while fading it in, and turns drawing on shortly after. Update copies the animated x into rect
 * and rebuilds the text and button rects from it every frame. The button runs OnDeactivate, which
 * slides and fades the panel out, tells gameplay it was dismissed, then after 0.3 s detaches the
 * held zombie and deactivates the object.
 */
using UnityEngine;

public class PanelZombie : AnimatedObject {
	
	public Transform zombie;
	public ManagerGeneral mGeneral;
	public Rect rect;
	public Rect rectOriginal;
	public Rect rectQuit;
	public Rect rectShare;
	public Rect rectText;	
	public GUIStyle styleGotIt;
	public GUIStyle styleShare;
	public GUIStyle styleText;
	public string str;
	
	public bool isShowing;
	public bool isOrderPlaced;
	
	public AudioSource audioClick;
	
	public override void Awake ()
	{
		isShowing = false;
		isOrderPlaced = false;
		
		GameObject ao = GameObject.Find("ManagerGeneral");
		mGeneral = ao.GetComponent<ManagerGeneral>();
		

		// Starts left of the screen: at 1366 px wide x is -409.8, and OnActivate slides it 0.7
		// widths right to 546.4.
		rectOriginal = new Rect(-Screen.width*0.3f, Screen.height*0.52f, Screen.width*0.42f, Screen.height*0.44f);
		rect = rectOriginal;
		
		transform.position = BunkerMe.CastRayToWorld(new Vector2(rectOriginal.x,rectOriginal.y));

		rectText = new Rect(rect.x-rect.width*0.05f, rect.y+rect.height*0.05f, rect.width*0.88f, rect.height*0.6f);
		rectShare = new Rect(rect.x+rect.width*0.55f, rect.y+rect.height*0.74f, Screen.width*0.28f, Screen.height*0.09f);
		
		
		styleGotIt = new GUIStyle();
		styleGotIt.normal.background = Resources.Load("ButtonGotIt") as Texture2D;
		styleGotIt.active.background = ManagerLevelup.DarkenImage(styleGotIt.normal.background, 0.8f);

		styleText = new GUIStyle();
		styleText.font = (Font)Resources.Load("Font/cinnamon cake");
		// Scales with screen width from 46 at 1366 px; at 683 px it becomes 23.
		styleText.fontSize = (int)(46*Screen.width/1366f);
		styleText.normal.textColor = new Color(217f/255f, 192f/255f, 153f/255f);
		styleText.alignment = TextAnchor.MiddleLeft;
		styleText.wordWrap = true;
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
			transform.position = BunkerMe.CastRayToWorld(pCurrent);
		}

		// Rebuilt each frame from rect so the button and text follow the slide; the rects set in
		// Awake only last until the first Update.
		rectQuit = new Rect(rect.x-rect.width*0.15f, rect.y+rect.height*0.28f, Screen.width*0.13f, Screen.height*0.107f);	
		rectShare = new Rect(rect.x+rect.width*0.68f, rect.y+rect.height*0.68f, Screen.width*0.12f, Screen.height*0.1f);
		rectText = new Rect(rect.x-rect.width*0.2f, rect.y-rect.height*0.5f, rect.width*0.72f, rect.height*0.7f);	
		
		// prevent order issued
		if (!isMoving) isOrderPlaced = false;
	}
	
    public void OnGUI() {
		 
		if (isShowing) {
			
			// Lower depth draws on top, so GUI from scripts at depth 0, such as PurchasePanel,
			// covers this panel.
			GUI.depth = 7;
			
			GUI.backgroundColor = currentColor;
			GUI.Label(rectText, str, styleText);
			
			if (GUI.Button(rectQuit, string.Empty, styleGotIt)) {
				audioClick.Play();
				OnDeactivate();
			}
		}
	}
	
	public override void OnFinishMoving ()
	{
		base.OnFinishMoving ();
		isMoving = false;
		rect.x = pEnd.x;
	}

	public void OnActivate() 
	{
		StartMovingBounce(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + 0.7f*Screen.width, rectOriginal.y), 0.5f, true);
		StartColorChange(new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), 0.5f);
		
		Invoke ("OnShow", 0.01f);
		
		isOrderPlaced = true;
		
		mGeneral.mGameplay.isPaused = true;
	}
	
	public void OnDeactivate()
	{
		// OnHide fires at 0.3 s with the fade, while the 1 s slide back is still running.
		Invoke ("OnHide", 0.3f);
		
		StartMoving(new Vector2(rect.x, rect.y), new Vector2(rectOriginal.x, rectOriginal.y), 1f, false);
		StartColorChange(new Color(1f,1f,1f,1f), new Color(1f,1f,1f,0f), 0.3f);
		t0Anim = Time.time;		
		
		isOrderPlaced = true;
		
		mGeneral.mGameplay.OnDismissZombiePanel();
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
		
		// Gameplay pauses at once, before the delayed OnActivate pauses it again.
		mGeneral.mGameplay.isPaused = true;
	}
	
	public void OnLoadMenu()
	{
        Application.LoadLevel("SceneMain");
	}
	
	public void OnShow() {
		isShowing = true;
	}
	
	public void OnHide() {
		// Unparented first so the zombie is not deactivated along with this object.
		if (zombie!=null) 
		{
			zombie.parent = null;
			zombie = null;
		}
		
		isShowing = false;
		gameObject.SetActive(false);
	}
	
	public void OnTimeStop()
	{
		// freeze in game
		Time.timeScale = 0f;
	}
	
	public void OnTimeResume()
	{
		Time.timeScale = 1f;
	}
	
}
