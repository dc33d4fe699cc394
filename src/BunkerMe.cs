/*
 * The player's own bunker: it takes its clickable rectangle from its renderer bounds, builds its
 * upgrade thumbs and records which gun and grenade are equipped. Each frame, a left click during
 * the level-up phase, or at tutorial steps 3 or 7, is turned into a world point and tested against
 * that rectangle; a hit toggles the thumbs and, in the tutorial, moves to the next step.
 * InitializeThumbsBunker fills the primary thumb list and nests the skill thumbs under the
 * training thumb. The grenade reload flag is cleared once a scaled interval has passed since
 * t0Grenade.
 */
using UnityEngine;

public class BunkerMe : Bunker
{
    public Transform thumbTraining;
    public Transform thumbRepairBarrier;
    public Transform thumbAim;
    public Transform thumbCritical;
    public Transform thumbPierce;
    public Transform thumbFastReload;
    public Transform thumbCoin;
    public Transform thumbSwiftThrower;
    public Transform thumbArty;


    public float t0Grenade;
    public float intervalGrenade;
    public float tCurrent;

    public bool isReloadingGrenade;
    public bool isArtySkillLoaded;

    public override void Awake()
    {
        base.Awake();
        // The rectangle is centred on the bunker and built only once, from its position at Awake,
        // so it does not follow later movement.
        rect = new Rect(transform.position.x - gameObject.renderer.bounds.size.x / 2,
            transform.position.y - gameObject.renderer.bounds.size.y / 2,
                gameObject.renderer.bounds.size.x,
                    gameObject.renderer.bounds.size.y);

        isConstructed = true;
        // Reload timing starts at Awake, with a base interval of 9 seconds.
        t0Grenade = Time.time;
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
        // Clicks count outside the tutorial only in the level-up phase; inside the tutorial they
        // count only at steps 3 and 7, whatever the phase.
        if ((mLevelup.mGeneral.phase == ManagerGeneral.Phase.Levelup && !mLevelup.isInTutorial) ||
            (mLevelup.isInTutorial && (mLevelup.iTutStep == 3 || mLevelup.iTutStep == 7) ))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mousePos = Input.mousePosition;
                // Only x and y are used, so the rectangle test ignores depth.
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
        // The reload lasts intervalGrenade times the swift thrower coefficient; with a coefficient
        // of 0.5, it ends 4.5 seconds after t0Grenade.
        if (isReloadingGrenade && Time.time - t0Grenade > intervalGrenade * thumbSwiftThrower.GetComponent<ThumbSwiftThrower>().coefReload )
        {
            isReloadingGrenade = false;
        }
    }

    public override void OnSelect()
    {
        base.OnSelect();
        ToggleThumbs();
    }

    public override void InitializeThumbsBunker()
    {
        base.InitializeThumbsBunker();

        // The list is emptied so that only the four thumbs added below are primary.
        thumbsPri.RemoveRange(0, thumbsPri.Count);

        InitializeThumbsGunGrenade();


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

        // The skill thumbs are held in the training thumb's secondary list rather than in
        // thumbsPri.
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

        LoadGunGrenade();

    }

    public override void OnEquipGun(ThumbGun thumbGun)
    {
        base.OnEquipGun(thumbGun);
        // The gun is assigned before the aim display reads its accuracy and range.
        gun = thumbGun.gun;
        // initialize aim display
        mLevelup.mGeneral.mGameplay.aimDisplay.GetComponent<AimDisplay>().Initialize(
            thumbAim.GetComponent<ThumbAim>().coefAim,
            gun.GetComponent<Gun>().accuracy,
            gun.GetComponent<Gun>().range);

        // The saved key is num followed by "equiped", so each bunker number keeps its own gun
        // choice.
        PlayerPrefs.SetString(num + "equiped", thumbGun.gun.GetComponent<Gun>().name);
        PlayerPrefs.Save();
    }

    public override void OnEquipGrenade(ThumbGrenade thumbGrenade)
    {
        base.OnEquipGrenade(thumbGrenade);
        grenade = thumbGrenade.grenade;
        // Grenades use a separate key, num followed by "grenade equiped".
        PlayerPrefs.SetString(num + "grenade equiped", thumbGrenade.grenade.GetComponent<Grenade>().name);
        PlayerPrefs.Save();
    }

    public void LoadArtySkill()
    {
        isArtySkillLoaded = true;
        thumbArty = Instantiate(mLevelup.thumbArty) as Transform;
        thumbArty.GetComponent<Thumb>().bunker = this;
        // Inserting at index 0 puts artillery ahead of the other skills in the training thumb's
        // list.
        thumbTraining.GetComponent<ThumbTraining>().thumbsSec.Insert(0,thumbArty);
        // Also turns on the artillery button in the gameplay input.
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
        // Takes the point one world unit along the ray from its origin.
        Vector3 position_world = ray.origin + ray.direction * 1;
        return position_world;
    }



}
