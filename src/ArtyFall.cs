/*
 * Plays out one artillery shell. Awake picks a random spot and a random delay of up to 2 seconds;
 * launch plays the firing sound, and the shell hits 2.5 seconds later. The hit plays a blast sound
 * and spawns an explosion. It also schedules, by name, a burnt mark, zombie damage and a camera
 * shake 0.4 seconds later, plus scattered smoke and mud. The object destroys itself 2 seconds
 * after the hit. All prefabs and the damage and shake calls come from the ManagerGameplay found by
 * name.
 */
using UnityEngine;

public class ArtyFall : MonoBehaviour 
{
    public ManagerGameplay mGameplay;

    private float t0;
    private float t0Launch;
    private float lengthFly;
    private float lengthDelay;
    public bool isLaunched;
    public bool isHit;
    public AudioSource artyFire;
    public AudioSource artyBlast;

	public ArtyFall ()
	{
	}
	// Use this for initialization
	public void Awake () 
    {
        GameObject g = GameObject.Find("ManagerGameplay");
        mGameplay = g.GetComponent<ManagerGameplay>();
        t0 = Time.time;
        lengthDelay = Random.Range(0f, 2f);
        lengthFly = 2.5f;
        isLaunched = false;
        isHit = false;

        // The impact point is random: x from -8 to 4.5 and y from -5 to 1 in world units.
        transform.position = new Vector3(Random.Range(-8f, 4.5f), Random.Range(-5f, 1f), -1f);
	}
	
	
	void Start () 
    {
	
	}
	

	// Update is called once per frame
	void Update () 
    {
        if (!isLaunched)
        {
            if (Time.time - t0 > lengthDelay)
                OnLaunch(); 
        }
        else
        {
            if (!isHit)
                if (Time.time - t0Launch > lengthFly)
                    OnHit();
        }
	}

    public void OnLaunch()
    {
        artyFire.Play();
        t0Launch = Time.time;
        isLaunched = true;
    }

    public void OnHit()
    {
        OnExplode();
        // Setting isHit stops Update from calling OnHit again during the 2 seconds before the
        // object is destroyed.
        isHit = true;
        Destroy(gameObject, 2f);
    }

    public void OnExplode()
    {
        // particle effect (and sound)
        artyBlast.Play();
        Transform pExplosion = Instantiate(mGameplay.explosionArtyPref) as Transform;
        pExplosion.transform.position = transform.position;

        // burnt mark
        Invoke("GenerateBurntMark", 0.4f);

        // zombie impact
        Invoke("DetectZombieImpact", 0.4f);

        // smoke and mud particles
        for (int i = 0; i < Random.Range(6, 8); i++)
        {
            // The integer Random.Range(6, 8) excludes 8 and is drawn again on each loop test, so 6
            // or 7 puffs are scheduled, each with its own delay.
            Invoke("GenerateSmoke", Random.Range(0f, 0.6f));
        }
        for (int i = 0; i < Random.Range(6, 8); i++)
        {
            Invoke("GenerateMud", Random.Range(0f, 0.1f));
        }
        Invoke("StartShake", 0.4f);

    }

    public void GenerateSmoke()
    {
        Transform pSmoke = Instantiate(mGameplay.smokePref) as Transform;
        pSmoke.position = transform.position + new Vector3(Random.Range(-0.5f,0.5f),Random.Range(0.5f,1f),-0.1f);
        pSmoke.localScale *= Random.Range(2f,4f);
        pSmoke.GetComponent<Smoke>().life = 1.8f;
        pSmoke.GetComponent<Smoke>().accY =0.6f;
        pSmoke.GetComponent<Smoke>().colorTrend= Smoke.ColorTrend.AppearFade;
    }

    public void GenerateMud()
    {
        Transform pMud = Instantiate(mGameplay.mudPref) as Transform;
        pMud.position = transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0.5f, 1f), -0.1f);
        pMud.localScale *= Random.Range(2f, 4f);

        float dvAngle = Random.Range(40f, 140f);
        // The third argument takes the sign of dvAngle − 90. For example, an angle of 120 with a
        // draw of 300 passes 300, and an angle of 60 passes -300. The last argument is 0.8 below
        // the shell.
        pMud.GetComponent<Mud>().OnFly(Random.Range(2f, 5f), dvAngle, Random.Range(100f, 560f) * Mathf.Abs(dvAngle - 90f) / (dvAngle - 90f), transform.position.y - 0.8f);
    }

    public void GenerateBurntMark()
    {
        Transform pBurntMark = Instantiate(mGameplay.burntMarkPref) as Transform;
        pBurntMark.transform.position = new Vector3(transform.position.x, transform.position.y,-0.1f);
    }

    public void StartShake()
    {
        mGameplay.OnShakeCamera();
    }

    public void DetectZombieImpact()
    {
        mGameplay.ExplosionZombieDetection(new Vector2(transform.position.x,transform.position.y),Random.Range(800f,2800f),2.5f);
    }
}
