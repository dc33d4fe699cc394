/*
 * Throws a sprite as a projectile once OnFly starts it. Update moves it along angle at speed, adds
 * a downward speed that grows by 7 units/s each second, and spins it. Whenever the sprite is below
 * ground, the fall speed resets and its speed and spin shrink by 0.8. Over the last 20% of tLength
 * (2 s) it fades out, and after tLength it destroys itself. Nothing moves before OnFly.
 */
using UnityEngine;

public class Mud : MonoBehaviour {
	
	public float speed;
	public float angle;
	public float angularSpeed;
	public float speedDown;
	public float ground;
	
	public float t0;
	public float tLength;
	
	public bool isFlying;
	
	public SpriteRenderer sr;
	
	public Transform bloodTrailPref;
	
	void Awake(){
		isFlying = false;
		
		speedDown = 0;
		
		sr = GetComponent<SpriteRenderer>();
		
		tLength = 2;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isFlying){
			
			speedDown += 7 * Time.deltaTime;
			
			// Horizontal speed stays fixed, while vertical motion is the launch component minus
			// the accumulated fall speed.
			transform.position += new Vector3(speed * Mathf.Cos(angle) * Time.deltaTime, speed * Mathf.Sin(angle) * Time.deltaTime - speedDown * Time.deltaTime, 0);
			transform.eulerAngles += new Vector3(0, 0, angularSpeed * Time.deltaTime);
			
			// The fade starts at 1.6 s. At 1.7 s the fraction is 0.25 and alpha is cos(0.25·π/2) ≈
			// 0.92; at 2 s alpha reaches 0.
			if (Time.time - t0 > tLength * 0.8f){
				float temp = Mathf.Sin((Time.time - t0 - tLength * 0.8f) / (tLength * 0.2f) * Mathf.PI / 2 + Mathf.PI / 2);
				
				sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
			}
			
			// This runs on each frame spent below ground, so three such frames leave 0.8³ ≈ 0.51
			// of the speed and spin.
			if (transform.position.y < ground){
				speedDown = 0;
				
				speed = speed * 0.8f;
				angularSpeed = angularSpeed * 0.8f;
			}
			
			if (Time.time - t0 > tLength){
				
				Destroy ();
			}
		}
	}
	
	public void OnFly(float speed, float angle, float angularSpeed, float ground){
		this.speed = speed;
		// Converts degrees to radians; for example, 90 launches straight up.
		this.angle = angle * Mathf.PI / 180;
		this.angularSpeed = angularSpeed;
		this.ground = ground;
		
		isFlying = true;
		
		t0 = Time.time;
	}
	
	public void Destroy(){
      	// Removes the whole GameObject, not just this component.
      	Destroy(gameObject);
	}
}
