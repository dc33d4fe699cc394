using UnityEngine;

/// <summary>
/// Keeps rect matched to the sprite's world bounds every frame, centred on the transform.
/// </summary>
public class ButtonRepair : MonoBehaviour {
	public Rect rect=new Rect();
	private SpriteRenderer sr;

	// Use this for initialization
	public void Awake () {
		sr=this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Bounds are in world units, not screen pixels, so rect is only comparable with world
		// positions.
		rect=new Rect(this.transform.position.x-sr.bounds.size.x/2f,this.transform.position.y-sr.bounds.size.y/2f,this.gameObject.renderer.bounds.size.x,this.gameObject.renderer.bounds.size.y);	
	}
}
