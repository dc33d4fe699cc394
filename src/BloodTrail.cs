/*
 * Animates a blood splash that is deactivated rather than destroyed. Initialize places it, sets
 * its z rotation and restarts its clock. Update then fades and grows it over tLength seconds and
 * deactivates it once that time has passed.
 */
using UnityEngine;

public class BloodTrail : MonoBehaviour {

	public float tLength;
	public float t0;


	public SpriteRenderer sr;
	public float scaleOriginal;
	public float scaleFinal;
	public bool isInUse;

	// Use this for initialization
	void Awake () {
		isInUse = false;
		scaleOriginal = 1f;
		scaleFinal = 4f;
		tLength = 0.6f;
		t0 = Time.time;

		sr = GetComponent<SpriteRenderer> ();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isInUse == true){

			// sin(x·π/2 + π/2) equals cos(x·π/2), so alpha falls from 1 to 0 over tLength; at 0.3
			// s of 0.6 s it is cos(π/4) ≈ 0.71.
			float a = Mathf.Sin ( ( (Time.time-t0) / tLength ) * Mathf.PI/2 + Mathf.PI/2);
			// Green and blue are multiplied by 0.1 on every frame, not once, so the tint turns
			// pure red within a few frames.
			sr.color = new Color (sr.color.r, sr.color.g*0.1f, sr.color.b*0.1f, a);

			// Scale eases out from 1 to 4; at 0.3 s it is 3·sin(π/4) + 1 ≈ 3.12.
			float scale = (scaleFinal - scaleOriginal) * Mathf.Sin ((Time.time-t0)  / tLength  * Mathf.PI/2) + scaleOriginal;
			transform.localScale = new Vector3 (scale, scale, scale);

			if(Time.time - t0 > tLength){
				isInUse = false;
			} 
		}

		// This check runs even when the splash is not in use, so one never initialized goes
		// inactive 0.6 s after Awake.
		if (Time.time - t0 > tLength) {
			DestroyDelayed ();
		}

	}

	public void Initialize(Vector3 p, float a){

		transform.position = p;
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x , transform.eulerAngles.y, a);
		isInUse = true;
		t0 = Time.time;
	}

	public void DestroyDelayed(){
		isInUse = false;
		gameObject.SetActive(false);
	}
}
