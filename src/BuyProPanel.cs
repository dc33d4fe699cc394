/*
 * Shows a modal yes/no panel over a full-screen mask; the yes button starts a purchase through
 * ManagerLevelup's IAP panel. Awake builds the styles and a first layout, and Start looks up
 * ManagerLevelup, which OnGUI needs. Update re-lays out the text and buttons every frame so they
 * follow the panel as it slides horizontally. Nothing is drawn while the quit panel is showing or
 * has an order placed.
 */
using UnityEngine;

public class BuyProPanel : AnimatedObject {
	public ManagerLevelup mLevelup;
	public Rect rect=new Rect();
	public Rect rectOriginal=new Rect();
	public Rect rectButtonRate=new Rect();
	public Rect rectButtonCancel=new Rect();
	public Rect rectText=new Rect();
	public GUIStyle stylePanel=new GUIStyle();
	public GUIStyle styleRate=new GUIStyle();
	public GUIStyle styleCancel=new GUIStyle();
	public GUIStyle styleText=new GUIStyle();
	public string str="";
	public bool isShowing=false;
	public bool isOrderPlaced=false;

	public AudioSource audioClick;
	
	public virtual void Awake(){
		isShowing=false;
		isOrderPlaced=false;

		rectOriginal=new Rect(Screen.width*0.2f,Screen.height*0.3f,Screen.width*0.5f,Screen.height*0.47f);
		rect=rectOriginal;

		// The first Update replaces these three rects using different proportions, so Update's
		// values are the ones seen on screen.
		rectText=new Rect(rect.x+rect.width*0.12f,rect.y+rect.height*0.1f,rect.width*0.88f,rect.height*0.7f);
		rectButtonRate=new Rect(rect.x+rect.width*0.05f,rect.y+rect.height*0.7f,Screen.width*0.2f,Screen.height*0.09f);
		rectButtonCancel=new Rect(rect.x+rect.width*0.35f,rect.y+rect.height*0.74f,Screen.width*0.28f,Screen.height*0.09f);
		
		stylePanel=new GUIStyle();
		stylePanel.normal.background=Resources.Load("BuyProPanel") as Texture2D;

		styleRate=new GUIStyle();
		styleRate.normal.background=Resources.Load("ButtonYes") as Texture2D;
		styleRate.active.background=ManagerLevelup.DarkenImage(styleRate.normal.background,0.8f);

		styleCancel=new GUIStyle();
		styleCancel.normal.background=Resources.Load("ButtonNo") as Texture2D;
		styleCancel.active.background=ManagerLevelup.DarkenImage(styleCancel.normal.background,0.8f);
		
		styleText=new GUIStyle();
		// The font scales with screen width from 40 at 1366 pixels; at 1920 wide it is
		// 40*1920/1366 ≈ 56.2, which the cast truncates to 56.
		styleText.fontSize=(int)(40*Screen.width/1366f);
		styleText.normal.textColor=new Color(217f/255f,192f/255f,153f/255f);
		styleText.alignment=TextAnchor.UpperLeft;
		styleText.wordWrap=true;
	}
	
	// Use this for initialization
	public override void Start () {
		GameObject gb=GameObject.Find("ManagerLevelup");
		mLevelup=gb.GetComponent<ManagerLevelup>();

		base.Start();
	}
	
	// Update is called once per frame
	public override void Update(){
		base.Update();
		if(isMoving){
			// Only x follows the motion; y stays at rectOriginal.y.
			rect.x=pCurrent.x;
		}

		rectText=new Rect(rect.x+rect.width*0.09f,rect.y+rect.height*0.1f,rect.width*0.88f,rect.height*0.7f);
		rectButtonRate=new Rect(rect.x+rect.width*0.035f,rect.y+rect.height*0.69f,Screen.width*0.17f,Screen.height*0.12f);
		rectButtonCancel=new Rect(rect.x+rect.width*0.62f,rect.y+rect.height*0.69f,Screen.width*0.17f,Screen.height*0.12f);

		// isOrderPlaced is cleared on any frame with no motion running, including while a delayed
		// activation is still waiting.
		if(!isMoving){
			isOrderPlaced=false;
		}
	}
	
	public void OnGUI(){
		if(isShowing && !mLevelup.mGeneral.quitPanel.isShowing && !mLevelup.mGeneral.quitPanel.isOrderPlaced){
			// currentColor from the colour fade tints the mask, the panel and both buttons.
			GUI.backgroundColor=currentColor;
			GUI.Label(new Rect(0,0,Screen.width,Screen.height),string.Empty,mLevelup.mGeneral.mGameplay.styleMask);
			GUI.Label(rect,string.Empty,stylePanel);

			if(GUI.Button(rectButtonRate,string.Empty,styleRate)){
				audioClick.Play();
				mLevelup.panelIAP.OnButtonClickBuyUnlimitedArty();
				// The yes button hands off to the IAP panel and closes after 0.2 seconds; the no
				// button closes at once.
				OnDeactivateDelayed(0.2f);
			}
			if(GUI.Button(rectButtonCancel,string.Empty,styleCancel)){
				audioClick.Play();
				OnDeactivateDelayed(0);
			}
		}
	}
	
	public void OnActivate(){
		// Slides 0.02 screen widths right over 0.3 seconds while fading in. OnDeactivate slides
		// from wherever rect currently is back to rectOriginal.
		StartMoving(new Vector2(rectOriginal.x,rectOriginal.y),new Vector2(rectOriginal.x+Screen.width*0.02f,rectOriginal.y),0.3f,true);
		StartColorChange(new Color(1,1,1,0),new Color(1,1,1,1),0.3f);
		Invoke("OnShow",0.01f);
		isOrderPlaced=true;
	}
	
	public void OnDeactivate(){
		Invoke("OnHide",0.3f);
		StartMoving(new Vector2(rect.x,rect.y),new Vector2(rectOriginal.x,rectOriginal.y),0.3f,false);
		StartColorChange(new Color(1,1,1,1),new Color(1,1,1,0),0.3f);
		t0Anim=Time.time;
		isOrderPlaced=true;
	}
	
	public void OnDeactivateDelayed(float delay){
		Invoke("OnDeactivate",delay);
		isOrderPlaced=true;
	}
	
	public void OnAactivateDelayed(float delay){
		Invoke("OnActivate",delay);
		isOrderPlaced=true;
	}
	
	public void OnShow(){
		isShowing=true;
	}
	
	public void OnHide(){
		isShowing=false;
	}
}
