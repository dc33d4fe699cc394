/*
 * Draws a square music toggle button with the immediate-mode GUI. It slides in from below the
 * screen on OnActivate and back out on OnDeactivate, using AnimatedObject's motion and colour
 * helpers. Awake finds ManagerMain, whose audio sources and timer a click changes, and isShowing
 * controls both drawing and clicks.
 */
using UnityEngine;

public class ButtonMusic : AnimatedObject {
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
		styleButton.normal.background=Resources.Load("ButtonMusicOn") as Texture2D;
		styleButton.active.background=ManagerLevelup.DarkenImage(styleButton.normal.background,0.8f);

		// The hidden spot is 0.7 screen heights below the visible one: at 1080 pixels high,
		// rectNext.y is 799.2 and rectOriginal.y is 1555.2. The height also uses Screen.width,
		// which keeps the button square.
		rectOriginal=new Rect(Screen.width*0.8f,Screen.height*0.74f+Screen.height*0.7f,Screen.width*0.11f,Screen.width*0.11f);
		rect=rectOriginal;
		rectNext=new Rect(Screen.width*0.8f,Screen.height*0.74f,Screen.width*0.11f,Screen.width*0.11f);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		if(isMoving){
			rect.y=pCurrent.y;
			// Once more than animLength seconds have passed since t0Anim, the motion stops and y
			// snaps to pEnd.y.
			if(Time.time-t0Anim>animLength){
				isMoving=false;
				rect.y=pEnd.y;
			}
		}
	}
	
	void OnGUI(){
		if(isShowing){
			if(GUI.Button(rect,string.Empty,styleButton)){
				// Volume is only ever set to exactly 0 or 1 here, so a muted state turns sound on
				// and anything else mutes it. The choice is saved under "volume" and the texture
				// is swapped to match.
				if(mMain.audioBG.volume==0){
					mMain.audioBG.volume=1f;
					mMain.audioRoar.volume=1f;
					mMain.tTillNextAudio=UnityEngine.Random.Range(0.2f,3);
					PlayerPrefs.SetFloat("volume",1f);
					styleButton.normal.background=Resources.Load("ButtonMusicOn") as Texture2D;
					styleButton.active.background=ManagerLevelup.DarkenImage(styleButton.normal.background,0.8f);
				}
				else{
					mMain.audioBG.volume=0f;
					mMain.audioRoar.volume=0f;
					mMain.tTillNextAudio=999f;
					PlayerPrefs.SetFloat("volume",0f);
					styleButton.normal.background=Resources.Load("ButtonMusicOff") as Texture2D;
					styleButton.active.background=ManagerLevelup.DarkenImage(styleButton.normal.background,0.8f);
				}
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
		// Hiding waits out the full 0.3-second slide-out, so the button stays drawn while it
		// leaves.
		Invoke("OnHide",0.3f);
		StartMoving(new Vector2(rectNext.x,rectNext.y),new Vector2(rectOriginal.x,rectOriginal.y),0.3f,false);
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
