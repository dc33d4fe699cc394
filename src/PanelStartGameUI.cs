/*
 * Slides a start-of-day panel in from 16 units left of its resting position with a bounce, showing
 * a tip image and text. The start button either opens the purchase panel or switches
 * ManagerGeneral to the Gameplay phase and slides the panel out. The buy button selects the bunker
 * and, 0.1 s later, its first primary thumb while the panel slides out. OnFinishMoving snaps to
 * the end point and clears isOrderPlaced.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelStartGameUI : AnimatedObject {
	
	public ManagerLevelup mLevelup;

	public Vector2 positionOriginal;
	
	public Text textTip;
	public Image image;
	
	public Button button;
	
	public AudioSource audioButtonClick;
	
	public bool isShowing;
	public bool isHiding;
	public bool isOrderPlaced;
	
	public override void Awake() {
		base.Awake();

		GameObject managerLevelup = GameObject.Find("ManagerLevelup");
		// Needs an object named ManagerLevelup in the scene, or GetComponent is called on null.
		mLevelup = managerLevelup.GetComponent<ManagerLevelup>();

		isShowing = false;
		isOrderPlaced = false;

		positionOriginal = transform.position;
	}

	// Use this for initialization
	public override void Start () {
		base.Start();
		
		// ThumbRepair from Resources is the default image until OnLoadTip replaces it.
		image.GetComponent<Image>().sprite = Resources.Load<Sprite>("ThumbRepair");
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		
		if (isMoving){
			transform.position = new Vector3(pCurrent.x, pCurrent.y, transform.position.z);
		}
	}
	
	public void PlayAudio(){
		AudioSource.PlayClipAtPoint(audioButtonClick.clip, new Vector3(0, 0, -0.1f), 1);
	}
	
	public void OnAppear(){
		
		Invoke("OnShow", 0.01f);
		
		// Appearing moves from 16 units left to the resting position; OnDisappear runs the same
		// path in reverse without the bounce.
		StartMovingBounce(positionOriginal - new Vector2(16, 0),
		                  positionOriginal - new Vector2(0, 0),
		                  0.4f, true);
		isOrderPlaced = true;
	}

	public void OnDisappear(){
		
		Invoke("OnHide", 0.3f);
		
		StartMoving(positionOriginal - new Vector2(0, 0),
						                  positionOriginal - new Vector2(16, 0),
						                  0.4f, true);
		isOrderPlaced = true;
	}
	
	public override void OnFinishMoving(){
		base.OnFinishMoving();

		isOrderPlaced = false;
		// Snapping to pEnd makes the panel rest exactly at its target after the last interpolated
		// frame.
		transform.position = new Vector3(pEnd.x, pEnd.y, transform.position.z);
	}

	public void OnShow(){
		isShowing = true;
	}
	
	public void OnHide(){
		isShowing = false;
	}
	
	public void OnLoadTip(Tip tip){
		// Copies the sprite and text from tip, so tip must not be null.
		image.GetComponent<Image>().sprite = tip.sprite;
		textTip.GetComponent<Text>().text = tip.text;
	}
	
	public void OnButtonClickStart(){
		
		// On day 8 with isPaidVersion set, this panel stays open and only the purchase panel
		// opens, after 0.02 s. The phase does not change.
		if (mLevelup.mGeneral.day == 8 && mLevelup.mGeneral.isPaidVersion){
			mLevelup.purchasePanel.OnAactivateDelayed(0.02f);
		}
		else{
			mLevelup.mGeneral.ChangePhase(ManagerGeneral.Phase.Gameplay);
			
			Invoke("OnDisappear", 0.1f);
		}
	}
	
	public void OnButtonClickBuy(){
		mLevelup.bunker.GetComponent<BunkerMe>().OnSelect();
		// thumbsPri must hold at least one entry, or the index 0 lookup fails when this fires.
		Invoke("ShowFirstPrimaryThumb", 0.1f);
		
		Invoke("OnDisappear", 0.1f);
	}
	
	public void ShowFirstPrimaryThumb(){
		mLevelup.bunker.GetComponent<BunkerMe>().thumbsPri[0].GetComponent<Thumb>().OnSelect();
	}
}
