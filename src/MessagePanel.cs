/*
 * Shows a text message over a panel texture, with a single button that closes it, drawn with
 * immediate-mode GUI. OnActivate slides rect 2% of screen width to the right while fading it in,
 * then freezes Time.timeScale once the slide is over. OnDeactivate restores time, slides and fades
 * the panel back, and stops drawing it after 0.3 s. Update lays out the button and text rectangles
 * relative to rect every frame, and isOrderPlaced stays set from a request until the base class
 * reports that movement has stopped.
 */
using UnityEngine;

public class MessagePanel : AnimatedObject{
	
	public ManagerGeneral mGeneral;
	
	public Rect rect;
	public Rect rectOriginal;
	public Rect rectQuit;
	public Rect rectShare;
	public Rect rectText;
	
	public GUIStyle stylePanel;
	public GUIStyle styleQuit;
	public GUIStyle styleShare;
	public GUIStyle styleText;
	
	public string str;
	
	public bool isShowing;
	public bool isOrderPlaced;
	
	public AudioSource audioClick;
	
	public virtual void Awake(){
		
		isShowing = false;
		isOrderPlaced = false;
		
		// Needs an object named ManagerGeneral in the scene; if Find returns null, the
		// GetComponent call throws a NullReferenceException.
		GameObject goManagerGeneral = GameObject.Find("ManagerGeneral");
		mGeneral = goManagerGeneral.GetComponent<ManagerGeneral>();
		
		// The panel covers 42% by 44% of the screen at (23%, 28%). On 1366x768 that is x 314, y
		// 215, 574 by 338 px.
		rectOriginal = new Rect(Screen.width * 0.23f, Screen.height * 0.28f, Screen.width * 0.42f, Screen.height * 0.44f);
		rect = rectOriginal;
		rectText = new Rect(rect.x + rect.width * 0.05f, rect.y + rect.height * 0.05f, rect.width * 0.88f, rect.height * 0.7f);
		rectShare = new Rect(rect.x + rect.width * 0.55f, rect.y + rect.height * 0.74f, Screen.width * 0.28f, Screen.height * 0.09f);
		
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("GameOverSharePanel") as Texture2D;
		
		styleQuit = new GUIStyle();
		styleQuit.normal.background = Resources.Load("ButtonGotIt") as Texture2D;
		styleQuit.active.background = ManagerLevelup.DarkenImage(styleQuit.normal.background, 0.8f);
		
		styleText = new GUIStyle();
		// The font scales with screen width against a 1366 reference: 46 px at 1366 wide, and
		// (int)(46*1920/1366) = 64 at 1920.
		styleText.fontSize = (int)(46 * Screen.width / 1366f);
		styleText.normal.textColor = new Color(0.8509804f, 0.7529412f, 0.6f);
		styleText.alignment = TextAnchor.UpperLeft;
		styleText.wordWrap = true;
	}
	
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		
		// Only x follows the animation; y stays at rectOriginal.y because every move here is
		// horizontal.
		if (isMoving){
			rect.x = pCurrent.x;
		}
		
		// Rebuilt every frame so the button and text ride along with the sliding panel. The close
		// button sits 30% across and 68% down the panel.
		rectQuit = new Rect(rect.x + rect.width * 0.30f, rect.y + rect.height * 0.68f, Screen.width * 0.13f, Screen.height * 0.107f);
		rectShare = new Rect(rect.x + rect.width * 0.68f, rect.y + rect.height * 0.68f, Screen.width * 0.12f, Screen.height * 0.1f);
		rectText = new Rect(rect.x + rect.width * 0.06f, rect.y + rect.height * 0.08f, rect.width * 0.88f, rect.height * 0.7f);
		
		// The flag is cleared on any frame without movement, including frames where a delayed
		// request has been set but its Invoke has not fired yet.
		if (!isMoving){
			isOrderPlaced = false;
		}
	}
	
	public void OnGUI(){
		if (isShowing) {
			GUI.depth = 0;
			
			// Tinting with currentColor is what makes the whole panel fade, since the base class
			// animates its alpha from 0 to 1 or back.
			GUI.backgroundColor = currentColor;
			
			GUI.Label(rect, string.Empty, stylePanel);
			GUI.Label(rectText, str, styleText);
			
			if (GUI.Button(rectQuit, string.Empty, styleQuit)) {
				audioClick.Play();
				
				OnDeactivate();
			}
		}
	}
	
	public void OnActivate(){
		StartMoving(new Vector2(rectOriginal.x, rectOriginal.y), 
					new Vector2(rectOriginal.x + Screen.width * 0.02f, rectOriginal.y), 
					0.3f, true);
		StartColorChange(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 0.3f);
		
		// Invoke runs on scaled time, so any Invoke still pending when timeScale reaches 0 waits
		// until time resumes.
		Invoke("OnShow", 0.01f);
		
		// Time stops only after the 0.3 second slide ends, since a zero time scale would halt the
		// animation. Closing before then cancels it.
		Invoke("OnTimeStop", 0.4f);
		
		isOrderPlaced = true;
	}
	
	public void OnDeactivate(){
		// OnHide fires when the 0.3 s slide and fade end, because OnTimeResume below runs scaled
		// time again.
		Invoke("OnHide", 0.3f);
		StartMoving(new Vector2(rect.x, rect.y), 
					new Vector2(rectOriginal.x, rectOriginal.y), 
					0.3f, false);
		StartColorChange(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.3f);
		
		// Time resumes at once so the closing slide and fade can run, and a time stop still
		// pending from OnActivate is dropped.
		CancelInvoke("OnTimeStop");
		OnTimeResume();
		
		t0Anim = Time.time;
		
		isOrderPlaced = true;
	}
	
	/// <summary>
	/// Both delayed variants mark the order as placed right away, before their Invoke fires.
	/// </summary>
	public void OnDeactivateDelayed(float delay){
		Invoke("OnDeactivate", delay);
		
		isOrderPlaced = true;
	}
	
	public void OnAactivateDelayed(float delay){

		Invoke("OnActivate", delay);
		
		isOrderPlaced = true;
	}
	
	public void OnLoadMenu(){
		// Loads the menu scene by name, so SceneMain must be in the build settings.
		Application.LoadLevel("SceneMain");
	}
	
	public void OnShow(){
		isShowing = true;
	}
	
	public void OnHide(){
		isShowing = false;
		
	}
	
	public void OnTimeStop(){
		// A time scale of 0 stops every deltaTime-driven motion and scaled Invoke in the game
		// until OnTimeResume sets it back to 1.
		Time.timeScale = 0;
	}
	
	public void OnTimeResume(){
		Time.timeScale = 1;
	}
}
