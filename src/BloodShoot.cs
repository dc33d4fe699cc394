/*
 * A brief blood spurt. Over 0.2 seconds from Awake it fades out while growing from nothing toward
 * 1 wide and 2.6 tall, then it is destroyed.
 */
using UnityEngine;

public class BloodShoot : MonoBehaviour 
{
    public float tLength;
    public float t0;
    public SpriteRenderer sr;

    public Vector3 scaleInitial;
    public Vector3 scaleFinal;


    // Use this for initialization
    void Awake()
    {
        tLength = 0.2f;
        t0 = Time.time;
        Invoke("DestroyDelayed", tLength);

        scaleInitial = new Vector3(0.2f, 0.2f, 0.2f);
        scaleFinal = new Vector3(1f,2.6f,1.5f);
        sr = gameObject.GetComponent<SpriteRenderer>();
    }

    
    void Start()
    {
        
    }
    
    
    void Update()
    {
        float alpha = Mathf.Sin((Time.time - t0) / tLength * Mathf.PI / 2f + Mathf.PI / 2f);
        sr.color = new Color(sr.color.r, sr.color.g * 0.1f, sr.color.b * 0.1f, alpha);

        // At half its life the factor sin(π/4) ≈ 0.71 gives a height of about 1.84. The width
        // factor is reused for z.
        float lengthScale = Mathf.Sin((Time.time - t0) / tLength * Mathf.PI / 2f) * scaleFinal.x;
        float heightScale = Mathf.Sin((Time.time - t0) / tLength * Mathf.PI / 2f) * scaleFinal.y;
        transform.localScale = new Vector3(lengthScale, heightScale, lengthScale);
    }

    public void Initialize(Vector2 p, float a)
    {
        // The prefab's z is kept, so only x and y come from the caller.
        transform.position = new Vector3(p.x, p.y, transform.position.z);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, a);
    }

    public void DestroyDelayed()
    {
        Destroy(gameObject);
    }
}
