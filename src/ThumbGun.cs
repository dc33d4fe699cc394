/*
 * A purchasable gun thumbnail that owns an instance of a gun prefab. InitializeParameter copies
 * its stats, fire sound, cost and artwork into that instance. Obtaining it equips the gun on the
 * bunker, marks it owned, and stores a per-bunker flag in PlayerPrefs keyed by the gun's name.
 */
using UnityEngine;

public class ThumbGun : Thumb
{
	public Transform gunPref;
	public Transform gun;
	public bool isObtained;
	
	public ThumbGun () : base() {}
	
	public override void Awake()
	{
		isObtained = false;
		
		// The manager is located by object name, so a scene without ManagerLevelup makes
		// GetComponent throw.
		GameObject obj = GameObject.Find("ManagerLevelup");
		mLevelup = obj.GetComponent<ManagerLevelup>();
		
		gun = Instantiate(gunPref) as Transform;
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
		
		bunker.OnEquipGun(this);
		isObtained = true;
		// The flag is 1 under bunker number plus gun name; that name comes from
		// InitializeParameter.
		PlayerPrefs.SetInt(bunker.num.ToString() + gun.GetComponent<Gun>().name, 1);
	}
	
	/// <summary>
	/// This must follow Awake because it writes into the instance created there.
	/// </summary>
	public void InitializeParameter(string name, float damage, float acc, float frate, float range, int mag, 
									int cost, float reload, Texture2D thumb, Texture2D detail, AudioClip audioFire)
	{
		gun.GetComponent<Gun>().name = name;
		gun.GetComponent<Gun>().damage = damage;
		gun.GetComponent<Gun>().accuracy = acc;
		gun.GetComponent<Gun>().fireRate = frate;
		gun.GetComponent<Gun>().range = range;
		gun.GetComponent<Gun>().magSize = mag;
		// The bullet count equals the magazine size, so a newly configured gun starts with a full
		// magazine.
		gun.GetComponent<Gun>().numBullet = mag;
		gun.GetComponent<Gun>().lengthReloadingMag = reload;
		gun.GetComponent<Gun>().audioFire.clip = audioFire;
		
		this.cost = cost;
		
		styleThumb.normal.background = thumb;
		styleDetail.normal.background = detail;
	}
}
