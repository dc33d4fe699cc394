using UnityEngine;
using System.Collections.Generic;// Necessario para a lista funcionar.


/// <summary>
/// Base for buildable bunkers; subclasses override the virtual hooks to handle construction,
/// thumbnails and equipment.
/// </summary>
public class Bunker : MonoBehaviour {

	public Transform gun, bullet, grenade, gunBarrel;


	public ManagerLevelup mLevelup;
	public bool isConstructed;
	public List<Transform> thumbsPri;
	public Thumb thumbSelected;
	public Rect rect;
	public Vector2 pInScreen;
	public Arrow arrow;
	public int num;

	public float sizeOriginal;
	public bool isPopping;

	public AudioSource audioClick;
	public AudioSource audioBuild;
	
	// Use this for initialization
	public virtual void Awake () {

		GameObject goMLevelup = GameObject.Find ("ManagerLevelup");
		mLevelup = goMLevelup.GetComponent<ManagerLevelup> ();

		isConstructed = false;

		thumbsPri = new List<Transform> ();
		arrow = GetComponentInChildren<Arrow> ();

		isPopping = false;
		// Only the x scale is recorded, so popping and reset set x and y equal and z to 1.
		sizeOriginal = transform.localScale.x;

	}

	public virtual void Start () {
		// Screen y is flipped to a top-left origin so it matches GUI-style rects.
		pInScreen = Camera.main.WorldToScreenPoint (transform.position);
		pInScreen.y = Screen.height - pInScreen.y;
	}

	public virtual void Update () {

		if (isPopping == true) {

			// Pulses up to 0.15 above the original size, twice per second, since |sin| has a
			// period of about 0.5 s.
			transform.localScale = new Vector3(sizeOriginal   + 0.15f * Mathf.Abs(Mathf.Sin(Time.time*3.14f/0.5f)),
			                                    sizeOriginal   + 0.15f * Mathf.Abs(Mathf.Sin(Time.time*3.14f/0.5f)), 1f);

		} 
	}

	public virtual void OnStartPopping(){
		isPopping = true;
	}

	public virtual void OnStopPopping(){
		isPopping = false;
		// Restores the original size so a stopped pulse never leaves the bunker enlarged.
		transform.localScale = new Vector3(sizeOriginal  , sizeOriginal , 1f);
	}

	public virtual void OnSelect(){
		audioClick.Play ();
	}

	public virtual void OnConstruction(){
		isConstructed = true;
	}

	public virtual void OnEquipGun(ThumbGun thumbGun){
		thumbGun.isObtained = true;
	}

	public virtual void OnEquipGrenade(ThumbGrenade thumbGrenade){

		thumbGrenade.isObtained = true;
	}

	public virtual void InitializeThumbsBunker() {

	}

	public virtual void InitializeThumbsBunkerEmpty() {
		
	}
}
