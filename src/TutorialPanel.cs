/*
 * A sliding, fading tutorial panel drawn with immediate-mode GUI. OnActivate and OnDeactivate
 * start a horizontal slide and an alpha fade. Invoke then flips isShowing, which controls drawing.
 * Update copies the animated x into the panel rectangle and rebuilds the button and text
 * rectangles from it, so they follow the slide. isOrderPlaced marks a pending transition until
 * movement stops.
 */
using UnityEngine;

public class TutorialPanel : AnimatedObject
{
	public ManagerGameplay mGameplay;
	public Rect rect, rectOriginal, rectNext, rectText;
	public GUIStyle stylePanel, styleNext, styleText;
	public string msg;
	public float t0Show;
	public bool isShowing, isShowingButton, isOrderPlaced;
	public AudioSource audioClick;

	public virtual void Awake()
	{
		isShowing = false;
		isShowingButton = true;
		isOrderPlaced = false;
		
		GameObject obj = GameObject.Find("ManagerGameplay");
		mGameplay = obj.GetComponent<ManagerGameplay>();
		
		// The layout is in screen fractions, so the panel covers 40% of the width and 40% of the
		// height at any resolution.
		rectOriginal = new Rect(Screen.width * 0.42f, Screen.height * 0.37f, Screen.width * 0.40f, Screen.height * 0.4f);
		rect = rectOriginal;
		rectNext = new Rect(rect.x + rect.width * 0.55f, rect.y + rect.height * 0.74f, 
											Screen.width * 0.28f, Screen.height * 0.09f);
		
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("TutorialPanel") as Texture2D;
		
		styleText = new GUIStyle();
		// The font scales against a 1366-pixel-wide reference: 36 px at 1366 wide and 18 px at 683
		// wide.
		styleText.fontSize = (int)(36 * Screen.width / 1366f);
		styleText.normal.textColor = new Color(0.996078431f, 0.996078431f, 0.976470588f);
		styleText.alignment = TextAnchor.UpperLeft;
		styleText.wordWrap = true;
		
		styleNext = new GUIStyle();
		styleNext.normal.background = Resources.Load("ButtonGotIt") as Texture2D;
		styleNext.active.background = ManagerLevelup.DarkenImage(styleNext.normal.background, 0.8f);
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update ();
		
		// Only x is animated; y stays at the Awake value.
		if (isMoving)
			rect.x = pCurrent.x;
		
		rectNext = new Rect(rect.x + rect.width * 0.33f, rect.y + rect.height * 0.67f, 
											rect.width * 0.32f, rect.height * 0.26f);
		rectText = new Rect(rect.x + rect.width * 0.07f, rect.y + rect.height * 0.11f, 
											rect.width * 0.85f, rect.height * 0.6f);
		
		// The flag set by an activation or deactivation request stays up while the slide runs and
		// is cleared on the first frame without movement.
		if (!isMoving)
			isOrderPlaced = false;
		
		// The text alpha pulses between 0.6 and 1.0 at about 1.6 cycles per second.
		styleText.normal.textColor = new Color(1f, 1f, 1f, 0.8f + 0.2f * Mathf.Sin(Time.time * 10f));
	}
	
	public void OnGUI()
	{
		if (isShowing)
		{
			GUI.depth = 1;
			GUI.backgroundColor = currentColor;
			GUI.Label(rect, "", stylePanel);
		}
	}
	
	public void Initialize(string msg)
	{
		this.msg = msg;
	}
	
	public void OnActivate()
	{
		// The panel slides right by 2% of the screen width over 0.2 s while fading in over 0.3 s.
		StartMoving(new Vector2(rectOriginal.x, rectOriginal.y),
		            new Vector2(rectOriginal.x + Screen.width * 0.02f, rectOriginal.y), 0.2f, true);
		StartColorChange(new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), 0.3f);
		
		Invoke("OnShow", 0.01f);
		isOrderPlaced = true;
	}
	
	public void OnDeactivate()
	{
		// Hiding is timed to match the 0.1 s slide and fade, so the panel disappears when the fade
		// ends.
		Invoke("OnHide", 0.1f);
		
		StartMoving(new Vector2(rect.x, rect.y),
		            new Vector2(rectOriginal.x, rectOriginal.y), 0.1f, false);
		StartColorChange(new Color(1f,1f,1f,1f), new Color(1f,1f,1f,0f), 0.1f);
		t0Anim = Time.time;
		isOrderPlaced = true;
	}
	
	public void OnDeactivateDelayed(float delay)
	{
		// Invoke looks the method up by its name string, so renaming OnDeactivate would silently
		// stop this delayed call.
		Invoke("OnDeactivate", delay);
		isOrderPlaced = true;
	}
	
	public void OnAactivateDelayed(float delay)
	{
		// The delayed target is found by its name string "OnActivate".
		Invoke("OnActivate", delay);
		isOrderPlaced = true;
	}
	
	public void OnLoadMenu()
	{
		Application.LoadLevel("SceneMain");
	}
	
	public void OnShow()
	{
		isShowing = true;
		t0Show = Time.time;
	}
	
	public void OnHide()
	{
		isShowing = false;
	}

}
