using UnityEngine;

/// <summary>
/// A throw-speed upgrade whose coefficient starts at 1 and becomes 0.92 to the power of the level,
/// shown as a percentage faster. Each purchase updates the level, the preview and the price, which
/// rises by 20 per level. The level is stored per bunker in PlayerPrefs and replayed through
/// OnObtain in Start.
/// </summary>
public class ThumbSwiftThrower : Thumb
{
	public float coefReload;
	public int level;
	
	public ThumbSwiftThrower () : base() {}

	public override void Awake()
	{
		styleThumb.normal.background = Resources.Load("ThumbSwiftThrower") as Texture2D;
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background, 0.8f);
		
		styleDetail.normal.background = Resources.Load("DetailSwiftThrower") as Texture2D;
		
		base.Awake ();
		cost = 60;
		coefReload = 1f;
		level = 0;
		
		detailText1 = "Current Level\n\n\nNext Level";
		// The speed-up is 100 minus the coefficient in percent. Level 1 gives 0.92, shown as 8%
		// faster, and level 2 gives 0.8464, shown as 15% faster.
		detailText2 = Mathf.Round(100f - coefReload * 100f).ToString() + "% faster" + "\n\n" +
						(100f - Mathf.Round(CalculateNextLevel(level+1) * 100f)).ToString() + "% faster";
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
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
		detailText2 = Mathf.Round(100f - coefReload * 100f).ToString() + "% faster" + "\n\n" +
						(100f - Mathf.Round(CalculateNextLevel(level+1) * 100f)).ToString() + "% faster";
		
		// The price is 80 after one purchase and 100 after two.
		cost = 60 + level * 20;
		PlayerPrefs.SetInt(bunker.num.ToString() + name, level);
	}
	
	public float CalculateNextLevel(int nextLevel)
	{
		// This depends only on the level, so the preview for the next level needs no current
		// state.
		float next = 1f * Mathf.Pow(0.92f, nextLevel);

		return next;
	}
}
