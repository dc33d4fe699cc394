/*
 * Raises the barrier's hp by 10 per purchase at a cost of 10. The detail text shows the current
 * and next hp and is recomputed in Start, OnSelect and OnObtain, because the barrier's hp changes
 * during play. The purchase is offered only while hp is below hpMax.
 */
using UnityEngine;

public class ThumbBarrierRepair : Thumb {
	public override void Awake () {
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background,0.8f);
		base.Awake();
		cost = 10;
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		detailText1 = "Current Level\n\n\nNext Level";
		// With hp at 72.6 this shows "HP = 73" and "HP = 83".
		int nextHP = CalculateNextLevel((int)Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp));
		detailText2 = "HP = " + Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp).ToString() +
			"\n\nHP = " + nextHP.ToString();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
	
	public override void OnSelect(){
		base.OnSelect();
		mLevelup.detailView.GetComponent<DetailView>().OnActivate(this);

		int nextHP = CalculateNextLevel((int)Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp));
		detailText2 = "HP = " + Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp).ToString() +
			"\n\nHP = " + nextHP.ToString();
		// Obtainability is judged against hpMax, while CalculateNextLevel caps the repaired value
		// at 100.
		if(mLevelup.mGeneral.mGameplay.barrier.hp < mLevelup.mGeneral.mGameplay.barrier.hpMax)
			isObtainable = true;
		else
			isObtainable = false;
	}

	public override void OnObtain(){
		base.OnObtain();
		// The rounded value is written back, so after one repair from 72.6 the barrier holds 83.
		mLevelup.mGeneral.mGameplay.barrier.hp = CalculateNextLevel((int)Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp));
		int nextHP = CalculateNextLevel((int)Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp));
		detailText2 = "HP = " + Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp).ToString() +
			"\n\nHP = " + nextHP.ToString();
		if(mLevelup.mGeneral.mGameplay.barrier.hp < mLevelup.mGeneral.mGameplay.barrier.hpMax)
			isObtainable = true;
		else
			isObtainable = false;
	}

	public int CalculateNextLevel(int currentHP){
		// The next hp is the current barrier hp rounded, plus 10, capped at 100.
		int nextHP = (int)Mathf.Round(mLevelup.mGeneral.mGameplay.barrier.hp) + 10;
		if(nextHP > 100){
			nextHP = 100;	
		}
		return nextHP;
	}
}
