/*
 * Shows a shrinking aim spread for the player's gun. Two arm sprites are turned by minus and plus
 * delta around the aim angle. delta shrinks toward deltaBest while the aim is held steady, and
 * Move widens it again as the angle changes. Every frame the angle is also passed to the gun
 * barrel of the player's bunker found through ManagerGameplay. ResetEachShot draws the shot's
 * deviation from the current spread, then starts the spread over at its worst.
 */
using UnityEngine;

public class AimDisplay : MonoBehaviour
{
    public float delta;
    public float deltaBest;
    public float deltaWorst;
    public float deltaAngleShot;
    public float speed;

	public float angle;
    public float angle0;
    public float angleLastFrame;

    public float length;
    public float t0Bullet;
    public float tBulletLength;
    public float aimLength;

    public bool isShowingBullet;

    public Transform upperArm;
    public Transform lowerArm;
    public Transform bulletLine;

    public Vector2 pEnd;   // world destination

    private SpriteRenderer sr;
    public ManagerGameplay mGameplay;

	// Use this for initialization

    public void Awake()
    {
        GameObject g = GameObject.Find("ManagerGameplay");
        mGameplay = g.GetComponent<ManagerGameplay>();

        length = 10f;
        tBulletLength = 0.3f;
        aimLength = 1.5f;
        // aimLength must be set before this call, since Initialize divides by it. With these
        // arguments deltaBest = 1.2, deltaWorst = 3 and speed = 1.8 / 1.5 × 1.2 = 1.44 degrees per
        // second.
        Initialize(0.2f, 6f, 10f);
        // initialize
        upperArm.GetComponent<SpriteRenderer>().color = new Color(upperArm.GetComponent<SpriteRenderer>().color.r, upperArm.GetComponent<SpriteRenderer>().color.g, upperArm.GetComponent<SpriteRenderer>().color.b, 0.4f);
        lowerArm.GetComponent<SpriteRenderer>().color = new Color(lowerArm.GetComponent<SpriteRenderer>().color.r, lowerArm.GetComponent<SpriteRenderer>().color.g, lowerArm.GetComponent<SpriteRenderer>().color.b, 0.4f);
    }
	void Start () 
    {
       
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The check comes before the step, so delta can end up to one frame's step below
        // deltaBest.
        if (delta > deltaBest)
        {
            delta = delta - speed * Time.deltaTime;
        }

        transform.eulerAngles = new Vector3(0, 0, angle);
        upperArm.localEulerAngles  = new Vector3(0,0,-delta);
        lowerArm.localEulerAngles = new Vector3(0, 0, delta);
        mGameplay.bunkerMe.GetComponent<BunkerMe>().gunBarrel.GetComponent<GunBarrel>().OnStart(angle);
    }

    public void Move(float swipeDistance)
    {
        // Each unit of swipe turns the aim 10 degrees from angle0, clamped to ±70. For example,
        // angle0 = 0 and a swipe of 2 give -20.
        angle = angle0 - 10f * swipeDistance;
        if (angle > 70f)
            angle = 70f;
        else if (angle < -70f)
            angle = -70f;
      
        // A change of 20 degrees between calls widens the spread by 12, capped at deltaWorst.
        delta = delta + 0.6f * Mathf.Abs(angle - angleLastFrame);
        if (delta > deltaWorst)
            delta = deltaWorst;
        angleLastFrame = angle;
    }

    public void Initialize(float percentageSkillBonus, float gunAccuracyInDeg, float length)
    {
        this.length = length;
        deltaBest = gunAccuracyInDeg * percentageSkillBonus;
        deltaWorst = 2.5f * deltaBest;
        delta = deltaWorst;
        speed = (deltaWorst - deltaBest) / aimLength * (percentageSkillBonus + 1f);

        upperArm.localScale = new Vector3(length * 0.96f, upperArm.localScale.y, upperArm.localScale.z);
        lowerArm.localScale = new Vector3(length * 0.96f, lowerArm.localScale.y, lowerArm.localScale.z);
    }

    public void ResetEachShot()
    {
        // The deviation is drawn before delta is reset, so it uses the spread at the moment of
        // firing.
        deltaAngleShot = Mathf.Lerp(-delta,delta,Random.Range(0f,1f));
        delta = deltaWorst;
        isShowingBullet = true;
        t0Bullet = Time.time;
        
    }

    public void ResetAngle0()
    {
        angle0 = angle;
    }
    
}
