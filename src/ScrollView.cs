/*
 * Draws a vertical, drag-scrollable list of thumb buttons with IMGUI and slides it in and out
 * beside the level-up screen. OnActivate receives the thumb list, sizes the scrollable content and
 * starts the bounce and fade inherited from AnimatedObject; OnShow then makes the panel visible a
 * moment later. OnDeactivate reverses the slide, and OnHide hides the panel once the 0.3 s exit
 * ends. While the panel is visible, Update runs ScrollDetection, which turns mouse drags into
 * scrollPosition changes with decaying inertia and a scroll sound. OnGUI draws the buttons at that
 * scrollPosition and passes a click to the thumb's OnSelect only when the last drag was small and
 * the tutorial step allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScrollView : AnimatedObject{

	public ManagerLevelup mLevelup;
	public ArrowScrollView arrow;
	//GUI;
	public Rect rectScrollView;
	public Rect rectOriginal;

	/// <summary>
	/// Size of the scrollable content. OnActivate sets its height from the thumb count, so the
	/// Awake value only holds until then.
	/// </summary>
	public Rect rectScrollInner;
	public Vector2 scrollPosition;
	/// <summary>
	/// Drag movement in one frame, subtracted from scrollPosition. After release it keeps being
	/// applied while it decays, which gives the list inertia.
	/// </summary>
	public Vector2 displacement;
	/// <summary>
	/// Pointer position from the previous dragging frame, in GUI coordinates (y counted from the
	/// top).
	/// </summary>
	public Vector3 lastPosition;
	
	public Texture2D BG_ScrollView;
	public GUIStyle styleScroll;
	public GUIStyle styleScrollBG;
	public GUIStyle styleTickGreen;
	public GUIStyle styleTickYellow;
	public GUIStyle styleHighlight;

	public Vector3 mP;
	public bool isScrolling;
	/// <summary>
	/// Cleared when one frame drags more than 20 pixels and set again on release, so letting go
	/// after a drag does not fire the button under the pointer.
	/// </summary>
	public bool isButtonClickable;

	public bool isShowing;

	public List<Transform> thumbs;

	public AudioSource audioClick;
	public AudioSource audioScroll;
	public AudioSource audioMove;

	public override void Awake () {
		base.Awake();
		isShowing = false;
		styleScroll = new GUIStyle();
		styleScrollBG = new GUIStyle();
		BG_ScrollView = Resources.Load("ScrollPanel") as Texture2D;
		styleScrollBG.normal.background = BG_ScrollView;

		styleTickGreen = new GUIStyle();
		styleTickGreen.normal.background = Resources.Load("tickGreen") as Texture2D;

		styleTickYellow = new GUIStyle();
		styleTickYellow.normal.background = Resources.Load("tickYellow") as Texture2D;

		styleHighlight = new GUIStyle();
		styleHighlight.normal.background = Resources.Load("tickGreen") as Texture2D;

		rectScrollInner = new Rect(0.0f, 0.0f, Screen.width * 0.1f, Screen.height * 1.2f);
	}

	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		if(isShowing){
			ScrollDetection();
		}
		else{
			audioScroll.Pause();
		}
		// While the AnimatedObject slide runs, the GUI rectangle follows the animated x, so the
		// drawn panel moves with it.
		if(isMoving){
			rectScrollView.x = pCurrent.x;
		}
	}

	void OnGUI(){
		useGUILayout = false;
		if(isColorChanging)
			GUI.backgroundColor = currentColor;
		if(isShowing){



			GUI.backgroundColor = currentColor;
			GUI.Label (rectScrollView, string.Empty, styleScrollBG);
			// The viewport is inset by 3% of screen height at the top and ends 3.5% above the
			// panel's bottom, which keeps the list inside the background art.
			Rect rectInherent = new Rect(rectScrollView.x, rectScrollView.y + Screen.height * 0.03f, rectScrollView.width, rectScrollView.height - Screen.height * 0.065f);
			scrollPosition = GUI.BeginScrollView(rectInherent, scrollPosition, rectScrollInner, styleScroll, styleScroll);
			for(int i = 0; i < thumbs.Count; i++){
				// Each button is a square 96% of the panel width, but buttons are stacked every
				// 92%, so neighbours overlap. With a 200 px panel each button is 192 px and they
				// start at y = 0, 184, 368.
				Rect rectButton = new Rect(rectScrollView.width * 0.02f, rectScrollView.width * 0.92f * i,
				                           rectScrollView.width * 0.96f, rectScrollView.width * 0.96f);
				if(GUI.Button(rectButton,string.Empty, thumbs[i].GetComponent<Thumb>().styleThumb)){
					if(isButtonClickable){
						// A click selects outside the tutorial, at step 4 only for a
						// ThumbWeaponUpgrade, or at step 14. GetType() compares exact types, so
						// subclasses do not match.
						if(!mLevelup.isInTutorial || 
						   (mLevelup.isInTutorial && thumbs[i].GetComponent<Thumb>().GetType() == typeof(ThumbWeaponUpgrade) && mLevelup.iTutStep == 4) || 
						   mLevelup.iTutStep == 14){
							thumbs[i].GetComponent<Thumb>().OnSelect();
							audioClick.Play();
						}
						else if(thumbs[i].GetComponent<Thumb>().GetType() == typeof(ThumbGun) && 
						        thumbs[i].GetComponent<ThumbGun>().gun.GetComponent<Gun>().name == "Colt 1908" && 
						        mLevelup.iTutStep == 5){
							thumbs[i].GetComponent<Thumb>().OnSelect();
							audioClick.Play();
							mLevelup.LoadNextTutDelayed();
						}
						if(mLevelup.isInTutorial){
							if((mLevelup.iTutStep == 4 && thumbs[i].GetComponent<Thumb>().GetType() == typeof(ThumbWeaponUpgrade)) || mLevelup.iTutStep == 14){
								mLevelup.LoadNextTutDelayed();
							}
						}
					}
				}
				// Obtained guns get a tick placed 56% across and 30% down the button. The tick is
				// green if this is the gun the bunker currently holds and yellow otherwise.
				if(thumbs[i].GetComponent<Thumb>().GetType() == typeof(ThumbGun) && thumbs[i].GetComponent<ThumbGun>().isObtained){
					if(thumbs[i].GetComponent<ThumbGun>().gun == thumbs[i].GetComponent<ThumbGun>().bunker.gun){
						GUI.Label(new Rect(rectButton.x + rectButton.width * 0.56f, 
						                   rectButton.y + rectButton.width * 0.3f, rectButton.width * 0.3f, rectButton.width * 0.3f),
						          string.Empty, styleTickGreen);
					}
					else{
						GUI.Label(new Rect(rectButton.x + rectButton.width * 0.56f, 
						                   rectButton.y + rectButton.width * 0.3f, rectButton.width * 0.3f, rectButton.width * 0.3f),
						          string.Empty, styleTickYellow);
					}
				}
				// Grenades use the same tick rule, compared against the bunker's current grenade.
				if(thumbs[i].GetComponent<Thumb>().GetType() == typeof(ThumbGrenade) && thumbs[i].GetComponent<ThumbGrenade>().isObtained){
					if(thumbs[i].GetComponent<ThumbGrenade>().grenade == thumbs[i].GetComponent<ThumbGrenade>().bunker.grenade){
						GUI.Label(new Rect(rectButton.x + rectButton.width * 0.56f, 
						                   rectButton.y + rectButton.width * 0.3f, rectButton.width * 0.3f, rectButton.width * 0.3f),
						          string.Empty, styleTickGreen);
					}
					else{
						GUI.Label(new Rect(rectButton.x + rectButton.width * 0.56f, 
						                   rectButton.y + rectButton.width * 0.3f, rectButton.width * 0.3f, rectButton.width * 0.3f),
						          string.Empty, styleTickYellow);
					}
				}
				
			}
			GUI.EndScrollView();
		}
	}

	public void ScrollDetection(){
		//Dragging;
		mP = Input.mousePosition;
		// Input.mousePosition counts y from the bottom, while GUI rects count from the top, so y
		// is flipped before Contains is tested.
		mP.y = Screen.height - mP.y;
		if(Input.GetMouseButton(0)){
			if(rectScrollView.Contains(mP)){
				// The first pressed frame inside the panel only records the start point. Later
				// frames measure the move from the previous frame.
				if(!isScrolling){
					isScrolling = true;
					lastPosition = mP;
				}
				else{
					displacement = new Vector2((mP.x - lastPosition.x), (mP.y - lastPosition.y));
					scrollPosition -= displacement;
					lastPosition = mP;
					if(Mathf.Abs(displacement.x) > 20.0f || Mathf.Abs(displacement.y) > 20.0f){
						isButtonClickable = false;
					}
				}
			}
		}
		else{
			isButtonClickable = true;
			if(isScrolling){
				isScrolling = false;
			}
		}
		// Scroll sound pitch rises with vertical speed. A move of 6 px per frame gives 6/20 + 0.7
		// = 1.0, and 10 px or more reaches the 1.2 cap.
		audioScroll.pitch = Mathf.Abs(displacement.y)/20 + 0.7f;
		if(audioScroll.pitch > 1.2f){
			audioScroll.pitch = 1.2f;
		}
		if(Mathf.Abs(displacement.y) < 0.5f){
			audioScroll.Pause();
		}
		
		else if(!audioScroll.isPlaying){
			audioScroll.Play();
			audioScroll.loop = true;
			audioScroll.volume = 0.6f;
		}
		// Each frame the displacement shrinks to 90% and snaps to zero below 0.0001. A release at
		// 10 px per frame therefore carries the list about 90 px further (9 + 8.1 + ...).
		if(Mathf.Abs(displacement.x) > 0.0f){
			displacement.x *= 0.9f;
			if(Mathf.Abs(displacement.x) < 0.0001f){
				displacement.x = 0.0f;
			}
		}

		if(Mathf.Abs(displacement.y) > 0.0f){
			displacement.y *= 0.9f;
			if(Mathf.Abs(displacement.y) < 0.0001f){
				displacement.y = 0.0f;
			}
		}
		// Inertia is applied only when not dragging, because during a drag the displacement was
		// already subtracted above.
		if(displacement != new Vector2(0.0f, 0.0f) && !isScrolling){
			scrollPosition -= displacement;
		}

	}

	public override void OnFinishMoving(){
		base.OnFinishMoving();
		// Snaps both the transform and the GUI rectangle to the end point, so the final position
		// does not depend on the last animated frame.
		transform.position = new Vector3(pEnd.x, pEnd.y, transform.position.z);
		rectScrollView.x = pEnd.x;
	}

	public void OnActivate(List<Transform> th){
		thumbs = th;
		// Content height leaves one spare button height. With a 200 px panel and 5 thumbs it is
		// 192 × 6 = 1152 px.
		rectScrollInner.height = rectScrollView.width * 0.96f * (thumbs.Count + 1);
		StartMovingBounce(new Vector2(rectOriginal.x + Screen.width * 0.1f, rectOriginal.y), new Vector2(rectOriginal.x, rectOriginal.y), 0.3f, true);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 0.5f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.3f);
		audioMove.Play();
		// The list starts 90 px down with 10 px of leftover displacement. Once the panel is
		// showing, the decaying inertia subtracts about 90 px more, so the list glides back to the
		// top.
		scrollPosition = new Vector2(0.0f, 100.0f);
		displacement = new Vector2(0.0f, 10.0f);
		scrollPosition -= displacement;
		Invoke("OnShow", 0.01f);
	}

	public void OnDeactivate(){
		audioScroll.Pause();
		audioScroll.Stop();
		audioMove.Play();
		// OnHide runs when the 0.3 s slide and fade finish, so the panel stays drawn throughout
		// the exit.
		Invoke("OnHide", 0.3f);
		StartMoving(new Vector2(rectOriginal.x, rectOriginal.y), new Vector2(rectOriginal.x + Screen.width * 0.15f, rectOriginal.y), 0.3f, false);
		StartColorChange(new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.3f);
		t0Anim = Time.time;
	}

	public void OnDeactivateDelayed(float delay){
		Invoke("OnDeactivate", delay);
	}

	public void ToggleShow(){
		// Flips visibility only. Unlike OnShow and OnHide, it does not update the arrow.
		if(isShowing){
			isShowing = false;
		}
		else{
			isShowing = true;
		}
	}
	public void OnShow(){
		isShowing = true;

		arrow.OnShow();
	}
	
	public void OnHide(){
		isShowing = false;
		
		arrow.OnHide();
	}
}
