/*
 * Fades a muzzle-flash sprite out over a short time each time OnStart is called. Update does
 * nothing until the flag is set and stops fading once tLength has passed.
 */
using UnityEngine;

public class GunFire : MonoBehaviour {

    public float angle;
    public float length;
    public float damage;
    public float t0;
    public float tLength;

    public Vector2 pStart;
    public Vector2 pEnd;

    public bool isVisible;

    public SpriteRenderer sr;

    void Awake () {
        sr = transform.GetComponent<SpriteRenderer>();
        // The flash starts fully transparent.
        sr.color = new Color(sr.color.r,sr.color.g,sr.color.b,0);
        tLength = 0.15f;
        isVisible = false;
    }
    
    void Start () {
    }
    
    void Update () {
        if (isVisible) {
            if (Time.time - t0 > tLength) {
                OnEnd();
            }
           
            // This equals 0.8·cos of elapsed/tLength·π/2, so alpha is 0.8 at the shot, about 0.57
            // after 0.075 s and 0 at 0.15 s.
            float alpha = (0.8f) * Mathf.Sin((Time.time - t0) / tLength * Mathf.PI /2.0f + Mathf.PI /2.0f);

            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
        }
    }

    public void OnStart() {
        // Calling again restarts the fade from full brightness.
        t0 = Time.time;

        isVisible = true;
    }

    public void OnEnd() {
        isVisible = false;
    }
}
