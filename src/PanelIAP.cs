/*
 * Runs an in-app purchase panel built from UI components. It bounces in 13 units to the right of
 * its resting position and slides back on cancel or after a purchase. Each buy handler passes a
 * product id string to WP8CallBack.Purchase, closes the panel 0.1 s later and plays a click. When
 * shown, the panel jumps its scroll view to 80% and gives it a horizontal velocity.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelIAP : AnimatedObject {

	public ManagerLevelup mLevelup;

	public Vector2 positionOriginal;

	public Button button099;
	public Button button199;
	public Button button299;

	public Button buttonCancel;

	public Transform scrollRect;
	
	public AudioSource audioButtonClick;
	
	public bool isShowing;
	public bool isHiding;
	public bool isOrderPlaced;
	
	public override void Awake() {
		base.Awake();

		// Needs an object named ManagerLevelup in the scene, or GetComponent is called on null.
		GameObject managerLevelup = GameObject.Find("ManagerLevelup");
		mLevelup = managerLevelup.GetComponent<ManagerLevelup>();

		isShowing = false;
		isOrderPlaced = false;

		// The world position at Awake is the closed position. Converting to Vector2 drops z, which
		// the later moves keep from the current transform.
		positionOriginal = transform.position;
	}

	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		
		if (isMoving){
			// While moving, x and y follow the animated position and z stays as it is.
			transform.position = new Vector3(pCurrent.x, pCurrent.y, transform.position.z);
		}
	}
	
	public void PlayAudio(){
		// Plays the button clip at full volume from a temporary source at (0, 0, -0.1), so
		// audioButtonClick needs a clip assigned.
		AudioSource.PlayClipAtPoint(audioButtonClick.clip, new Vector3(0, 0, -0.1f), 1);
	}
	
	public void OnAppear(){
		
		PlayAudio();
		Invoke("OnShow", 0.01f);
		
		StartMovingBounce(positionOriginal,
		                  positionOriginal + new Vector2(13, 0),
		                  0.4f, true);

		isOrderPlaced = true;
	}

	public void OnDisappear(){
		
		Invoke("OnHide", 0.3f);
		
		// The return move starts from the fully open position, not from wherever the panel is now.
		StartMoving(positionOriginal + new Vector2(13, 0),
		            positionOriginal, 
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

		// Sets the scroll view to 80% of its horizontal range and gives it a horizontal velocity
		// of 1101 units per second.
		scrollRect.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0.8f;
		scrollRect.GetComponent<ScrollRect>().velocity = new Vector2(1101, 0);
	}
	
	public void OnHide(){
		isShowing = false;
	}

	public void OnButtonClickCancel() {
		
		OnDisappear();

		PlayAudio();
	}

	public void OnButtonClickBuy099(){
		// Each buy handler sends its own product id (gold1000, gold2500, gold5000, BlockAds,
		// UnlimitedArty) and then closes the panel the same way.
		WP8CallBack.Purchase("gold1000");

		Invoke("OnDisappear", 0.1f);

		PlayAudio();
	}

	public void OnButtonClickBuy199(){
		WP8CallBack.Purchase("gold2500");
		
		Invoke("OnDisappear", 0.1f);
		
		PlayAudio();
	}

	public void OnButtonClickBuy299(){
		WP8CallBack.Purchase("gold5000");
		
		Invoke("OnDisappear", 0.1f);
		
		PlayAudio();
	}

	public void OnButtonClickBuyBlockAd(){
		WP8CallBack.Purchase("BlockAds");
		
		Invoke("OnDisappear", 0.1f);

		PlayAudio();
	}

	public void OnButtonClickBuyUnlimitedArty() {
		
		WP8CallBack.Purchase("UnlimitedArty");
		
		Invoke("OnDisappear", 0.1f);
		
		PlayAudio();
	}
}
