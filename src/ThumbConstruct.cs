/*
 * A shop thumbnail with a fixed cost of 250. Selecting it opens the detail view for this item.
 * Obtaining it tells the bunker to start construction, closes the detail and first scroll views,
 * and stops the bunker's popping if it is active.
 */
using UnityEngine;

public class ThumbConstruct : Thumb
{
	public ThumbConstruct () : base() {}

	public override void Awake()
	{
		// Initialize styles
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background, 0.8f);
		
		base.Awake ();

		cost = 250;
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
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
		
		bunker.OnConstruction ();
		
		// The detail view closes after a 0.2 s delay, while the first scroll view closes at once.
		mLevelup.detailView.GetComponent<DetailView>().OnDeactivateDelayed(0.2f);
		mLevelup.scrollView1.GetComponent<ScrollView>().OnDeactivate();
		if (bunker.isPopping)
			bunker.OnStopPopping();
	}
}
