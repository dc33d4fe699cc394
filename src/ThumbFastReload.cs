/*
 * A reload-speed upgrade. A coefficient starts at 1 and becomes 0.9 to the power of the level, and
 * it is shown as a percentage faster. Each purchase raises the level, price and preview and stores
 * the level in PlayerPrefs. Start feeds that stored level back through OnObtain to rebuild the
 * state after Awake resets it.
 */
using UnityEngine;

public class ThumbFastReload : Thumb
{
	public float coefReload;
	public int level;
	
	public ThumbFastReload () : base() {}

	public override void Awake()
	{
		styleThumb.normal.background = Resources.Load("ThumbReload") as Texture2D;
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background, 0.8f);
		
		styleDetail.normal.background = Resources.Load("DetailReload") as Texture2D;
		
		base.Awake ();
		cost = 40;
		coefReload = 1f;
		level = 0;
		
		detailText1 = "Current Level\n\n\nNext Level";
		// The speed-up is 100 minus the coefficient in percent. Level 1 gives 0.9, shown as 10%
		// faster, and level 2 gives 0.81, shown as 19% faster.
		detailText2 = Mathf.Round(100f - coefReload * 100f).ToString() + "% faster" 
						+ "\n\n" + (100f - Mathf.Round(CalculateNextLevel(level+1) * 100f)).ToString() + "% faster";
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		// The key is per bunker. While replaying, OnObtain rewrites the same count at each step
		// and ends on the stored value.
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
		
		coefReload = CalculateNextLevel(level + 1);
		level++;
		detailText2 = Mathf.Round(100f - coefReload * 100f).ToString() + "% faster" 
						+ "\n\n" + (100f - Mathf.Round(CalculateNextLevel(level+1) * 100f)).ToString() + "% faster";
		
		// The price is 40 plus 10 per level, so 50 after the first purchase.
		cost = 40 + level * 10;
		PlayerPrefs.SetInt(bunker.num.ToString() + name, level);
	}
	
	public float CalculateNextLevel(int nextLevel)
	{
		// This depends only on the level, not on the current coefficient, so it can be called for
		// any level.
		float next = 1f * Mathf.Pow(0.90f, nextLevel);

		return next;
	}
}
