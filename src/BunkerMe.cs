using UnityEngine;

/// <summary>
/// The player's own bunker, always built, which fills its level-up menu with gun, grenade and
/// training thumbs and restores the saved gun and grenade choice from PlayerPrefs.
/// </summary>
public class BunkerMe : Bunker
{
    public Transform thumbWeaponUpgrade;
    public Transform thumbGrenadeUpgrade;
    public Transform thumbTraining;
    public Transform thumbRepairBarrier;
    public Transform thumbAim;
    public Transform thumbCritical;
    public Transform thumbPierce;
    public Transform thumbFastReload;
    public Transform thumbCoin;
    public Transform thumbSwiftThrower;
    public Transform thumbArty;

    public Transform thumbGun;

    public float t0Grenade;
    public float intervalGrenade;
    public float tCurrent;

    public bool isReloadingGrenade;
    public bool isArtySkillLoaded;

    public override void Awake()
    {
        base.Awake();
        // Tap area in world units, centred on the transform; it is computed once here, so the
        // bunker must not move afterwards or taps will miss.
        rect = new Rect(transform.position.x - gameObject.renderer.bounds.size.x / 2,
            transform.position.y - gameObject.renderer.bounds.size.y / 2,
                gameObject.renderer.bounds.size.x,
                    gameObject.renderer.bounds.size.y);

        isConstructed = true;
        t0Grenade = Time.time;
        // Base grenade reload in seconds, scaled by the swift thrower coefficient in Update; with
        // a coefficient of 0.8 a reload lasts 7.2 s.
        intervalGrenade = 9;
        isReloadingGrenade = false;
        isArtySkillLoaded = false;
    }

    void Start()
    {
        base.Start();
        InitializeThumbsBunker();
    }

    public override void Update()
    {
        base.Update();
        // Taps count during the level-up phase outside the tutorial, and inside the tutorial only
        // at steps 3 and 7, where tapping the bunker is the expected action.
        if ((mLevelup.mGeneral.phase == ManagerGeneral.Phase.Levelup && !mLevelup.isInTutorial) ||
            (mLevelup.isInTutorial && (mLevelup.iTutStep == 3 || mLevelup.iTutStep == 7) ))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mousePos = Input.mousePosition;
                // The ray point is cast twice for the same position; both casts give the same
                // point, and only x and y are compared against the 2D rect.
                Vector2 inputVector = new Vector2(CastRayToWorld(mousePos).x, CastRayToWorld(mousePos).y);
                if (rect.Contains(inputVector))
                {
                    OnSelect();
                    if (mLevelup.isInTutorial )
                    {
                        mLevelup.LoadNextTutDelayed();
                    }
                }
            }
        }
        // Reads the swift thrower thumb every frame, so it needs InitializeThumbsBunker to have
        // run in Start before any reload is started.
        if (isReloadingGrenade && Time.time - t0Grenade > intervalGrenade * thumbSwiftThrower.GetComponent<ThumbSwiftThrower>().coefReload )
        {
            isReloadingGrenade = false;
        }
    }

    public override void OnSelect()
    {
        base.OnSelect();

        // Toggles the primary list: a tap opens it and starts this bunker popping, a second tap
        // closes it and stops every bunker that is still popping.
        if (!mLevelup.scrollView1.GetComponent<ScrollView>().isShowing)
        {
            mLevelup.scrollView1.GetComponent<ScrollView>().OnActivate(thumbsPri);
            OnStartPopping();
        }
        else
        {
            mLevelup.scrollView1.GetComponent<ScrollView>().OnDeactivate();
            foreach (Bunker b in mLevelup.bunkerList)
            {
                if (b.isPopping)
                {
                    b.OnStopPopping();
                }
            }
        }

        // The secondary list and the detail view close with staggered delays of 0.1 s and 0.2 s,
        // so they leave after the primary list rather than together.
        if (mLevelup.scrollView2.GetComponent<ScrollView>().isShowing)
        {
            mLevelup.scrollView2.GetComponent<ScrollView>().OnDeactivateDelayed(0.1f);
        }

        if (mLevelup.detailView.GetComponent<DetailView>().isShowing)
        {
            mLevelup.detailView.GetComponent<DetailView>().OnDeactivateDelayed(0.2f);
        }

    }

    /// <summary>
    /// Builds every thumb from scratch. Each thumb is given this bunker before it is listed, and a
    /// gun and a grenade are always equipped by the end, either the saved ones or the first in each
    /// list.
    /// </summary>
    public override void InitializeThumbsBunker()
    {
        base.InitializeThumbsBunker();

        // Clears any thumbs the base class added, so only this bunker's list below is shown.
        thumbsPri.RemoveRange(0, thumbsPri.Count);

        // thumb upgrade grenade
        thumbGrenadeUpgrade = Instantiate(mLevelup.thumbGrenadeUpgrade) as Transform;
        thumbGrenadeUpgrade.GetComponent<Thumb>().bunker = this;

        // grenade M24
        Transform thumbTemp = Instantiate(mLevelup.thumbGrenade) as Transform;
        thumbTemp.GetComponent<Thumb>().bunker = this;
        thumbTemp.GetComponent<ThumbGrenade>().InitializeParameter(
            "Grenade M24",
            15,
            1.4f,
            160,
            Resources.Load("ThumbGrenadeModel24") as Texture2D,
            Resources.Load("CardGrenadeModel24") as Texture2D,
            Resources.Load("GrenadeModel24", typeof(Sprite)) as Sprite
        );
        // The order of grenades added here is the order shown, and the first one is the fallback
        // default.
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
        // The first gun added is the default used both when no choice has been saved and when
        // nothing ends up equipped.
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


        // thumb training
        thumbTraining = Instantiate(mLevelup.thumbTraining) as Transform;
        thumbTraining.GetComponent<Thumb>().bunker = this;

        // thumb skill aim
        thumbAim = Instantiate(mLevelup.thumbAim) as Transform;
        thumbAim.GetComponent<Thumb>().bunker = this;

        // thumb skill fast reload
        thumbFastReload = Instantiate(mLevelup.thumbFastReload) as Transform;
        thumbFastReload.GetComponent<Thumb>().bunker = this;

        // thumb skill critical
        thumbCritical  = Instantiate(mLevelup.thumbCritical) as Transform;
        thumbCritical .GetComponent<Thumb>().bunker = this;

        // thumb skill pierce
        thumbPierce = Instantiate(mLevelup.thumbPierce) as Transform;
        thumbPierce.GetComponent<Thumb>().bunker = this;

        // thumb skill coins
        thumbCoin = Instantiate(mLevelup.thumbCoin) as Transform;
        thumbCoin.GetComponent<Thumb>().bunker = this;

        // thumb skill swift thrower
        thumbSwiftThrower = Instantiate(mLevelup.thumbSwiftThrower) as Transform;
        thumbSwiftThrower.GetComponent<Thumb>().bunker = this;

        // Coin is not a training skill; it goes straight into the primary list further down.
        thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbAim);
        thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbCritical);
        thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbPierce);
        thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbFastReload);
        thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Add(thumbSwiftThrower);

        thumbsPri.Add(thumbWeaponUpgrade);
        thumbsPri.Add(thumbGrenadeUpgrade);
        thumbsPri.Add(thumbTraining);
        thumbsPri.Add(thumbCoin);

        // Load some conditional skills
        if (mLevelup.mGeneral.day >= 10)
        {
            LoadArtySkill();
        }

        // load player prefs guns in unlocked() state 
        foreach (Transform thumb in thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec)
        {
            // PlayerPrefs keys are prefixed with num so that each bunker keeps its own saves; a
            // missing key reads as 0, meaning not yet obtained.
            int sta = PlayerPrefs.GetInt(num + thumb.GetComponent<ThumbGun>().gun.GetComponent<Gun>().name, 0);
            if (sta == 0)
            {
                thumb.GetComponent<ThumbGun>().isObtained = false;
            }
            else
            {
                thumb.GetComponent<ThumbGun>().isObtained = true;
                // A saved choice is honoured only when that gun is also marked as obtained. With
                // no saved choice this compares against the first gun, so the first gun is
                // equipped if it is obtained.
                if (thumb.GetComponent<ThumbGun>().gun.GetComponent<Gun>().name ==
                    PlayerPrefs.GetString(num + "equiped", thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec[0].GetComponent<ThumbGun>().gun.GetComponent<Gun>().name) )
                {
                    OnEquipGun(thumb.GetComponent<ThumbGun>());
                }
            }
        }

        // Falls back to the first gun, which also writes it to PlayerPrefs as the saved choice.
        if (gun == null)
        {
            OnEquipGun(thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec[0].GetComponent<ThumbGun>());
        }

        // load player prefs grenade in unlocked() state
        foreach(Transform thumb in thumbGrenadeUpgrade.GetComponent<ThumbGrenadeUpgrade>().thumbsSec)
        {
            int sta = PlayerPrefs.GetInt(num + thumb.GetComponent<ThumbGrenade>().grenade.GetComponent<Grenade>().name, 0);
            if (sta == 0)
            {
                thumb.GetComponent<ThumbGrenade>().isObtained = false;
            }
            else
            {
                thumb.GetComponent<ThumbGrenade>().isObtained = true;
                if (thumb.GetComponent<ThumbGrenade>().grenade.GetComponent<Grenade>().name ==
                    PlayerPrefs.GetString(num + "grenade equiped"))
                {
                    // Assigned directly instead of calling OnEquipGrenade, so restoring a choice
                    // does not save it again.
                    grenade = thumb.GetComponent<ThumbGrenade>().grenade;
                }
            }
        }

        if ( grenade == null)
        {
            OnEquipGrenade(thumbGrenadeUpgrade.GetComponent<ThumbGrenadeUpgrade>().thumbsSec[0].GetComponent<ThumbGrenade>());
        }

    }

    /// <summary>
    /// Also resets the aim display for the new gun's accuracy and range, so thumbAim must exist
    /// before any gun is equipped.
    /// </summary>
    public override void OnEquipGun(ThumbGun thumbGun)
    {
        base.OnEquipGun(thumbGun);
        gun = thumbGun.gun;
        // initialize aim display
        mLevelup.mGeneral.mGameplay.aimDisplay.GetComponent<AimDisplay>().Initialize(
            thumbAim.GetComponent<ThumbAim>().coefAim,
            gun.GetComponent<Gun>().accuracy,
            gun.GetComponent<Gun>().range);

        // Saves immediately so the choice survives even if the game is closed without a clean
        // exit.
        PlayerPrefs.SetString(num + "equiped", thumbGun.gun.GetComponent<Gun>().name);
        PlayerPrefs.Save();
    }

    public override void OnEquipGrenade(ThumbGrenade thumbGrenade)
    {
        base.OnEquipGrenade(thumbGrenade);
        grenade = thumbGrenade.grenade;
        PlayerPrefs.SetString(num + "grenade equiped", thumbGrenade.grenade.GetComponent<Grenade>().name);
        PlayerPrefs.Save();
    }

    public void LoadArtySkill()
    {
        isArtySkillLoaded = true;
        thumbArty = Instantiate(mLevelup.thumbArty) as Transform;
        thumbArty.GetComponent<Thumb>().bunker = this;
        // Inserted at index 0 so artillery appears first among the training skills.
        thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Insert(0,thumbArty);
        mLevelup.mGeneral.mGameplay.inputGP.buttonArty.gameObject.SetActive(true);

    }

    /**
    @ Convert mouse position_screen into game world (a ray form to z direction).
    @ @ Parameters : Vector3 position_screen > mouse position.
    @ @ Output : Vector3 positionInWorld.
    */
    public static Vector3 CastRayToWorld(Vector3 position_screen)
    {
        Ray ray = Camera.main.ScreenPointToRay(position_screen);
        Vector3 position_world = ray.origin + ray.direction * 1;
        return position_world;
    }



}
