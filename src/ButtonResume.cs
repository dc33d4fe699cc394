/*
 * Draws the resume button, which slides up from below the screen when activated and back when
 * deactivated. A click opens ManagerMain's load panel after 0.1 seconds, calls OnUnloadAllButton
 * and plays the click sound. The layout and motion code matches the other menu buttons.
 */
using UnityEngine;

public class ButtonResume : AnimatedObject {
	public GUIStyle styleButton=new GUIStyle();
	public Rect rect=new Rect();
	public Rect rectOriginal=new Rect();
	public Rect rectNext=new Rect();
	private ManagerMain mMain=null;
	public bool isShowing=false;
	public bool isOrderPlaced=false;

	// Use this for initialization
	public override void  Awake(){
		base.Awake();
		GameObject gb=GameObject.Find("ManagerMain");
		mMain=gb.GetComponent<ManagerMain>();
		isShowing=false;
		
		styleButton=new GUIStyle();
		styleButton.normal.background=Resources.Load("ButtonResume") as Texture2D;
		styleButton.active.background=ManagerLevelup.DarkenImage(styleButton.normal.background,0.8f);

		// This is the highest of the menu buttons, at 0.2 screen heights. The hidden copy is 0.7
		// screen heights lower, so a 1080-pixel screen gives y 216 when shown and 972 when hidden.
		rectOriginal=new Rect(Screen.width*0.67f,Screen.height*0.2f+Screen.height*0.7f,Screen.width*0.26f,Screen.width*0.11f);
		rect=rectOriginal;
		rectNext=new Rect(Screen.width*0.67f,Screen.height*0.2f,Screen.width*0.26f,Screen.width*0.11f);
	}
	
	// Use this for initialization
	void Start(){
	
	}
	
	// Update is called once per frame
	public override void Update(){
		base.Update();
		if(isMoving){
			rect.y=pCurrent.y;
			if(Time.time-t0Anim>animLength){
				isMoving=false;
				rect.y=pEnd.y;
			}
		}
	}

	void OnGUI(){
		if(isShowing){
			if(GUI.Button(rect,string.Empty,styleButton)){
				mMain.loadPanel.OnAactivateDelayed(0.1f);
				mMain.OnUnloadAllButton();
				mMain.audioClick.Play();
			}
		}
	}

	public void LoadScene(){
		mMain.LoadScene();
	}

	/// <summary>
	/// Snaps both coordinates to the motion's end point.
	/// </summary>
	public override void OnFinishMoving(){
		base.OnFinishMoving();
		rect.x=pEnd.x;
		rect.y=pEnd.y;
	}

	/// <summary>
	/// The entrance runs over 0.4 seconds while alpha fades from 0 to 1.
	/// </summary>
	public void OnActivate(){
		StartMovingBounce(new Vector2(rectOriginal.x,rectOriginal.y),new Vector2(rectNext.x,rectNext.y),0.4f,true);
		StartColorChange(new Color(1,1,1,0),new Color(1,1,1,1),0.4f);
		Invoke("OnShow",0.01f);
		isOrderPlaced=true;
	}

	public void OnDeactivate(){
		Invoke("OnHide",0.2f);
		StartMoving(new Vector2(rectNext.x,rectNext.y),new Vector2(rectOriginal.x,rectOriginal.y),0.2f,false);
		StartColorChange(new Color(1,1,1,1),new Color(1,1,1,0),0.2f);
		// Update's timeout is measured from this time.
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
