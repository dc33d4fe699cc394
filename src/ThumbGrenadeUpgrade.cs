/*
 * A category thumbnail with no price logic of its own. Selecting it opens the second scroll view
 * with its secondary thumbnails (thumbsSec) and closes the detail view if that view is showing.
 */
using UnityEngine;

public class ThumbGrenadeUpgrade : Thumb
{
	public ThumbGrenadeUpgrade () : base() {}
	
	public override void Awake()
	{
		// Initialize styles
		styleThumb.active.background = ManagerLevelup.DarkenImage(styleThumb.normal.background, 0.8f);
		
		base.Awake ();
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
		
		mLevelup.scrollView2.GetComponent<ScrollView>().OnActivate(thumbsSec);
		
		// The detail view is closed only when visible, so its hide animation is not started again
		// on an already hidden view.
		if (mLevelup.detailView.GetComponent<DetailView>().isShowing)
			mLevelup.detailView.GetComponent<DetailView>().OnDeactivate();
	}
	
	public override void OnObtain()
	{
		base.OnObtain ();
	}
}
