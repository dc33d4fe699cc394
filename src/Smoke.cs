/*
 * Animates a rising, spinning sprite that changes alpha over its 0.8 s life and then destroys
 * itself. Awake randomises rotation, drift and spin and selects the Fade trend. Setting colorTrend
 * afterwards switches the sprite to AppearFade.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {
	public float life;
	public float t0;

	public float accY;
	public float angularSpeed;
	public Vector3 speed;

	public ColorTrend colorTrend;
	public enum ColorTrend{
		Fade,
		AppearFade
	}

	// Use this for initialization
	void Awake () {
		t0 = Time.time;
		transform.eulerAngles = new Vector3(0.0f, 0.0f, Random.Range(0.0f, 360.0f));
		speed = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(0.0f, 0.2f), 0.0f);
		accY = 0.3f;
		angularSpeed = Random.Range(-100.0f, 100.0f);
		life = 0.8f; 
		colorTrend = ColorTrend.Fade;
	}
	void Start(){

	}
	// Update is called once per frame
	void Update () {

		transform.eulerAngles += new Vector3(0.0f, 0.0f, angularSpeed * Time.deltaTime);
		// Upward acceleration of 0.3 units/s² is added to a small random start speed, so the
		// sprite rises faster over time.
		speed += new Vector3(0.0f, accY, 0.0f) * Time.deltaTime;
		transform.position += speed * Time.deltaTime;

		// Fade lowers alpha linearly from 1 to 0, reaching 0.5 at 0.4 s of 0.8 s. AppearFade
		// follows 1.2·sin(π·t/life) instead: 0 at the start, 0.6 at one sixth of life, 1.2 at the
		// midpoint and back to 0 at the end.
		if(colorTrend == ColorTrend.Fade)
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, 
		                                                 GetComponent<SpriteRenderer>().color.g, 
		                                                    GetComponent<SpriteRenderer>().color.b, 
		                                                    1.0f - ((Time.time - t0)/life));
		else if(colorTrend == ColorTrend.AppearFade)
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, 
		                                                 GetComponent<SpriteRenderer>().color.g, 
		                                                 GetComponent<SpriteRenderer>().color.b, 
		                                                 1.2f * Mathf.Sin (((Time.time - t0) / life)*Mathf.PI));
		if(Time.time - t0 > life){
			Destroy();
		}
	}

	public void OnInitialize(){
	
	}

	/// <summary>
	/// This parameterless private overload is the one Update calls. It destroys the whole
	/// GameObject.
	/// </summary>
	void Destroy(){
		Destroy(gameObject);
	}
}
