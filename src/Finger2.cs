/*
 * Bobs a finger sprite on a sine wave and shows its first child while the wave is near its bottom;
 * OnActivate restarts the wave from the current time.
 */
using UnityEngine;

public class Finger2 : MonoBehaviour 
{
	public ManagerGameplay mGameplay;
	public float speed;
	public float yOrigin;
	public float t0;

	public bool isPressing;
	
	public void Awake()
	{
		speed = 2;
		yOrigin = transform.position.y;
		isPressing = false;

		GameObject o = GameObject.Find("ManagerGameplay");
		mGameplay = o.GetComponent<ManagerGameplay>();
	}
	
	void Start () 
	{
	}
	
	
	// Update is called once per frame
	void Update () 
	{	
		speed = 0.9f * Mathf.Abs(Mathf.Sin((Time.time - t0)/0.5f))/Mathf.Sin((Time.time - t0)/0.5f);

		// While the wave is below -0.8 the position is not updated, so the sprite holds near
		// yOrigin - 0.24 with the child shown.
		if (Mathf.Sin((Time.time - t0)/0.4f) < -0.8f)
		{
			if (!isPressing)
			{
				isPressing = true;
				transform.GetChild(0).gameObject.SetActive(true);
			}
		}

		
		else if (Mathf.Sin((Time.time - t0)/0.4f) < .9f)
		{
			// Above 0.9 neither branch runs, so the top of the bob flattens near yOrigin + 0.27.
			transform.position = new Vector3(transform.position.x, yOrigin + 
				0.3f * Mathf.Sin((Time.time - t0)/0.4f), transform.position.z);
			if (isPressing)
			{
				isPressing = false;
				transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
	
	public void OnActivate()
	{
		t0 = Time.time;
		gameObject.SetActive(true);
	}
}
