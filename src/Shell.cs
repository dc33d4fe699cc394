/*
 * Spins the object at about -400 ± 100 degrees per second and launches it at velocity (1.5, 2). It
 * then falls under 3 units/s² of gravity and destroys itself after 1.2 seconds.
 */
using UnityEngine;

public class Shell : MonoBehaviour {
	public Vector3 speed3D;
	public float speedAngular;
	public float life;

	public float t0;

	public void Awake(){
		life = 1.2f;
		t0 = Time.time;
		speed3D = new Vector3(1.5f, 2.0f, 0.0f);
		speedAngular = -400.0f + Random.Range(-100.0f, 100.0f);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.eulerAngles += new Vector3(0.0f, 0.0f, speedAngular * Time.deltaTime);
		speed3D -= new Vector3(0.0f, 3.0f, 0.0f) * Time.deltaTime;
		transform.position += speed3D * Time.deltaTime;

		if(Time.time - t0 > life){
			Destroy(gameObject);
		}
	}

}
