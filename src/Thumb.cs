/*
 * Base class for the entries listed in the scroll view. It holds the button style, detail texts,
 * cost and owning bunker, and finds ManagerLevelup by object name. OnSelect and OnObtain are empty
 * hooks that derived entries override.
 */
using UnityEngine;
using System.Collections.Generic;

public class Thumb : MonoBehaviour {
	public ManagerLevelup mLevelup;
	//GUI;
	public GUIStyle styleThumb;
	public GUIStyle styleDetail;

	public string detailText1;
	public string detailText2;

	public bool isActive;
	public bool isObtainable;

	public Bunker bunker;

	public List<Transform> thumbsSec;

	public int cost;
	public string name_;

	public virtual void Awake () {
		GameObject managerGO = GameObject.Find("ManagerLevelup");
		mLevelup = managerGO.GetComponent<ManagerLevelup>();
	    // Set to true again in Start. Derived Start methods set the real value after calling
	    // base.Start.
	    isObtainable = true;
	}
	
	// Use this for initialization
	public virtual void Start () {
		isObtainable = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnObtain(){
	
	}

	public virtual void OnSelect(){

	}

}
