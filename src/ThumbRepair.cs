/*
 * A thumbnail that only sets its own artwork and a darkened pressed image. Selecting and obtaining
 * it do nothing beyond the base Thumb behaviour.
 */
using UnityEngine;

public class ThumbRepair : Thumb
{
	public ThumbRepair () : base() {}

	public override void Awake()
	{
		styleThumb.normal.background = Resources.Load("ThumbRepair") as Texture2D;
		// The pressed image is the normal image darkened by the factor 0.8.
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
	}
	
	public override void OnObtain()
	{
		base.OnObtain ();
	}
}
