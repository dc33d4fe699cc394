using UnityEngine;

public class ExplosionBig : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		// The larger blast lingers 0.8 s before the object is destroyed.
		Invoke("Destroy", 0.8f);
		audio.Play();
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Destroy()
	{
		Destroy(gameObject);
	}
}
