using UnityEngine;

public class Explosion : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		// The effect is removed 0.6 s after it spawns, and its sound starts on the same frame.
		Invoke("Destroy", 0.6f);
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
