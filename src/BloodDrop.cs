/*
 * A short-lived blood splash. Initialize places it at a position and z rotation; it fades out over
 * 2 seconds and destroys itself when that time ends.
 */
using UnityEngine;

public class BloodDrop : MonoBehaviour 
{
    public float tLength;
    public float t0;
    public SpriteRenderer sr;

	// Use this for initialization
	void Awake () 
    {
        tLength = 2f;
        t0 = Time.time;
        Invoke("DestroyDelayed", tLength);
        sr = gameObject.GetComponent<SpriteRenderer>();
	}
	
	
	void Start () 
    {
	    
	}
	
	
	void Update () 
    {
        float alpha = Mathf.Sin((Time.time - t0) / tLength * Mathf.PI / 2f + Mathf.PI / 2f);
        // Green and blue are multiplied by 0.1 every frame, so the tint turns red within a few
        // frames whatever the sprite's color. Alpha follows cos from 1 down to 0.
        sr.color = new Color(sr.color.r, sr.color.g * 0.1f, sr.color.b * 0.1f, alpha);
	}

    public void Initialize(Vector3 p, float a)
    {
        transform.position = p;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, a);
    }

    public void DestroyDelayed()
    {
        Destroy(gameObject);
    }
}
