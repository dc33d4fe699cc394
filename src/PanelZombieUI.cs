/*
 * Slides a panel in from 16 units left with a bounce and pauses gameplay through
 * mGameplay.isPaused. On dismissal it slides the panel out and calls
 * mGameplay.OnDismissZombiePanel. After 0.3 s, OnHide detaches any zombie transform, clears the
 * field and deactivates the panel's GameObject, so it must be active again before the next
 * OnAppear.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelZombieUI : AnimatedObject {
	
	public Transform zombie;
	
	public ManagerGeneral mGeneral;
	
	public Vector2 positionOriginal;
	
	public Text textBoxed;
	
	public Button button;
	
	public bool isShowing;
	public bool isHiding;
	
	public override void Awake() {
		base.Awake();
		
		GameObject goManagerGeneral = GameObject.Find("ManagerGeneral");
		// Needs an object named ManagerGeneral in the scene, or GetComponent is called on null.
		mGeneral = goManagerGeneral.GetComponent<ManagerGeneral>();
		
		isShowing = false;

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
			transform.position = new Vector3(pCurrent.x, pCurrent.y, transform.position.z);
		}
	}
	
	public void PlayAudio(){
		// Uses the AudioSource on this GameObject through the component's audio property, so one
		// must be attached.
		audio.Play();
	}
	
	public void OnAppear(){
		
		// isShowing turns on 0.09 s after the slide starts, while the game is paused immediately.
		Invoke("OnShow", 0.09f);
		
		StartMovingBounce(positionOriginal - new Vector2(16, 0),
		                  positionOriginal - new Vector2(0, 0),
		                  0.4f, true);
		
		mGeneral.mGameplay.isPaused = true;
	}

	public void OnDisappear(){
		
		Invoke("OnHide", 0.3f);
		
		StartMoving(positionOriginal - new Vector2(0, 0),
						                  positionOriginal - new Vector2(16, 0),
						                  0.4f, true);
		
		mGeneral.mGameplay.OnDismissZombiePanel();
	}
	
	public override void OnFinishMoving(){
		base.OnFinishMoving();
		
		// Snapping to pEnd makes the panel rest exactly at its target after the last interpolated
		// frame.
		transform.position = new Vector3(pEnd.x, pEnd.y, transform.position.z);
	}

	public void OnShow(){
		isShowing = true;
	}
	
	public void OnHide(){
		// Detaching first keeps a zombie that sits under the panel from being deactivated along
		// with it.
		if (zombie != null){
			zombie.parent = null;
			zombie = null;
		}
		
		isShowing = false;
		gameObject.SetActive(false);
	}
}
