/*
 * Moves a thrown grenade along an arc from a start point to an end point, then explodes it and
 * removes it. InitializeParameter must be called after the object exists: it stores the points,
 * damage and radius, derives the flight time and starts the clock, and Update does nothing until
 * then. When the flight time has passed, OnExplode spawns the explosion prefab held by
 * ManagerGameplay and passes the position, damage and radius to its zombie detection.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {

    public ManagerGameplay mGameplay;

    public Vector2 pStart;
    public Vector2 pEnd;
    public Vector2 pCurrent;
    public float tLength;
    public float t0;

    public float damage;
    public float radius;

    public bool isInitialized;

    public void Awake() {
        GameObject goManagerGameplay = GameObject.Find("ManagerGameplay");
        mGameplay = goManagerGameplay.GetComponent<ManagerGameplay>();

        isInitialized = false;

        damage = 10.0f;
        radius = 1.0f;
    }

    void Start() {
    
    }

    void Update () {
        if (isInitialized) {
            if (Time.time - t0 < tLength) {
                pCurrent.x = Mathf.Lerp(pStart.x, pEnd.x, (Time.time - t0)/ tLength);
                // The sine term adds a hump that is zero at both ends and peaks at mid-flight:
                // with tLength 1.2 the grenade rises 1.8 above the straight line halfway through.
                pCurrent.y = (Mathf.Lerp(pStart.y, pEnd.y, (Time.time - t0)/ tLength)) + tLength * 1.5f * Mathf.Sin((Time.time - t0)/ tLength*Mathf.PI);
                transform.position = new Vector3(pCurrent.x, pCurrent.y, -0.9f);
                transform.eulerAngles = new Vector3(0, 0, (Time.time - t0) * 600.0f);
            } else {
                OnExplode();
                Destroy(gameObject);
            }
        }
    }

    public void InitializeParameter(Vector2 pStart, Vector2 pEnd, float damage, float radius) {
        this.pStart = pStart;
        this.pEnd = pEnd;
        this.damage = damage;
        this.radius = radius;

        pCurrent = pStart;
        // Flight time grows with horizontal distance: start x 10 and end x 2 give 1.2 s; if start
        // x is not greater than end x, tLength is zero or negative and the grenade explodes on its
        // first Update.
        tLength = ((pStart.x - pEnd.x) * 0.15f);
        t0 = Time.time;

        isInitialized = true;
    }

    public void OnExplode() {
        // The explosion appears where the grenade is at that moment, which is its end point.
        Transform explosion = Instantiate (mGameplay.explosionPref) as Transform;
        explosion.transform.position = transform.position;

        mGameplay.ExplosionZombieDetection(new Vector2(transform.position.x, transform.position.y), damage, radius);
    }

}
