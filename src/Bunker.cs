/*
 * Base behaviour for a bunker. It links to ManagerLevelup and pulses its scale while it is
 * selected. Selecting it shows or hides the level-up scroll views. It builds one gun thumb and one
 * grenade thumb list per bunker and restores which entries are obtained and equipped from
 * PlayerPrefs under this bunker's num. InitializeThumbsGunGrenade must run before LoadGunGrenade,
 * because loading walks and indexes the lists that it fills. Many methods are virtual, so
 * subclasses decide what construction and equipping actually do.
 */
using UnityEngine;
using System.Collections.Generic;// Necessario para a lista funcionar.


public class Bunker : MonoBehaviour {

	/// <summary>
	/// LoadGunGrenade checks gun and grenade for null and assigns grenade directly.
	/// </summary>
	public Transform gun, bullet, grenade, gunBarrel;
    /// <summary>
    /// Its ThumbWeaponUpgrade.thumbsSec holds every gun thumb this bunker offers; index 0 is the
    /// fallback gun.
    /// </summary>
    public Transform thumbWeaponUpgrade;
    public Transform thumbGrenadeUpgrade;
    /// <summary>
    /// Reused as a scratch variable while building thumbs, so afterwards it refers to the last
    /// thumb created through it, the M1 Garand one.
    /// </summary>
    public Transform thumbGun;


	public ManagerLevelup mLevelup;
	public bool isConstructed;
	/// <summary>
	/// Handed to the first scroll view when this bunker is selected; this class creates it empty
	/// and never adds to it.
	/// </summary>
	public List<Transform> thumbsPri;
	public Thumb thumbSelected;
	public Rect rect;
	/// <summary>
	/// Screen position with y measured from the top edge, computed once in Start.
	/// </summary>
	public Vector2 pInScreen;
	public Arrow arrow;
	/// <summary>
	/// Prefix for every PlayerPrefs key this bunker reads, keeping each bunker's saved guns and
	/// grenades apart.
	/// </summary>
	public int num;

	/// <summary>
	/// Base size for the pulse, taken from the x scale alone and reused for y when restoring.
	/// </summary>
	public float sizeOriginal;
	public bool isPopping;

	public AudioSource audioClick;
	public AudioSource audioBuild;
	
	// Use this for initialization
	public virtual void Awake () {

		// Needs a scene object named exactly ManagerLevelup; otherwise the next line throws.
		GameObject goMLevelup = GameObject.Find ("ManagerLevelup");
		mLevelup = goMLevelup.GetComponent<ManagerLevelup> ();

		isConstructed = false;

		thumbsPri = new List<Transform> ();
		// GetComponentInChildren also searches this object itself before its children.
		arrow = GetComponentInChildren<Arrow> ();

		isPopping = false;
		sizeOriginal = transform.localScale.x;

	}

	public virtual void Start () {
		// Start runs after every Awake and needs a camera tagged MainCamera; otherwise Camera.main
		// is null.
		pInScreen = Camera.main.WorldToScreenPoint (transform.position);
		// Screen points count y from the bottom; flipping makes it count from the top, so with
		// height 600 a y of 100 becomes 500.
		pInScreen.y = Screen.height - pInScreen.y;
	}

	public virtual void Update () {

		if (isPopping == true) {

			// |sin(t·3.14/0.5)| repeats about every 0.5 s, so the bunker swells by up to 0.15
			// above sizeOriginal twice a second; z is forced to 1.
			transform.localScale = new Vector3(sizeOriginal   + 0.15f * Mathf.Abs(Mathf.Sin(Time.time*3.14f/0.5f)),
			                                    sizeOriginal   + 0.15f * Mathf.Abs(Mathf.Sin(Time.time*3.14f/0.5f)), 1f);

		} 
	}

	public virtual void OnStartPopping(){
		isPopping = true;
	}

	public virtual void OnStopPopping(){
		isPopping = false;
		// The pulse stops at whatever size the last frame gave, so the exact original size is
		// written back.
		transform.localScale = new Vector3(sizeOriginal  , sizeOriginal , 1f);
	}

	public virtual void OnSelect(){
		// audioClick must be assigned in the inspector, or this call throws.
		audioClick.Play ();
	}

	/// <summary>
	/// The selection of a bunker, BunkerMe's and BunkerAI's alike.
	/// </summary>
	public void ToggleThumbs() {
        // Acts as a toggle on the first scroll view. If it is hidden, this bunker's thumbs are
        // shown and the bunker starts pulsing.
        if (!mLevelup.scrollView1.GetComponent<ScrollView>().isShowing)
        {
            mLevelup.scrollView1.GetComponent<ScrollView>().OnActivate(thumbsPri);
            OnStartPopping();
        }
        else
        {
            // If the view is already open, any bunker's click closes it rather than switching to
            // that bunker, and every pulsing bunker in the list is stopped.
            mLevelup.scrollView1.GetComponent<ScrollView>().OnDeactivate();
            foreach (Bunker b in mLevelup.bunkerList)
            {
                if (b.isPopping)
                {
                    b.OnStopPopping();
                }
            }
        }

        // Runs after either branch above. The second scroll view closes after 0.1 s and the detail
        // view after 0.2 s, so they go in a staggered order.
        if (mLevelup.scrollView2.GetComponent<ScrollView>().isShowing)
        {
            mLevelup.scrollView2.GetComponent<ScrollView>().OnDeactivateDelayed(0.1f);
        }

        if (mLevelup.detailView.GetComponent<DetailView>().isShowing)
        {
            mLevelup.detailView.GetComponent<DetailView>().OnDeactivateDelayed(0.2f);
        }
	}

	public virtual void OnConstruction(){
		// Here construction only sets the flag; overrides may add more.
		isConstructed = true;
	}

	public virtual void OnEquipGun(ThumbGun thumbGun){
		// In this class equipping only marks the thumb obtained and never sets gun.
		thumbGun.isObtained = true;
	}

	public virtual void OnEquipGrenade(ThumbGrenade thumbGrenade){

		thumbGrenade.isObtained = true;
	}

	/// <summary>
	/// Empty here; subclasses can override it.
	/// </summary>
	public virtual void InitializeThumbsBunker() {

	}

	/// <summary>
	/// Empty here; subclasses can override it.
	/// </summary>
	public virtual void InitializeThumbsBunkerEmpty() {
		
	}

	/// <summary>
	/// Builds the guns and grenades every built bunker offers, in the order shown, each thumb given
	/// this bunker.
	/// </summary>
	public void InitializeThumbsGunGrenade() {
        // thumb upgrade grenade
        thumbGrenadeUpgrade = Instantiate(mLevelup.thumbGrenadeUpgrade) as Transform;
        // Every thumb records this bunker as its owner.
        thumbGrenadeUpgrade.GetComponent<Thumb>().bunker = this;

        // grenade M24
        Transform thumbTemp = Instantiate(mLevelup.thumbGrenade) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        // Takes a display name, three numbers, a thumbnail texture, a card texture and a sprite;
        // across the three grenades the fourth argument rises 160, 420, 900.
        thumbTemp.GetComponent<ThumbGrenade>().InitializeParameter(
            "Grenade M24",
            15,
            1.4f,
            160,
            Resources.Load("ThumbGrenadeModel24") as Texture2D,
            Resources.Load("CardGrenadeModel24") as Texture2D,
            Resources.Load("GrenadeModel24", typeof(Sprite)) as Sprite
        );
        // The order of Add sets the index; M24 is index 0 and therefore LoadGunGrenade's fallback
        // grenade.
        thumbGrenadeUpgrade.GetComponent<ThumbGrenadeUpgrade>().thumbsSec.Add(thumbTemp);

        // grenade F1
        thumbTemp = Instantiate(mLevelup.thumbGrenade) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGrenade>().InitializeParameter(
            "Grenade F1",
            50,
            1.6f,
            420,
            Resources.Load("ThumbGrenadeF1") as Texture2D,
            Resources.Load("CardGrenadeF1") as Texture2D,
            Resources.Load("GrenadeF1", typeof(Sprite)) as Sprite
        );
        thumbGrenadeUpgrade.GetComponent<ThumbGrenadeUpgrade>().thumbsSec.Add(thumbTemp);

        // grenade cocktail
        thumbTemp = Instantiate(mLevelup.thumbGrenade) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGrenade>().InitializeParameter(
            "Grenade Cocktail",
            160,
            1.6f,
            900,
            Resources.Load("ThumbGrenadeCocktail") as Texture2D,
            Resources.Load("CardGrenadeCocktail") as Texture2D,
            Resources.Load("GrenadeCocktail", typeof(Sprite)) as Sprite
        );
        thumbGrenadeUpgrade.GetComponent<ThumbGrenadeUpgrade>().thumbsSec.Add(thumbTemp);

        // thumb upgrade weapon
        thumbWeaponUpgrade = Instantiate(mLevelup.thumbWeaponUpgrade) as Transform;
        thumbWeaponUpgrade.GetComponent<Thumb>().bunker = this;

        // pistol light
        thumbGun = Instantiate(mLevelup.thumbGun) as Transform;
        thumbGun.GetComponent<Thumb>().bunker = this;
        // Takes a name, four floats, two ints, a float, two textures and an AudioClip. Across the
        // list the seventh argument rises from 50 here to 3550 for the last entry. A missing
        // resource loads as null rather than failing here.
        thumbGun.GetComponent<ThumbGun>().InitializeParameter(
            "Nambu T-14",
            0.6f,
            5f, 
            3.8f,
            11f,
            8,
            50,
            1.5f,
            Resources.Load("ThumbGunNambu") as Texture2D,
            Resources.Load("CardNambu") as Texture2D,
            Resources.Load("Wav/Nambu") as AudioClip
        );
        // Nambu is added first, so it is index 0: the default equipped name and the fallback gun.
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbGun);

        // pistol heavy
        thumbGun = Instantiate(mLevelup.thumbGun) as Transform;
        thumbGun.GetComponent<Thumb>().bunker = this;
        thumbGun.GetComponent<ThumbGun>().InitializeParameter(
            "Colt 1908",
            1.4f, 
            5f, 
            4.2f,
            11f,
            6,
            95,
            2f,
            Resources.Load("ThumbGunColt") as Texture2D,
            Resources.Load("CardColt") as Texture2D,
            Resources.Load("Wav/Colt") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbGun);

        // rifle short
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "Han Yang Type 88",
            7f, 
            2.1f, 
            0.8f,
            13f,
            1,
            260, 
            1.8f,
            Resources.Load("ThumbGunZhongZheng") as Texture2D,
            Resources.Load("CardZhongZheng") as Texture2D,
            Resources.Load("Wav/ZhongZheng") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // revolver
        thumbGun = Instantiate(mLevelup.thumbGun) as Transform;
        thumbGun.GetComponent<Thumb>().bunker = this;
        thumbGun.GetComponent<ThumbGun>().InitializeParameter(
            "Webley Revolver",
            3.5f, 
            4f, 
            2.8f,
            11f,
            6,
            270, 
            3f,
            Resources.Load("ThumbGunWebley") as Texture2D,
            Resources.Load("CardWebley") as Texture2D,
            Resources.Load("Wav/Webley") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbGun);

        // rifle scoped
        thumbGun = Instantiate(mLevelup.thumbGun) as Transform;
        thumbGun.GetComponent<Thumb>().bunker = this;
        thumbGun.GetComponent<ThumbGun>().InitializeParameter(
            "K98 Scoped",
            9f, 
            1.1f, 
            0.8f,
            16f,
            1,
            350, 
            1.8f,
            Resources.Load("ThumbGunK98Scope") as Texture2D,
            Resources.Load("CardK98") as Texture2D,
            Resources.Load("Wav/Kar98_V1") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbGun);

        // rifle long
        thumbGun = Instantiate(mLevelup.thumbGun) as Transform;
        thumbGun.GetComponent<Thumb>().bunker = this;
        thumbGun.GetComponent<ThumbGun>().InitializeParameter(
            "M1 Garand",
            4f, 
            2.5f, 
            5f,
            14f,
            8,
            520, 
            2f,
            Resources.Load("ThumbGunM1Garand") as Texture2D,
            Resources.Load("CardM1Garand") as Texture2D,
            Resources.Load("Wav/Garand") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbGun);

        // shotgun
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "M97 Trench",
            28, 
            5f, 
            2f,
            12f,
            2,
            540, 
            2f,
            Resources.Load("ThumbGunM97") as Texture2D,
            Resources.Load("CardM97") as Texture2D,
            Resources.Load("Wav/Trench M1897") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // SMG
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "BAR",
            5f, 
            2.3f, 
            6f,
            14f,
            15,
            740, 
            3,
            Resources.Load("ThumbGunBar") as Texture2D,
            Resources.Load("CardBar") as Texture2D,
            Resources.Load("Wav/BAR") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // rifle automatic
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "SVT-40",
            8f, 
            3f, 
            8f,
            15f,
            30,
            960, 
            3,
            Resources.Load("ThumbGunSVT40") as Texture2D,
            Resources.Load("CardSVT40") as Texture2D,
            Resources.Load("Wav/SVT40") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // SMG heavy
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "PPSH-41",
            8f, 
            4f, 
            12f,
            14f,
            35,
            1080, 
            3,
            Resources.Load("ThumbGunPPSH41") as Texture2D,
            Resources.Load("CardPPSH41") as Texture2D,
            Resources.Load("Wav/PPSH41") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // SMG thompson
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "Thompson",
            11f, 
            3.5f, 
            8f,
            15f,
            30,
            1150, 
            3,
            Resources.Load("ThumbGunThompson") as Texture2D,
            Resources.Load("CardThompson") as Texture2D,
            Resources.Load("Wav/Thompson") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // machine gun
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "Vickers",
            20f, 
            3f, 
            7f,
            15f,
            60,
            1690, 
            4.5f,
            Resources.Load("ThumbGunVickers") as Texture2D,
            Resources.Load("CardVickers") as Texture2D,
            Resources.Load("Wav/Vickers") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // machine gun heavy
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "Browning",
            30f, 
            3f, 
            9f,
            15f,
            90,
            2400, 
            5.5f,
            Resources.Load("ThumbGunBrowning") as Texture2D,
            Resources.Load("CardBrowning") as Texture2D,
            Resources.Load("Wav/Vickers") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);

        // sniper
        thumbTemp = Instantiate(mLevelup.thumbGun) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGun>().InitializeParameter(
            "PTRS-41",
            350f, 
            1.5f, 
            1.5f,
            15f,
            5,
            3550, 
            3f,
            Resources.Load("ThumbGunPTRS") as Texture2D,
            Resources.Load("CardPTRS") as Texture2D,
            Resources.Load("Wav/Trench M1897") as AudioClip
        );
        thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec.Add(thumbTemp);
	}

	/// <summary>
	/// Restores this bunker's obtained guns and grenades and its equipped ones, saved under its num.
	/// </summary>
	public void LoadGunGrenade() {
        // load player prefs guns in unlocked() state 
        foreach (Transform thumb in thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec)
        {
            int sta = PlayerPrefs.GetInt(num + thumb.GetComponent<ThumbGun>().gun.GetComponent<Gun>().name, 0);
            if (sta == 0)
            {
                thumb.GetComponent<ThumbGun>().isObtained = false;
            }
            else
            {
                thumb.GetComponent<ThumbGun>().isObtained = true;
                // Only an obtained gun can be equipped. The saved equipped name defaults to index
                // 0's gun name, so without a save the first gun is chosen if it is obtained.
                if (thumb.GetComponent<ThumbGun>().gun.GetComponent<Gun>().name ==
                    PlayerPrefs.GetString(num + "equiped", thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec[0].GetComponent<ThumbGun>().gun.GetComponent<Gun>().name) )
                {
                    OnEquipGun(thumb.GetComponent<ThumbGun>());
                }
            }
        }

        // Nothing in this class sets gun, so whether this fallback runs depends on the OnEquipGun
        // override in use.
        if (gun == null)
        {
            OnEquipGun(thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec[0].GetComponent<ThumbGun>());
        }

        // load player prefs grenade in unlocked() state
        foreach(Transform thumb in thumbGrenadeUpgrade.GetComponent<ThumbGrenadeUpgrade>().thumbsSec)
        {
            // Grenades use the same num-plus-name key scheme, with 0 meaning not obtained.
            int sta = PlayerPrefs.GetInt(num + thumb.GetComponent<ThumbGrenade>().grenade.GetComponent<Grenade>().name, 0);
            if (sta == 0)
            {
                thumb.GetComponent<ThumbGrenade>().isObtained = false;
            }
            else
            {
                thumb.GetComponent<ThumbGrenade>().isObtained = true;
                // Unlike the gun lookup, this read passes no default name.
                if (thumb.GetComponent<ThumbGrenade>().grenade.GetComponent<Grenade>().name ==
                    PlayerPrefs.GetString(num + "grenade equiped"))
                {
                    // Assigns the field directly instead of going through OnEquipGrenade.
                    grenade = thumb.GetComponent<ThumbGrenade>().grenade;
                }
            }
        }

        if ( grenade == null)
        {
            // If no saved grenade matched, the first one, M24, goes to OnEquipGrenade, which in
            // this class only marks it obtained.
            OnEquipGrenade(thumbGrenadeUpgrade.GetComponent<ThumbGrenadeUpgrade>().thumbsSec[0].GetComponent<ThumbGrenade>());
        }
	}
}
