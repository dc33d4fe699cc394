/*
 * Runs a gold pickup that lives 10 seconds from Awake, then shrinks and fades before being
 * destroyed, while collection instead plays a sound and moves it toward (7,4) as it fades. Both
 * the dying and the collection paths schedule an OnDestroy call for when their animation length
 * has elapsed.
 */
using UnityEngine;

public class GoldDrop : AnimatedObject 
{
    public float life;
    public float t0;
    public Rect rect;
    public int amount;
    public bool isCollected;

    public AudioSource audioCollect;
   
    public override void Awake()
    {
        t0 = Time.time;
        life = 10f;
        amount = 1;
        isCollected = false;
		base.Awake();
    }
	
	public override void Start () 
	{
	    base.Start();
	}
	
	public override void Update () 
	{
		base.Update();
		// Box centred on the position and twice the renderer bounds, e.g. a 1 by 0.5 sprite at
		// (3,2) gives x 2, y 1.5, width 2, height 1.
		rect=new Rect(transform.position.x-this.gameObject.renderer.bounds.size.x,transform.position.y-this.gameObject.renderer.bounds.size.y,this.gameObject.renderer.bounds.size.x*2,this.gameObject.renderer.bounds.size.y*2);
		// Expiry is checked first, so it wins over the appear and fade branches.
		if (Time.time-t0>life && !isDisappearing)
		{
			OnStartDying();
		}
		else if (!isAppearing)
		{
			OnAppear(1,1,0.5f);
		}
		else if (isDisappearing)
		{
			GetComponent<SpriteRenderer>().color=currentColor;
		}
		
		if (isMoving)
		{
			transform.position=new Vector3(pCurrent.x,pCurrent.y,transform.position.z);
		}
	}
	
	public void OnCollection()
	{	
		audioCollect.Play();
		StartMoving(new Vector2(transform.position.x,transform.position.y),new Vector2(7,4),0.8f,true);
		StartColorChange(Color.white,new Color(1,1,1,0),1);
		isCollected=true;
	}	
	
	public void OnStartDying()
	{
		OnDisappear(1,0,0.3f);
		StartColorChange(Color.white,new Color(1,1,1,0),0.5f);
	}
	
	public void OnDestroy()
	{
		Destroy(this.gameObject);
	}
	
	public override void OnDisappear(float startSize,float endSize,float length)
	{
		base.OnDisappear(startSize,endSize,length);
		Invoke("OnDestroy",length);
	}
	
	public override void StartMoving(Vector2 sPosition,Vector2 ePosition, float length, bool isSlowingDown)
	{
		base.StartMoving(sPosition,ePosition,length, isSlowingDown);
		Invoke("OnDestroy",length);
	}	
}
