/*
 * A purchasable grenade thumbnail that owns its own instance of a grenade prefab.
 * InitializeParameter fills that instance's stats, sprite and thumbnail art. Obtaining it equips
 * the grenade on the bunker and records ownership in PlayerPrefs under the grenade's name.
 */
using UnityEngine;

public class ThumbGrenade : Thumb
{
	public Transform grenadePref;
	public Transform grenade;
	public bool isObtained;
	
	public ThumbGrenade () : base() {}
	
	public override void Awake()
	{
		isObtained = false;
		
		// This requires a scene object named ManagerLevelup; GetComponent would throw if Find
		// returned null.
		GameObject obj = GameObject.Find("ManagerLevelup");
		mLevelup = obj.GetComponent<ManagerLevelup>();
		
		grenade = Instantiate(grenadePref) as Transform;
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
		
		bunker.OnEquipGrenade(this);
		isObtained = true;
		// The key is the bunker number plus the grenade name set in InitializeParameter, so each
		// bunker records each grenade separately.
		PlayerPrefs.SetInt(bunker.num.ToString() + grenade.GetComponent<Grenade>().name, 1);
	}
	
	/// <summary>
	/// This writes into the instance created in Awake, so it must run after Awake.
	/// </summary>
	public void InitializeParameter(string name, float damage, float range, int cost,
	                                Texture2D thumb, Texture2D detail, Sprite sprite)
	{
		grenade.GetComponent<Grenade>().name = name;
		grenade.GetComponent<Grenade>().damage = damage;
		grenade.GetComponent<Grenade>().radius = range;
		
		this.cost = cost;
		
		grenade.GetComponent<SpriteRenderer>().sprite = sprite;
		
		styleThumb.normal.background = thumb;
		styleDetail.normal.background = detail;
	}
}
