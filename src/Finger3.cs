/*
 * Taps a finger sprite quickly on a fast sine wave, showing its first child on each press; after
 * two releases it pauses 0.6 s, then OnActivate restarts the wave for a new pair.
 */
using UnityEngine;

public class Finger3 : MonoBehaviour 
{
	public ManagerGameplay mGameplay;
	public float speed;
	public float yOrigin;
	public float t0;
	
	public bool isPressing;
	public bool isMoving;
	public int numPress;
	
	public void Awake()
	{
		speed = 2;
		yOrigin = transform.position.y;
		
		isPressing = false;
		isMoving = true;
		numPress = 0;
		
		GameObject o = GameObject.Find("ManagerGameplay");
		mGameplay = o.GetComponent<ManagerGameplay>();
	}
	
	void Start () 
	{
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if (isMoving)
		{
			speed = 2 * Mathf.Abs(Mathf.Sin((Time.time - t0)/0.5f))/Mathf.Sin((Time.time - t0)/0.5f);
			
			// A divisor of 0.05 makes one full press cycle about 0.31 s (2π × 0.05).
			if (Mathf.Sin((Time.time - t0)/0.05f) < -0.7f)
			{
				if (!isPressing)
				{
					isPressing = true;
					transform.GetChild(0).gameObject.SetActive(true);
				}
			}			
			else if (Mathf.Sin((Time.time - t0)/0.05f) < .9f)
			{
				transform.position = new Vector3(transform.position.x, yOrigin + 
				                                 0.3f * Mathf.Sin((Time.time - t0)/0.05f), transform.position.z);
				if (isPressing)
				{
					isPressing = false;
					// A press is counted when it ends, so numPress counts completed taps.
					numPress ++;
					transform.GetChild(0).gameObject.SetActive(false);
				}
			}
			else if (numPress >= 2)
			{			
				Invoke("OnActivate", 0.6f);
				isMoving = false;
			}
		}
	}
	
	public void OnActivate()
	{
		t0 = Time.time;
		numPress = 0;
		isMoving = true;
		
		gameObject.SetActive(true);
	}
}
