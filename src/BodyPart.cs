/*
 * Throws a piece along an arc. OnFly sets its speed, a heading in degrees, its spin and a ground
 * height. Update then adds a growing downward pull, damps motion below ground and fades the piece
 * out over its final 20% of 2 s. While flying it can ask ManagerGameplay for a blood trail every
 * 0.1 s, and it destroys itself when the time runs out.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour {

	public float speed;
	public float angle;
	public float angularSpeed;
	public float speedDown;
	public float ground;
	public float t0;
	public float tLength;
	public float t0BloodTrail;
	public float tBloodTrailLength;
	
	public bool isFlying;
	public bool isGeneratingBlood;
	public SpriteRenderer sr;

	public Transform bloodTrailPref;

	public ManagerGameplay mGameplay;

	void Awake(){
		isFlying = false;
		speedDown = 0;

		sr = GetComponent<SpriteRenderer> ();
		tLength = 2;

		// The scene needs an object named exactly ManagerGameplay; otherwise Find returns null and
		// the next line throws.
		GameObject goMGameplay = GameObject.Find ("ManagerGameplay");
		mGameplay = goMGameplay.GetComponent<ManagerGameplay> ();

		tBloodTrailLength = 0.1f;

	}

	void Start () {

	}

	void Update () {

		if (isFlying == true) {

			// The fall speed grows by 7 per second, so after 1 s of flight the downward drift is 7
			// units/s.
			speedDown += 7 * Time.deltaTime;

			transform.position += new Vector3 (speed * Mathf.Cos (angle) * Time.deltaTime, speed * Mathf.Sin (angle) * Time.deltaTime - speedDown * Time.deltaTime, 0);
			transform.eulerAngles += new Vector3 (0, 0, angularSpeed * Time.deltaTime);

			if (Time.time - t0 > tLength * 0.8f) {

				// The fade starts at 1.6 s; at 1.8 s alpha is cos(π/4) ≈ 0.71, reaching 0 at 2 s.
				float a = Mathf.Sin (((Time.time - t0 - tLength * 0.8f) / (tLength * 0.2f)) * Mathf.PI / 2 + Mathf.PI / 2);
				sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, a);
			} 

			// Below ground the fall resets and speed and spin lose 20% every frame, so the piece
			// skids to a near stop instead of sinking further.
			if (transform.position.y < ground) {

				speedDown = 0;
				speed = speed * 0.8f;
				angularSpeed = angularSpeed * 0.8f;

			} 

			// Drops a blood trail every 0.1 s while flying, if launched with isGeneratingBlood.
			if (isGeneratingBlood && Time.time - t0BloodTrail > tBloodTrailLength){
				GenerateTrail();
			}

			if(Time.time - t0 > tLength){
				Destroy();
			}		
		}

	}

	public void OnFly(float speed, float angle, float angularSpeed, float ground, bool isGeneratingBlood){

		this.speed = speed;
		// Converts degrees to radians, so 90 launches straight up.
		this.angle = angle/180*Mathf.PI;
		this.angularSpeed = angularSpeed;
		this.ground = ground;
		this.isGeneratingBlood = isGeneratingBlood;
		isFlying = true;
		t0 = Time.time;

		// The first trail drops at launch, which also starts the 0.1 s trail timer.
		if (isGeneratingBlood){
			GenerateTrail ();
		}
	}

	public void Destroy(){
		Object.Destroy (gameObject);
	}

	public void GenerateTrail(){

		// Each trail gets a random rotation in 0–360 degrees.
		mGameplay.GenerateTrail(transform.position, Random.Range(0f,360f));
		t0BloodTrail = Time.time;
	}
}
