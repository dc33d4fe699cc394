/*
 * The fire button and its row of bullet icons: each shot hides one icon and reloads show them
 * again. Initialize leaves the last numBullet icons visible, HideOne takes the lowest visible one
 * and UnhideOne restores the highest hidden one, so the visible icons stay at the end of the list.
 * The hit rectangle is rebuilt every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonFire : MonoBehaviour
{
    public List<Transform> bullets;
    public Transform buttonEffect;

    public Rect rect;

    public int numBullet;

    private SpriteRenderer sr;

    public AudioSource audioReload;

	// Use this for initialization
	public void Awake () 
    {
        sr = gameObject.GetComponent<SpriteRenderer>();
	}
	
	void Start () 
    {
	}

    void Update()
    {
        rect = new Rect( transform.position.x - sr.bounds.size.x/2,
                         transform.position.y - sr.bounds.size.y/2,
                         gameObject.renderer.bounds.size.x,
                         gameObject.renderer.bounds.size.y);
    }

    public void HideOne()
    {
        // Hides only the first visible icon found from the front.
        foreach( Transform t in bullets)
        {
            if (t.renderer.enabled)
            {
                t.renderer.enabled = false;
                break;
            }
        }
    }

    public void UnhideOne()
    {
        // Scans from the back, so the icon hidden most recently by HideOne comes back first.
        for (int i = bullets.Count -1; i >=0; i--)
        {
            if (!bullets[i].renderer.enabled)
            {
                bullets[i].renderer.enabled = true;
                break;
            }
        }
    }

    public void UnhideOneDelayed(float delay)
    {
        Invoke("UnhideOne", delay);
    }

    public void UnhideAll()
    {
        int num_bullet_unhide = numBullet;
        if (numBullet > bullets.Count)
        {
            num_bullet_unhide = bullets.Count;
        }
        // With 18 icons and numBullet 6, this enables indices 17 down to 12.
        for (int i = bullets.Count - 1; i >= bullets.Count - numBullet && i < 18 && i >= 0; i--)
        {
            if (!bullets[i].renderer.enabled)
            {
                bullets[i].renderer.enabled = true;
            }
        }
    }

    public void UnhideAllDelayed(float delay)
    {
        Invoke("UnhideAll", delay);
        // The reload sound is scheduled 0.7 seconds before the icons reappear.
        Invoke("PlayReloadSound", delay - 0.7f);
    }

    public void PlayReloadSound()
    {
        audioReload.Play();
    }

    public void Initialize(int numBullet)
    {
        this.numBullet = numBullet;
        // With 18 icons and numBullet 6, indices 0 to 11 are hidden; numHidden is kept at zero or
        // above when numBullet exceeds the count.
        int numHidden = bullets.Count - numBullet;
        if (numHidden < 0)
        {
            numHidden = 0;
        }
        for (int i = 0; i < numHidden; i++)
        {
            bullets[i].renderer.enabled = false ;
        }
    }
}
