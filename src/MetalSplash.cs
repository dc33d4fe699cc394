/*
 * A short-lived sprite effect. Initialize places and rotates it, Update fades its alpha from 1 to
 * 0 over tLength (0.1 s), and a destroy scheduled in Awake removes the object at that same moment.
 */
using UnityEngine;

public class MetalSplash : MonoBehaviour {

	public float tLength;
	public float t0;
	
	public SpriteRenderer sr;
	public float scaleOriginal;
	public float scaleFinal;
	
	void Awake(){
		scaleOriginal = 1;
		scaleFinal = 4;
		
		tLength = 0.1f;
		t0 = Time.time;
		Invoke ("DestroyDelayed", tLength);
		
		sr = GetComponent<SpriteRenderer>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// sin(x·π/2 + π/2) equals cos(x·π/2), where x is the elapsed fraction of tLength. Alpha is
		// 1 at 0 s, about 0.71 at 0.05 s and 0 at 0.1 s.
		float temp = Mathf.Sin((Time.time - t0) / tLength * Mathf.PI / 2 + Mathf.PI / 2);
		
		sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
	}
	
	public void Initialize(Vector3 p, float a){
		
		transform.position = p;
		// The angle a is in degrees and replaces only the z rotation, keeping the x and y
		// rotations.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, a);
	}
	
	public void DestroyDelayed(){
		Destroy (gameObject);
	}
}
