/*
 * Shows a confirmation panel that slides in from the left, shakes briefly after landing, and
 * offers cancel and confirm buttons drawn with immediate-mode GUI. OnActivate and OnDeactivate
 * start the slide and fade through the AnimatedObject base. Each frame, Update copies the animated
 * x into rect and rebuilds both button rects from it. Cancel slides the panel out and calls back
 * into ManagerMain; confirm clears saved progress, shows the loading sign and reloads the gameplay
 * scene. Drawing happens only while isShowing is true, which the delayed OnShow and OnHide calls
 * switch on and off.
 */
using UnityEngine;

public class WarningDeletePanel : AnimatedObject {

	public ManagerMain mMain;

	public Rect rect;
	public Rect rectOriginal;
	public Rect rectNext;
	public Rect rectCancel;
	
	public GUIStyle stylePanel;
	public GUIStyle styleNext;
	public GUIStyle styleCancel;
	public GUIStyle styleText;

	public bool isShowing;
	public bool isOrderPlaced;

	public bool isShaking;
	public float shakeLength;
	public float t0Shake;

	public AudioSource audioClick;


	public virtual void Awake() {
		isShowing = false;
		isOrderPlaced = false;

		GameObject g = GameObject.Find("ManagerMain");
		mMain = g.GetComponent<ManagerMain>();

		shakeLength = 1.0f;

		// The panel starts off-screen at -30% of the screen width, and OnActivate moves it by 60%,
		// so it lands at +30%: on a 1366-pixel screen it goes from -409.8 to 409.8.
		rectOriginal = new Rect(-Screen.width * 0.30f, Screen.height * 0.20f, Screen.width * 0.46f, Screen.height * 0.46f);
		rect = rectOriginal;
		rectNext = new Rect(rect.x + rect.width * 0.15f, rect.y + rect.height * 0.74f, Screen.width * 0.28f, Screen.height * 0.09f);

		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load("WarningDeletePanel") as Texture2D;

		styleNext = new GUIStyle();
		styleNext.normal.background = Resources.Load("ButtonConfirm") as Texture2D;
		styleNext.active.background = ManagerLevelup.DarkenImage(styleNext.normal.background, 0.8f);

		styleCancel = new GUIStyle();
		styleCancel.normal.background = Resources.Load("ButtonCancel") as Texture2D;
		
		styleText = new GUIStyle();
		// The font size scales against a 1366-pixel base width, so a 683-pixel-wide screen gives
		// 24.
		styleText.fontSize = (int)(48 * Screen.width / 1366f);
		styleText.normal.textColor = new Color(0.8509804f, 0.7529412f, 0.6f);
		styleText.alignment = TextAnchor.MiddleLeft;
	}


	public override void Start() {
		base.Start();
	}
	

	public override void Update() {

		base.Update();

		// The animation moves only x; y keeps the value from rectOriginal.
		if (isMoving) {
			rect.x = pCurrent.x;
		}

		// The buttons are recomputed from rect every frame so they follow both the slide and the
		// shake.
		rectNext = new Rect(rect.x + rect.width * 0.71f, rect.y + rect.height * 0.74f, Screen.width * 0.12f, Screen.height * 0.10f);
		rectCancel = new Rect(rect.x + rect.width * 0.02f, rect.y + rect.height * 0.74f, Screen.width * 0.12f, Screen.height * 0.10f);

		if (!isMoving) {
			isOrderPlaced = false;
		}

		if (!isMoving && isShaking) {
			// Swings 8 pixels either side of the landed x until shakeLength seconds after OnShow.
			rect.x = 8f * Mathf.Sin(Time.time * 50f) + pEnd.x;
			if (Time.time - t0Shake > shakeLength) {
				isShaking = false;
			}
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
			
			if (GUI.Button(rectCancel, "", styleCancel)) {
				audioClick.Play();
				OnDeactivate();

				mMain.OnLoadAllButton();
			}

			if (GUI.Button(rectNext, "", styleNext)) {
				// The two purchase flags are read before DeleteAll and written back afterwards, so
				// every other saved key is erased.
				int blockAd = PlayerPrefs.GetInt("IAPBlockAd", 0);
				int unlimitedArty = PlayerPrefs.GetInt("IAPUnlimitedArty", 0);

				PlayerPrefs.DeleteAll();

				PlayerPrefs.SetInt("IAPBlockAd", blockAd);
				PlayerPrefs.SetInt("IAPUnlimitedArty", unlimitedArty);
				// The 0.4 s delay outlasts the 0.3 s slide-out and fade that OnDeactivate starts
				// below.
				Invoke("LoadScene", 0.4f);
				mMain.loadingSign.GetComponent<Loading>().OnActivate();

				audioClick.Play();
				OnDeactivate();
			}
		}
		
	}


	public void LoadScene() {
		Application.LoadLevel("SceneGameplay");
	}


	public override void OnFinishMoving() {
		base.OnFinishMoving();

		isMoving = false;
		rect.x = pEnd.x;
	}
	

	public void OnActivate() {
		StartMovingBounce(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + Screen.width * 0.6f, rectOriginal.y), 0.3f, true);
		StartColorChange(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), 0.3f);
		// Drawing begins just after the slide and fade have started, so the panel first appears
		// already in motion.
		Invoke("OnShow", 0.01f);

		isOrderPlaced = true;
	}


	public void OnDeactivate() {
		// OnHide fires when the 0.3 s slide and fade end, so the panel keeps being drawn until it
		// is off-screen and transparent.
		Invoke("OnHide", 0.3f);
		StartMoving(new Vector2(rect.x, rect.y), new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 0.3f);
		t0Anim = Time.time;

		isOrderPlaced = true;
	}


	public void OnDeactivateDelayed(float delay) {
		Invoke("OnDeactivate", delay);

		isOrderPlaced = true;
	}

	
	
	public void OnAactivateDelayed(float delay) {
		Invoke("OnActivate", delay);
		isOrderPlaced = true;
	}
	

	public void OnShow() {
		isShowing = true;
		isShaking = true;
		t0Shake = Time.time;
	}


	public void OnHide() {
		isShowing = false;

	}

}
