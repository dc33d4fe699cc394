/*
 * Bobs a hidden arrow sprite up and down around its starting height. StartUpAndDown shows it and
 * starts the motion; StopUpAndDown hides it and stops the motion where it is.
 */
using UnityEngine;

public class Arrow : MonoBehaviour 
{
    public bool isUpAndDown;
    public float t0UpAndDown;
    public Vector2 pOriginal;
    private ManagerGeneral mGeneral;


	public void Awake () 
    {
        isUpAndDown = false;
        pOriginal = new Vector2(transform.position.x, transform.position.y);
        t0UpAndDown = Time.time;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;

        GameObject g = GameObject.Find("ManagerGeneral");
        mGeneral = g.GetComponent<ManagerGeneral>();
	}
	
	
	void Start () 
    {
	
	}
	

	void Update () 
    {
        if (isUpAndDown)
        {
            // The amplitude is 0.06 units. One cycle takes 0.6 seconds and is timed from Awake,
            // not from StartUpAndDown.
            transform.position = new Vector3(transform.position.x, pOriginal.y + 0.06f * Mathf.Sin((Time.time - t0UpAndDown) / 0.3f * Mathf.PI), transform.position.z);
        }
	}

    public void StartUpAndDown()
    {
        isUpAndDown = true;
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }

    public void StopUpAndDown()
    {
        isUpAndDown = false;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
}
