/*
 * A headshot-chance upgrade that starts at 0%. Its first level is a flat 5%, and later levels add
 * a decaying step. Each purchase updates the chance, a two-line preview and the price (50 + 10 per
 * level), and saves the level in PlayerPrefs. Start replays the saved level through OnObtain after
 * Awake has reset everything to level 0.
 */
using UnityEngine;

public class ThumbHeadShot : Thumb
{
	public float chance;
	public int level;

	public ThumbHeadShot () : base() {}
	
	public override void Awake()
	{
		styleThumb.normal.background = Resources.Load("ThumbHeadShot") as Texture2D;
		styleDetail.normal.background = Resources.Load("DetailHeadShot") as Texture2D;
		
		// Initialize styles
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background, 0.8f);
		
		base.Awake ();
		cost = 50;
		chance = 0f;
		level = 0;
		detailText1 = "Current Level\n\n\nNext Level";
		detailText2 = Mathf.Round(chance * 100f).ToString() + "% chance" 
						+ "\n\n" + Mathf.Round(CalculateNextLevel(level+1) * 100f).ToString() + "% chance";
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		// A missing key gives 0 upgrades, so the object keeps its Awake state.
		int nUpgrade = PlayerPrefs.GetInt(bunker.num.ToString() + name, 0);
		for(int i=0; i<nUpgrade; i++)
			OnObtain();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update ();
	}
	
	public override void OnSelect()
	{
		base.OnSelect ();
		
		mLevelup.detailView.GetComponent<DetailView>().OnActivate(this);
	}
	
	public override void OnObtain()
	{
		base.OnObtain ();
		
		chance = CalculateNextLevel(level + 1);
		level++;
		detailText2 = Mathf.Round(chance * 100f).ToString() + "% chance" +
						"\n\n" + Mathf.Round(CalculateNextLevel(level+1) * 100f).ToString() + "% chance";
		
		// The price is 60 after one purchase and 70 after two.
		cost = 50 + level * 10;
		PlayerPrefs.SetInt(bunker.num.ToString() + name, level);
	}
	
	public float CalculateNextLevel(int nextLevel)
	{
		float next;
		// Level 1 is fixed at 0.05. Later levels add 0.05 × 0.93^n to the current chance, so level
		// 2 gives 0.05 + 0.05 × 0.8649 ≈ 0.093, shown as 9%.
		if(nextLevel == 1)
			next = 0.05f;
		else
			next = chance + 0.05f * Mathf.Pow(0.93f, nextLevel);

		return next;
	}
}
