/*
 * A repairable barrier whose hit points are loaded from the "barrier" PlayerPrefs key. The hit
 * points pick one of six damage sprites and are drawn as a number on a badge. In the level-up
 * phase, outside the tutorial, a click inside its world rectangle toggles the first scroll view,
 * which holds only the repair thumb. The same click closes the second scroll view and the detail
 * view after short delays. While isRepairing is set, hp climbs toward hpMax and the spanner
 * swings.
 */
using UnityEngine;
using System.Collections.Generic;

public class Barrier : Bunker 
{
    Transform thumbBarrierRepair;
    public bool isShowingHP;
    public bool isRepairing;
    public float hp;
    public float repairSpeed;
    public float hpMax;
    public float width;

    public Rect rectHP;
    public GUIStyle styleBarrierHP;

    public Transform spanner;
    public float angleSpanner;

    public List<Sprite> barrierTexture;

    public override void Awake()
    {
        base.Awake();
        InitializeThumbsBunker();
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Barrier", typeof(Sprite)) as Sprite;

        barrierTexture = new List<Sprite>();
        barrierTexture.Add(Resources.Load("Barrier", typeof(Sprite)) as Sprite);
        barrierTexture.Add(Resources.Load("Barrier80", typeof(Sprite)) as Sprite);
        barrierTexture.Add(Resources.Load("Barrier60", typeof(Sprite)) as Sprite);
        barrierTexture.Add(Resources.Load("Barrier40", typeof(Sprite)) as Sprite);
        barrierTexture.Add(Resources.Load("Barrier20", typeof(Sprite)) as Sprite);
        barrierTexture.Add(Resources.Load("Barrier00", typeof(Sprite)) as Sprite);
        // It starts on the fully broken sprite; the first Update switches to the sprite that
        // matches hp.
        gameObject.GetComponent<SpriteRenderer>().sprite = barrierTexture[5];

        // The click rectangle is the renderer bounds centered on the position, taken once here, so
        // it does not follow later moves or scaling.
        rect = new Rect(transform.position.x - gameObject.renderer.bounds.size.x / 2, transform.position.y - gameObject.renderer.bounds.size.y / 2,
                         gameObject.renderer.bounds.size.x, gameObject.renderer.bounds.size.y);
        isConstructed = true;

        isShowingHP = true;
        // This defaults to 100 when the key has never been saved.
        hp = PlayerPrefs.GetFloat("barrier", 100f);
        hpMax = 100f;
        isRepairing = false;
        repairSpeed = 2f;
        width = 1f;

        // The badge's side is 13% of screen height, with its corner at 76% of the width and 90% of
        // the height. The font scales with width: 36 at 1366 pixels, 18 at 683.
        rectHP = new Rect(Screen.width * 0.76f, Screen.height * 0.9f, Screen.height * 0.13f, Screen.height * 0.13f);
        styleBarrierHP = new GUIStyle();
        styleBarrierHP.normal.background = Resources.Load("BarrierHP") as Texture2D;
        styleBarrierHP.fontSize = (int)(36 * Screen.width / 1366f);
        styleBarrierHP.normal.textColor = new Color(217f / 255f, 192f / 255f, 153f / 255f, 1f);
        styleBarrierHP.alignment = TextAnchor.MiddleCenter;
    }

    void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        if ((mLevelup.mGeneral.phase == ManagerGeneral.Phase.Levelup) && (!mLevelup.isInTutorial))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 pMousePos = Input.mousePosition;
                // CastRayToWorld returns the point 1 unit along the camera ray, so for an
                // orthographic camera x and y match the clicked world point.
                Vector2 vMousePos = new Vector2(CastRayToWorld(pMousePos).x, CastRayToWorld(pMousePos).y);
                if (rect.Contains(vMousePos))
                {
                    OnSelect();
                }
            }
        }
        

        if (isRepairing)
        {
            // At 2 hp per second, a repair from 40 to the 100 cap takes 30 seconds.
            hp = hp + repairSpeed * Time.deltaTime;
            if (hp > hpMax)
                hp = hpMax;

            // The spanner swings between -70 and -10 degrees, about once every 1.26 seconds.
            spanner.eulerAngles = new Vector3(0, 0, 30f * Mathf.Sin(Time.time * 5f) - 40f);
        }
        // The thresholds are exclusive: hp 80 shows sprite 1, and hp 0 or below shows sprite 5. A
        // sprite is assigned only when it differs from the current one.
        if (hp > 80)
        {
            if (gameObject.GetComponent<SpriteRenderer>().sprite != barrierTexture[0])
                gameObject.GetComponent<SpriteRenderer>().sprite = barrierTexture[0];
        }
        else if (hp > 60)
        {
            if (gameObject.GetComponent<SpriteRenderer>().sprite != barrierTexture[1])
                gameObject.GetComponent<SpriteRenderer>().sprite = barrierTexture[1];
        }
        else if (hp > 40)
        {
            if (gameObject.GetComponent<SpriteRenderer>().sprite != barrierTexture[2])
                gameObject.GetComponent<SpriteRenderer>().sprite = barrierTexture[2];
        }
        else if (hp > 20)
        {
            if (gameObject.GetComponent<SpriteRenderer>().sprite != barrierTexture[3])
                gameObject.GetComponent<SpriteRenderer>().sprite = barrierTexture[3];
        }
        else if (hp > 0)
        {
            if (gameObject.GetComponent<SpriteRenderer>().sprite != barrierTexture[4])
                gameObject.GetComponent<SpriteRenderer>().sprite = barrierTexture[4];
        }
        else
        {
            if (gameObject.GetComponent<SpriteRenderer>().sprite != barrierTexture[5])
                gameObject.GetComponent<SpriteRenderer>().sprite = barrierTexture[5];
        }
    }

    public void OnGUI()
    {
        if (isShowingHP)
        {
            GUI.color = new Color(1f, 1f, 1f, 0.7f);
            GUI.depth = 3;
            GUI.Label(rectHP, ((int)hp).ToString(), styleBarrierHP);
        }
    }

    public override void OnSelect()
    {
        base.OnSelect();
        
        // A second click while the first scroll view is open closes it.
        if (!mLevelup.scrollView1.GetComponent<ScrollView>().isShowing)
        {
            mLevelup.scrollView1.GetComponent<ScrollView>().OnActivate(thumbsPri);
        }
        else
        {
            mLevelup.scrollView1.GetComponent<ScrollView>().OnDeactivate();
        }
        

        if (mLevelup.scrollView2.GetComponent<ScrollView>().isShowing)
        {
            mLevelup.scrollView2.GetComponent<ScrollView>().OnDeactivateDelayed(0.1f);
        }

        if (mLevelup.detailView.GetComponent<DetailView>().isShowing)
        {
            mLevelup.detailView.GetComponent<DetailView>().OnDeactivateDelayed(0.2f);
        }
    }

    public override void InitializeThumbsBunker()
    {
        base.InitializeThumbsBunker();
        // The base thumbs are cleared, so the repair thumb becomes the only primary entry.
        thumbsPri.RemoveRange(0, thumbsPri.Count);
        thumbBarrierRepair = Instantiate(mLevelup.thumbBarrierRepair) as Transform;
        thumbBarrierRepair.GetComponent<Thumb>().bunker = this;
        thumbsPri.Add(thumbBarrierRepair);
    }

    public void TakeDamage(float damage)
    {
        // hp is not clamped here. Any value at or below 0 shows the broken sprite and is printed
        // as its truncated integer.
        hp -= damage;
    }

    public void OnDeath()
    {

    }

    public void OnRevive()
    {

    }

    public static Vector3 CastRayToWorld(Vector3 position_screen)
    {
        Ray ray = Camera.main.ScreenPointToRay(position_screen);
        
        Vector3 vDistant = ray.origin + ray.direction * 1f;
        return vDistant;
    }
}
