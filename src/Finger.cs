/*
 * Slides a finger sprite downward in an endless loop, and on wake passes the sprite's starting x,y
 * to the gameplay manager's input object through TakeControl.
 */
using UnityEngine;

public class Finger : MonoBehaviour 
{
	public ManagerGameplay mGameplay;
	public float speed;
	public bool isMoving;


	public void Awake()
	{
		speed = 2;
		isMoving = true;

		GameObject o = GameObject.Find("ManagerGameplay");
		mGameplay = o.GetComponent<ManagerGameplay>();
		mGameplay.inputGP.TakeControl(new Vector2(transform.position.x, transform.position.y));
	}

	void Start () 
	{
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if (isMoving)
			transform.Translate(0, -speed * Time.deltaTime, 0);
		// The isMoving check means the 0.5 s jump to (7.5, 0, -1) and the 1 s restart are
		// scheduled only once for each dip below -3.
		if (transform.position.y < -3 && isMoving)
		{
			Invoke("StartMoving", 1f);
			Invoke("Relocate", .5f);
			isMoving = false;
		}
	}

	void StartMoving()
	{
		speed = 2;
		isMoving = true;
	}

	void Relocate()
	{
		transform.position = new Vector3(7.5f, 0, -1);
	}
}
