/*
 * Draws a fading tracer for one shot. OnStart rotates it, computes an end point length units away
 * opposite the shot angle and returns that point. SetLength stretches the sprite to reach a given
 * end point. Update fades alpha from 0.5 toward 0 over 0.15 s and then clears isVisible.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public float angle;
	public float length;
	public float damage;
	public float t0;
	public float tLength;

	public Vector2 pStart;
	public Vector2 pEnd;
	
	public bool isVisible;
	public SpriteRenderer sr;

	public AudioSource soundHitFlesh;

	void Awake () {
		sr = transform.GetComponent<SpriteRenderer>();
		// Starts fully transparent, so the tracer stays hidden until OnStart runs.
		sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0f);
		tLength = 0.15f;

	}

	void Start () {

	}
	

	void Update () {
	
		if(isVisible == true){
			if(Time.time - t0 > tLength){
				OnEnd();
			}

			// Alpha is half of cos(elapsed/0.15 · π/2): 0.5 at the shot, about 0.35 at 0.075 s.
			float a = 0.5f*(Mathf.Sin ( ( (Time.time-t0) / tLength ) * Mathf.PI/2 + Mathf.PI/2));
			sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, a);
		}

	}

	public Vector2 OnStart(float angle, float damage, float length, Vector2 pStart){

		this.angle = angle;
		this.damage = damage;
		this.length = length;
		this.pStart = pStart;
		t0 = Time.time;
		isVisible = true;
		
		transform.eulerAngles = new Vector3 (0f, 0f, angle);

		// The minus signs send the end back along the angle: at 0 degrees with length 10 from
		// (2,3), pEnd is (-8,3).
		pEnd = new Vector2 (-Mathf.Cos (angle / 180 * Mathf.PI) * length, 
		                    -Mathf.Sin (angle / 180 * Mathf.PI) * length) + new Vector2 (transform.position.x, transform.position.y);

		return pEnd;
	}

	/// <summary>
	/// Recovers the length as the distance to pEnd, a point on the shot's line, so a shot straight
	/// up or down works too.
	/// </summary>
	public void SetLength(Vector2 pEnd){


		length = Vector2.Distance(transform.position, pEnd);

		// The sprite's x scale is 0.8 of the world length, so a 10-unit shot gets x scale 8.
		transform.localScale = new Vector3(length * 0.8f, transform.localScale.y, transform.localScale.z);


	}

	public void OnEnd(){
		isVisible = false;
	}
}
