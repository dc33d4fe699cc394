/*
 * A category thumbnail for training. Selecting it opens the second scroll view with its secondary
 * thumbnails and hides the detail view if that view is visible. Obtaining it does nothing beyond
 * the base Thumb behaviour.
 */
using UnityEngine;

public class ThumbTraining : Thumb
{
	public ThumbTraining () : base() {}
	
	public override void Awake()
	{
		styleThumb.normal.background = Resources.Load("ThumbTraining") as Texture2D;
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
		
		// thumbsSec supplies the entries that the second scroll view lists.
		mLevelup.scrollView2.GetComponent<ScrollView>().OnActivate(thumbsSec);
		
		if (mLevelup.detailView.GetComponent<DetailView>().isShowing)
			mLevelup.detailView.GetComponent<DetailView>().OnDeactivate();
	}
	
	public override void OnObtain()
	{
		base.OnObtain ();
	}
}
