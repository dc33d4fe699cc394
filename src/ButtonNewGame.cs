/*
 * Draws the wide play button, which slides in from below the screen and back using
 * AnimatedObject's motion helpers. On click it either starts loading the scene or opens a warning
 * panel. Both outcomes go through ManagerMain, found in Awake.
 */
using UnityEngine;

public class ButtonNewGame : AnimatedObject {
	public GUIStyle stylePlay=new GUIStyle();
	public Rect rect=new Rect();
	public Rect rectOriginal=new Rect();
	public Rect rectNext=new Rect();
	private ManagerMain mMain=null;
	public bool isShowing=false;
	public bool isOrderPlaced=false;

	// Use this for initialization
	public override void Awake(){
		base.Awake();
		GameObject gb=GameObject.Find("ManagerMain");
		mMain=gb.GetComponent<ManagerMain>();
		isShowing=false;
		
		stylePlay=new GUIStyle();
		stylePlay.normal.background=Resources.Load("ButtonPlay") as Texture2D;
		stylePlay.active.background=ManagerLevelup.DarkenImage(stylePlay.normal.background,0.8f);

		// The button is 0.26 screen widths wide and 0.11 screen widths tall. Its hidden y is 0.7
		// screen heights below its visible y of 0.38 screen heights.
		rectOriginal=new Rect(Screen.width*0.67f,Screen.height*0.38f+Screen.height*0.7f,Screen.width*0.26f,Screen.width*0.11f);
		rect=rectOriginal;
		rectNext=new Rect(Screen.width*0.67f,Screen.height*0.38f,Screen.width*0.26f,Screen.width*0.11f);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	public override void Update () {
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
			if(GUI.Button(rect,string.Empty,stylePlay)){
				// When day is 1 or more, the warning panel opens after 0.3 seconds instead of
				// loading. Otherwise LoadScene runs after 0.4 seconds while the loading sign is
				// shown.
				if(mMain.day>=1){
					mMain.warningPanel.OnAactivateDelayed(0.3f);
				}
				else{
					Invoke("LoadScene",0.4f);
					mMain.loadingSign.GetComponent<Loading>().OnActivate();
				}
				// Both branches then call OnUnloadAllButton and play the click.
				mMain.OnUnloadAllButton();
				mMain.audioClick.Play();
			}
		}
	}
	
	public void LoadScene(){
		mMain.LoadScene();
	}
	
	public override void OnFinishMoving(){
		base.OnFinishMoving();
		rect.x=pEnd.x;
		rect.y=pEnd.y;
	}
	
	public void OnActivate(){
		StartMovingBounce(new Vector2(rectOriginal.x,rectOriginal.y),new Vector2(rectNext.x,rectNext.y),0.4f,true);
		StartColorChange(new Color(1,1,1,0),new Color(1,1,1,1),0.4f);
		Invoke("OnShow",0.01f);
		isOrderPlaced=true;
	}
	
	public void OnDeactivate(){
		// OnHide fires when the 0.2-second slide-out ends; this is shorter than the 0.4-second
		// entrance.
		Invoke("OnHide",0.2f);
		StartMoving(new Vector2(rectNext.x,rectNext.y),new Vector2(rectOriginal.x,rectOriginal.y),0.2f,false);
		StartColorChange(new Color(1,1,1,1),new Color(1,1,1,0),0.2f);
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
