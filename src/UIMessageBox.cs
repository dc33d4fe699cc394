using UnityEngine;

/// <summary>
/// A UI message box that slides in with a bounce from 16 units left of its resting position and
/// slides back out the same way. While AnimatedObject reports movement, Update copies the animated
/// point into the transform. OnFinishMoving snaps the box to the end point, keeping the original z
/// each time.
/// </summary>
public class UIMessageBox : AnimatedObject
{
	public Vector2 positionOriginal;
	public UnityEngine.UI.Text textBoxed, textNonBoxed;
	public UnityEngine.UI.Button button;
	
	public UIMessageBox () : base() {}
	
	public override void Awake()
	{
		base.Awake ();
		
		// The Vector3 position is stored as a Vector2, so only x and y serve as the resting point.
		positionOriginal = this.transform.position;
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		base.Update ();
		
		// z is preserved so the box keeps its depth while only x and y are animated.
		if (isMoving)
			this.transform.position = new Vector3(pCurrent.x, pCurrent.y, this.transform.position.z);
	}
	
	public void PlayAudio()
	{
		audio.Play();
	}
	
	public void OnAppear()
	{
		StartMovingBounce(positionOriginal - new Vector2(16f,0f), positionOriginal, 0.4f, true);
	}
	
	public void OnDisappear()
	{
		StartMoving (positionOriginal, positionOriginal - new Vector2(16f,0f), 0.4f, true);
	}
	
	public override void OnFinishMoving()
	{
		base.OnFinishMoving ();
		// Snapping to the end point prevents a small offset left by the last animated frame.
		this.transform.position = new Vector3(pEnd.x, pEnd.y, this.transform.position.z);
	}
}
