/*
 * Shows the saved day and save date on a panel that slides in from off-screen left and fades in,
 * and lets the player load that game or go back to the menu buttons. OnActivate and OnDeactivate
 * start the slide and fade, Update copies the animated x into rect and rebuilds both button rects
 * from it, and OnGUI draws only while isShowing, which delayed Invoke calls switch. isOrderPlaced
 * is set by each activate or deactivate call, and Update clears it on any frame where isMoving is
 * false.
 */
using UnityEngine;

/// <summary>
/// Resume panel of the main menu: slides in from off-screen left with the saved day and the date
/// it was saved, and either loads the saved game or returns to the menu buttons.
/// </summary>
public class LoadPanel : AnimatedObject {

	public ManagerMain mMain;

	public Rect rect;
	public Rect rectOriginal;
	public Rect rectLoad;
	public Rect rectCancel;

	public GUIStyle stylePanel;
	public GUIStyle styleLoad;
	public GUIStyle styleCancel;
	public GUIStyle styleText;

	public bool isShowing;
	public bool isOrderPlaced;

	public string strSave;

	public AudioSource audioClick;


	public override void Awake() {
		base.Awake();
		isShowing = false;
		isOrderPlaced = false;

		GameObject g = GameObject.Find("ManagerMain");
		mMain = g.GetComponent<ManagerMain>();

		// Starts 30% of the screen width past the left edge; OnActivate slides it 60% to the
		// right, so at rest it spans 0.30 to 0.76 of the screen width.
		rectOriginal = new Rect(-Screen.width * 0.30f, Screen.height * 0.20f, Screen.width * 0.46f, Screen.height * 0.46f);
		rect = rectOriginal;

		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("LoadPanel") as Texture2D;

		styleLoad = new GUIStyle();
		styleLoad.normal.background = Resources.Load("ButtonPlay") as Texture2D;
		styleLoad.active.background = ManagerLevelup.DarkenImage(styleLoad.normal.background, 0.8f);

		styleCancel = new GUIStyle();
		styleCancel.normal.background = Resources.Load("ButtonCancel") as Texture2D;

		styleText = new GUIStyle();
		styleText.fontSize = (int)(48 * Screen.width / 1366f);
		styleText.normal.textColor = new Color(0.8509804f, 0.7529412f, 0.6f);
		styleText.alignment = TextAnchor.MiddleLeft;

		// With no save stored, the defaults give "Day 0" and an empty date.
		strSave = "Day " + PlayerPrefs.GetInt("day", 0) + "\nSaved " + PlayerPrefs.GetString("dateSaved", string.Empty);
	}


	public override void Update() {

		base.Update();

		if (isMoving) {
			rect.x = pCurrent.x;
		}

		// Rebuilt every frame from rect, so the buttons ride along with the sliding panel; at rest
		// the Load button ends at 0.30 + 0.46 * 0.71 + 0.12 ≈ 0.75 of the screen width, just
		// inside the panel's right edge.
		rectLoad = new Rect(rect.x + rect.width * 0.71f, rect.y + rect.height * 0.74f, Screen.width * 0.12f, Screen.height * 0.10f);
		rectCancel = new Rect(rect.x + rect.width * 0.02f, rect.y + rect.height * 0.74f, Screen.width * 0.12f, Screen.height * 0.10f);

		if (!isMoving) {
			isOrderPlaced = false;
		}

		if (isColorChanging) {
			styleText.normal.textColor = new Color(styleText.normal.textColor.r,
			                                       styleText.normal.textColor.g,
			                                       styleText.normal.textColor.b,
			                                       currentColor.a);
		}
	}


	public void OnGUI() {

		if (isShowing) {

			GUI.depth = 1;

			GUI.backgroundColor = currentColor;
			GUI.Label(rect, "", stylePanel);
			GUI.Label(new Rect(rect.x + rect.width * 0.1f, rect.y + rect.height * 0.15f, rect.width * 0.8f, rect.height * 0.5f), strSave, styleText);

			if (GUI.Button(rectCancel, "", styleCancel)) {
				audioClick.Play();
				OnDeactivate();

				mMain.OnLoadAllButton();
			}

			if (GUI.Button(rectLoad, "", styleLoad)) {
				// The scene loads 0.4 s later, after the 0.3 s slide-out started below has run.
				Invoke("LoadScene", 0.4f);
				mMain.loadingSign.GetComponent<Loading>().OnActivate();

				audioClick.Play();
				OnDeactivate();
			}
		}
	}


	public void LoadScene() {
		mMain.LoadScene();
	}


	public override void OnFinishMoving() {
		base.OnFinishMoving();

		isMoving = false;
		// Snaps to the exact end, so the last animated frame cannot leave the panel short of it.
		rect.x = pEnd.x;
	}


	public void OnActivate() {
		StartMovingBounce(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + Screen.width * 0.6f, rectOriginal.y), 0.3f, true);
		StartColorChange(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), 0.3f);
		Invoke("OnShow", 0.01f);

		isOrderPlaced = true;
	}


	public void OnDeactivate() {
		// Hidden after 0.3 s, the length of the slide and fade, so OnGUI keeps drawing the panel
		// until it has left.
		Invoke("OnHide", 0.3f);
		StartMoving(new Vector2(rect.x, rect.y), new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 0.3f);
		t0Anim = Time.time;

		isOrderPlaced = true;
	}


	public void OnAactivateDelayed(float delay) {
		Invoke("OnActivate", delay);
		isOrderPlaced = true;
	}


	public void OnShow() {
		isShowing = true;
	}


	public void OnHide() {
		isShowing = false;
	}

}
