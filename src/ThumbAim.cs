/*
 * Levelled aim upgrade. Each purchase multiplies the aim coefficient by 0.9, reinitialises the aim
 * display with the bunker gun's accuracy and range, and raises the cost by 10. The level is stored
 * in PlayerPrefs under the bunker number plus the object name and rebuilt in Start.
 */
using UnityEngine;

public class ThumbAim : Thumb {
	public float coefAim;
	public int level;
	public override void Awake () {
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background,0.8f);
		base.Awake();
		coefAim = 1.0f;
		level = 0;
		cost = 40;
		detailText1 = "Current Level\n\n\nNext Level";
		// At level 0 this reads "0% bonus" and "10% bonus", because the next coefficient is 0.9^1
		// = 0.9.
		detailText2 = Mathf.Round((100.0f - coefAim * 100.0f)).ToString() + "% bonus" + 
			"\n\n" + (100.0f - Mathf.Round(CalculateNextLevel(level + 1) * 100.0f)).ToString() + "% bonus";
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		int preObtained =  PlayerPrefs.GetInt(bunker.num.ToString() + name, 0);
		// Replays OnObtain once per stored level. Each call writes the level back, so the saved
		// count ends unchanged.
		for(int i = 0; i < preObtained; i++){
			OnObtain();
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
		base.OnObtain();

		coefAim = CalculateNextLevel(level + 1);
		level++;
		detailText2 = Mathf.Round((100.0f - coefAim * 100.0f)).ToString() + "% bonus" + 
			"\n\n" + (100.0f - Mathf.Round(CalculateNextLevel(level + 1) * 100.0f)).ToString() + "% bonus";
		bunker.mLevelup.mGeneral.mGameplay.aimDisplay.GetComponent<AimDisplay>().Initialize(coefAim, bunker.gun.GetComponent<Gun>().accuracy, bunker.gun.GetComponent<Gun>().range);
		// After the first purchase the coefficient is 0.9, the texts read "10% bonus" and "19%
		// bonus" (from 0.81), and the cost is 50.
		cost = 40 + level * 10;
		PlayerPrefs.SetInt(bunker.num.ToString() + name, level);
	}

	public float CalculateNextLevel(int nextLevel){
		float nextAim = 1.0f * Mathf.Pow(0.9f, nextLevel);
		return nextAim;
	}
}
