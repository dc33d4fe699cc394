/*
 * Draws a rate button that slides up from below the screen on activation and back on deactivation,
 * with the same motion layout as the other menu buttons. A click calls WP8CallBack.FireOpenUrlRate
 * with an empty string and plays ManagerMain's click sound. Unlike the play button, it does not
 * call OnUnloadAllButton.
 */
using UnityEngine;

public class ButtonRate : AnimatedObject {
	public GUIStyle styleButton=new GUIStyle();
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
		
		styleButton=new GUIStyle();
		styleButton.normal.background=Resources.Load("ButtonRate") as Texture2D;
		styleButton.active.background=ManagerLevelup.DarkenImage(styleButton.normal.background,0.8f);

		// When shown it sits 0.56 screen heights down, below the play button's 0.38. When hidden
		// it sits 0.7 screen heights lower.
		rectOriginal=new Rect(Screen.width*0.67f,Screen.height*0.56f+Screen.height*0.7f,Screen.width*0.26f,Screen.width*0.11f);
		rect=rectOriginal;
		rectNext=new Rect(Screen.width*0.67f,Screen.height*0.56f,Screen.width*0.26f,Screen.width*0.11f);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		// pCurrent drives only y; after animLength seconds from t0Anim, the move ends exactly on
		// pEnd.y.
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
				WP8CallBack.FireOpenUrlRate(string.Empty);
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
		// The 0.01-second delay makes the button clickable almost at once, while the entrance is
		// still running.
		Invoke("OnShow",0.01f);
		isOrderPlaced=true;
	}
	
	public void OnDeactivate(){
		// OnHide fires as the 0.2-second slide-out ends.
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
