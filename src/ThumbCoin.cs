/*
 * One-time purchase costing 200, stored in PlayerPrefs as 1 under the bunker number followed by
 * the object name and read back in Start. Once obtained, further OnObtain calls do nothing and the
 * entry stays unobtainable.
 */
using UnityEngine;

public class ThumbCoin : Thumb {
	//Logics;
	public int isObtained;
	public override void Awake () {
		// Relies on styleThumb already holding its normal background. The pressed look is a
		// darkened copy of it.
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background,0.8f);
		base.Awake();
		cost = 200;
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		isObtained = PlayerPrefs.GetInt(bunker.num.ToString() + name, 0);
		if(isObtained == 1){
			isObtainable = false;
			detailText1 = "                    Recruited";
		}
		else{
			isObtainable = true;
			detailText1 = "                    Not recuited";
		}
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
	
	public override void OnSelect(){
		base.OnSelect();
		mLevelup.detailView.GetComponent<DetailView>().OnActivate(this);
	}
	
	public override void OnObtain(){
		if(isObtained == 0){
			base.OnObtain();
			PlayerPrefs.SetInt(bunker.num.ToString() + name, 1);
			isObtained = 1;
			isObtainable = false;
			detailText1 = "                    Recruited";
		}
	}
	
	public int CalculateNextLevel(int currentHP){
		// Computed from the barrier's current hp: 88.6 rounds to 89, plus 10 gives 99, which is
		// under the cap of 100.
		int nextHP = (int)Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp) + 10;
		if(nextHP > 100){
			nextHP = 100;	
		}
		return nextHP;
	}
	
}
