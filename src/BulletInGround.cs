/*
 * Fades a bullet mark linearly from full opacity to zero over 0.5 s. An Invoke scheduled in Awake
 * destroys it after the same delay.
 */
using UnityEngine;

public class BulletInGround : MonoBehaviour {

	public float life;
	public float t0;

	void Awake () {
		t0 = Time.time;
		life = 0.5f;
		// Invoke finds the method by its string name, so renaming Destroy stops the cleanup.
		Invoke ("Destroy", life);
	}

	void Start () {
	
	}

	void Update () {

			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1f - (Time.time - t0)/life);
	}

	void Destroy(){
		Object.Destroy (gameObject);
	}
}
