using UnityEngine;

/// <summary>
/// Shows the chosen thumb's card with its cost and a buy button. It slides in from the left and
/// fades, like the scroll views. Buying an owned gun or grenade only equips it again; otherwise the
/// cost is paid in gold, or a label tells that the gold is not enough.
/// </summary>
public class DetailView : AnimatedObject {

	public ManagerLevelup mLevelup;
	public Thumb thumb;

	public Rect rect;
	public Rect rectOriginal;
	public Rect rectBuy;

	public GUIStyle styleBuy;
	public GUIStyle styleText;
	public GUIStyle styleValue;

	public bool isShowing;

	public AudioSource audioClick;
	public AudioSource audioMove;

	public override void Awake(){
		base.Awake();
		isShowing = false;

		GameObject managerLevelup = GameObject.Find("ManagerLevelup");
		mLevelup = managerLevelup.GetComponent<ManagerLevelup>();

		styleBuy = new GUIStyle();
		styleBuy.normal.background = Resources.Load("ButtonBuy") as Texture2D;
		styleBuy.active.background = ManagerLevelup.DarkenImage(styleBuy.normal.background, 0.8f);

		styleText = new GUIStyle();
		styleText.font = Resources.Load("Font/Archive") as Font;
		// The font scales with screen width against a 1366-wide reference.
		styleText.fontSize = (int)(30 * Screen.width / 1366f);
		styleText.normal.textColor = new Color(217f / 255f, 192f / 255f, 153f / 255f);
		styleText.alignment = TextAnchor.UpperLeft;
		styleText.wordWrap = true;

		// The values are half as large again as the captions, so that their two line breaks match
		// the three of the captions ("Current Level\n\n\nNext Level").
		styleValue = new GUIStyle(styleText);
		styleValue.fontSize = (int)(45 * Screen.width / 1366f);
	}

	// Use this for initialization
	public override void Start () {
		base.Start();
	}

	// Update is called once per frame
	public override void Update () {
		base.Update();
		// Only x follows the animation, so the card slides sideways; the buy button stays at rectBuy.
		if(isMoving){
			rect.x = pCurrent.x;
		}

		if(isColorChanging){
			styleText.normal.textColor = new Color(styleText.normal.textColor.r, styleText.normal.textColor.g, styleText.normal.textColor.b, currentColor.a);
			styleValue.normal.textColor = styleText.normal.textColor;
		}
	}

	void OnGUI(){
		useGUILayout = false;
		if(isShowing){
			GUI.backgroundColor = currentColor;
			GUI.Label(rect, string.Empty, thumb.styleDetail);
			// Each value stands one caption line below its caption.
			GUI.Label(new Rect(rect.x + rect.width * 0.08f, rect.y + rect.height * 0.48f, rect.width * 0.84f, rect.height * 0.3f), thumb.detailText1, styleText);
			GUI.Label(new Rect(rect.x + rect.width * 0.08f, rect.y + rect.height * 0.55f, rect.width * 0.84f, rect.height * 0.3f), thumb.detailText2, styleValue);
			GUI.Label(new Rect(rect.x + rect.width * 0.08f, rectBuy.y + rectBuy.height * 0.3f, rect.width * 0.35f, rectBuy.height * 0.5f), "Cost: " + thumb.cost.ToString(), styleText);

			if(GUI.Button(rectBuy, string.Empty, styleBuy)){
				// During a tutorial the button acts only on the steps that ask for it.
				if(!mLevelup.isInTutorial || mLevelup.iTutStep == 6 || mLevelup.iTutStep == 15){
					audioClick.Play();
					OnBuy();
					if(mLevelup.isInTutorial){
						mLevelup.LoadNextTutDelayed();
					}
				}
			}
		}
	}

	/// <summary>
	/// An owned gun or grenade is equipped again for free; anything else is paid for when it can be
	/// obtained and the gold is enough.
	/// </summary>
	public void OnBuy(){
		if(thumb.GetType() == typeof(ThumbGun) && thumb.GetComponent<ThumbGun>().isObtained){
			thumb.bunker.OnEquipGun(thumb.GetComponent<ThumbGun>());
		}
		else if(thumb.GetType() == typeof(ThumbGrenade) && thumb.GetComponent<ThumbGrenade>().isObtained){
			thumb.bunker.OnEquipGrenade(thumb.GetComponent<ThumbGrenade>());
		}
		else if(thumb.isObtainable){
			if(ManagerGeneral.gold >= thumb.cost){
				ManagerGeneral.gold -= thumb.cost;
				thumb.OnObtain();
			}
			else{
				ShowLabel("Not enough gold");
			}
		}
	}

	/// <summary>
	/// A label floats up from above the buy button and fades out; it destroys itself when faded.
	/// </summary>
	public void ShowLabel(string msg){
		Transform labelTrans = (Transform)Instantiate(mLevelup.labelPref);
		Label label = labelTrans.GetComponent<Label>();
		label.Initialize(msg, (int)(Screen.width * 0.3f), (int)(Screen.height * 0.08f));
		label.StartMoving(new Vector2(rectBuy.x, rectBuy.y - Screen.height * 0.08f),
		                  new Vector2(rectBuy.x, rectBuy.y - Screen.height * 0.2f), 1f, true);
		label.StartColorChange(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 1f);
	}

	public override void OnFinishMoving(){
		base.OnFinishMoving();
		rect.x = pEnd.x;
	}

	public void OnActivate(Thumb thumb){
		this.thumb = thumb;
		StartMovingBounce(new Vector2(rectOriginal.x - Screen.width * 0.1f, rectOriginal.y), new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, true);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 0.5f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.3f);
		audioMove.Play();
		Invoke("OnShow", 0.01f);
	}

	public void OnDeactivate(){
		audioMove.Play();
		Invoke("OnHide", 0.3f);
		StartMoving(new Vector2(rect.x, rectOriginal.y), new Vector2(rectOriginal.x - Screen.width * 0.15f, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.3f);
		t0Anim = Time.time;
	}

	public void OnDeactivateDelayed(float delay){
		Invoke("OnDeactivate", delay);
	}

	public void OnShow(){
		isShowing = true;
	}

	public void OnHide(){
		isShowing = false;
	}
}
