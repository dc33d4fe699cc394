/*
 * A repeatable upgrade that raises a critical-hit chance by a shrinking step each level, starting
 * from 5%. Each purchase updates the chance, the next price and a two-line current/next preview,
 * and saves the level count in PlayerPrefs. Start replays that many purchases through OnObtain to
 * restore progress.
 */
using UnityEngine;

public class ThumbCritical : Thumb
{
	public float chanceCritical;
	public int level;
	

	public ThumbCritical () : base() {}
	
	public override void Awake()
	{
		// Initialize styles
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background, 0.8f);
		
		base.Awake ();
		chanceCritical = 0.05f;
		level = 0;
		cost = 60;
		detailText1 = "Current Level\n\n\nNext Level";
		detailText2 = (chanceCritical * 100f).ToString() + "%"
						+ "\n\n" +
						Mathf.Round(CalculateNextLevel(level+1) * 100f).ToString() + "%";
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		// The key is the bunker number followed by the object name, so each bunker keeps its own
		// level. A missing key gives 0, so nothing is replayed.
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
		
		chanceCritical = CalculateNextLevel(level + 1);
		level++;
		detailText2 = Mathf.Round(chanceCritical * 100f).ToString() + "% chance" + "\n\n" + Mathf.Round(CalculateNextLevel(level+1) * 100f).ToString() + "% chance";
		
		// The price grows by 10 per level: 70 at level 1 and 80 at level 2.
		cost = 60 + level * 10;
		PlayerPrefs.SetInt(bunker.num.ToString() + name, level);
	}
	
	public float CalculateNextLevel(int nextLevel)
	{
		float next;
		// The step is added to the current chance rather than to a base, so the result depends on
		// state. From 0.05, level 1 gives 0.05 + 0.05 × 0.92 = 0.096, shown as 10%.
		next = chanceCritical + 0.05f * Mathf.Pow(0.92f, nextLevel);

		return next;
	}
}
