using UnityEngine;

public class MovingArrow : MonoBehaviour {
	
	public float speed;
	
	public void Awake(){
		
		speed = 2;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Abs(sin)/sin is +1 or -1, so the arrow moves at 0.7 units per second and flips direction
		// about every 0.31 seconds. The small offset only shifts the zeros of the divisor.
		speed = 0.70f * Mathf.Abs(Mathf.Sin(Time.time / 0.1f)) / Mathf.Sin(Time.time / 0.1f + 0.0001f);
		transform.Translate(0, speed * Time.deltaTime, 0);
	}
}
