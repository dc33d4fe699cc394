/*
 * A pierce-chance upgrade that starts at 0%. Its first level is a flat 5%, and each later level
 * adds a step that shrinks with the level. Purchases update the chance, the preview text and the
 * price (70 + 10 per level) and store the level per bunker in PlayerPrefs. Start restores that
 * level by calling OnObtain repeatedly.
 */
using UnityEngine;

public class ThumbPierce : Thumb
{
	public float chancePierce;
	public int level;

	public ThumbPierce () : base() {}
	
	public override void Awake()
	{
		styleThumb.normal.background = Resources.Load("ThumbPierce") as Texture2D;
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background, 0.8f);
		
		styleDetail.normal.background = Resources.Load("DetailPierce") as Texture2D;
		
		base.Awake ();
		cost = 70;
		chancePierce = 0f;
		level = 0;
		detailText1 = "Current Level\n\n\nNext Level";
		detailText2 = Mathf.Round(chancePierce * 100f).ToString() + "% chance" 
						+ "\n\n" + Mathf.Round(CalculateNextLevel(level+1) * 100f).ToString() + "% chance";
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		// The key is the bunker number followed by the object name; a missing key gives 0 and
		// skips the replay.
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
		
		chancePierce = CalculateNextLevel(level + 1);
		level++;
		detailText2 = Mathf.Round(chancePierce * 100f).ToString() + "% chance" +
						"\n\n" + Mathf.Round(CalculateNextLevel(level+1) * 100f).ToString() + "% chance";
		
		// The price is 80 after one purchase and 90 after two.
		cost = 70 + level * 10;
		PlayerPrefs.SetInt(bunker.num.ToString() + name, level);
	}
	
	public float CalculateNextLevel(int nextLevel)
	{
		float next;
		// Level 1 is fixed at 0.05. Later levels add 0.05 × 0.94^n to the current chance, so level
		// 2 gives 0.05 + 0.05 × 0.8836 ≈ 0.094, shown as 9%.
		if(nextLevel == 1)
			next = 0.05f;
		else
			next = chancePierce + 0.05f * Mathf.Pow(0.94f, nextLevel);

		return next;
	}
}
