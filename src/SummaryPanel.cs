/*
 * Shows the end-of-day panel with kills, headshots and gold collected today. OnActivate slides it
 * in from beyond the left edge with a bounce and fade, and OnShow makes it drawn a moment later.
 * Pressing the button saves gold to PlayerPrefs and slides the panel back out. After the same 0.3
 * s, OnDayEnd switches ManagerGeneral to the Levelup phase. Update keeps the button rectangles
 * attached to the moving panel and fades the text along with it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SummaryPanel : AnimatedObject {

	public ManagerLevelup mLevelup;

	public Rect rect;
	public Rect rectOriginal;
	public Rect rectNext;
	public Rect rectCancel;
	public GUIStyle stylePanel;
	public GUIStyle styleNext;
	public GUIStyle styleText;
	public bool isShowing;
	/// <summary>
	/// Set whenever a show or hide is requested, and cleared by Update on any frame in which no
	/// slide is running.
	/// </summary>
	public bool isOrderPlaced;

	public AudioSource audioClick;
	public AudioSource audioAppear;

	public virtual void Awake () {
		isShowing = false;
		isOrderPlaced = false;
		// Requires a scene object named "ManagerLevelup" that carries a ManagerLevelup component.
		GameObject managerGO = GameObject.Find("ManagerLevelup");
		mLevelup = managerGO.GetComponent<ManagerLevelup>();
		// The panel starts 40% of the screen width left of the screen. At 1366 px wide it is 478
		// px wide at x = -546.
		rectOriginal = new Rect(-Screen.width * 0.4f, Screen.height * 0.15f, Screen.width * 0.35f, Screen.height * 0.7f);
		rect = rectOriginal;
		rectNext = new Rect(rect.x + rect.width * 0.15f, rect.y + rect.height * 0.74f, Screen.width * 0.28f, Screen.height * 0.09f);

		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("Summary") as Texture2D;
		styleNext = new GUIStyle();
		styleNext.normal.background = Resources.Load("ButtonAwesome") as Texture2D;
		styleNext.active.background = ManagerLevelup.DarkenImage(styleNext.normal.background, 0.8f);
		styleText = new GUIStyle();
		// Font size scales with screen width from 48 at 1366 px, so 1920 px gives 48 × 1920 / 1366
		// ≈ 67.
		styleText.fontSize = (int)(48 * Screen.width/1366f);
		styleText.normal.textColor = new Color(0.8509804f, 0.7529412f, 0.6f);
		styleText.alignment = TextAnchor.MiddleLeft;
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		if(isMoving){
			rect.x = pCurrent.x;
		}
		// Button rectangles are rebuilt every frame from rect so they move with the panel. The
		// value set in Awake is replaced on the first Update.
		rectNext = new Rect(rect.x + rect.width * 0.24f, rect.y + rect.height * 0.83f, Screen.width * 0.17f, Screen.height * 0.1f);
		rectCancel = new Rect(rect.x + rect.width * 0.62f, rect.y + rect.height * 0.66f, Screen.width * 0.12f, Screen.height * 0.1f);

		// Text alpha follows the fade, so the labels disappear together with the panel art.
		if(isColorChanging)
			styleText.normal.textColor = new Color(styleText.normal.textColor.r, styleText.normal.textColor.g, styleText.normal.textColor.b, currentColor.a);
		if(!isMoving)
			isOrderPlaced = false;
	}

	public void OnGUI(){
		if(isShowing){
			GUI.depth = 1;

			GUI.backgroundColor = currentColor;
			GUI.Label (rect, string.Empty, stylePanel);
			if(GUI.Button(rectNext, string.Empty, styleNext)){
				audioClick.Play();
				OnDeactivate();
				// OnDayEnd is delayed to match the 0.3 s exit slide.
				Invoke("OnDayEnd", 0.3f);
				PlayerPrefs.SetInt("gold", ManagerGeneral.gold);
			}

			// Values sit 24% of the screen width right of the panel edge, on rows 15% of the
			// screen height apart.
			Rect inherentRect = new Rect(rect.x + Screen.width * 0.24f, rect.y + Screen.height * 0.125f, Screen.width * 0.1f, Screen.height * 0.1f);
			GUI.Label(inherentRect, mLevelup.mGeneral.kill.ToString(), styleText);
			inherentRect = new Rect(rect.x + Screen.width * 0.24f, rect.y + Screen.height * 0.275f, Screen.width * 0.1f, Screen.height * 0.1f);
			GUI.Label(inherentRect, mLevelup.mGeneral.headshot.ToString(), styleText);
			inherentRect = new Rect(rect.x + Screen.width * 0.24f, rect.y + Screen.height * 0.425f, Screen.width * 0.1f, Screen.height * 0.1f);
			GUI.Label(inherentRect, mLevelup.mGeneral.goldCollectedToday.ToString(), styleText);
		}

	}

	public override void OnFinishMoving(){
		base.OnFinishMoving();
		rect.x = pEnd.x;
	}

	public void OnActivate(){
		// Slides 70% of the screen width to the right. At 1366 px that is from x = -546 to about
		// 410.
		StartMovingBounce(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + Screen.width * 0.7f, rectOriginal.y), 0.5f, true);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.5f);
		audioAppear.Play();
		Invoke("OnShow", 0.01f);
		isOrderPlaced = true;
	}
	
	public void OnDeactivate(){
		Invoke("OnHide", 0.3f);
		// Exits from wherever the panel currently is rather than from the fully shown position, so
		// it also works when called during the entry slide.
		StartMoving(new Vector2(rect.x, rect.y), new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.3f);
		t0Anim = Time.time;
		isOrderPlaced = true;
	}
	public void OnDeactivateDelayed(float delay){
		Invoke("OnDeactivate", delay);
		isOrderPlaced = true;
	}

	public void OnAactivateDelayed(float delay){
		Invoke("OnActivate", delay);
		isOrderPlaced = true;
	}

	public void OnDayEnd(){
		mLevelup.mGeneral.ChangePhase(ManagerGeneral.Phase.Levelup);
	}
	
	public void OnShow(){
		isShowing = true;
	}
	
	public void OnHide(){
		isShowing = false;
	}

}
