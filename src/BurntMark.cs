/*
 * A sprite mark that lasts 3.8 seconds, fades its alpha to zero over the last fifth of that time
 * and then destroys its object.
 */
using UnityEngine;

public class BurntMark : MonoBehaviour 
{
    public float life;
    public float t0;

	void Awake()
    {
        t0 = Time.time;
        life = 3.8f;
    }

	void Start()
    {
	}

    void Update()
    {
        // With life 3.8 the fade starts at 3.04 seconds; at 3.42 seconds, alpha is 1 - 0.38 / 0.76
        // = 0.5.
        if( Time.time - t0 > life * 0.8f)
            GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r,
                                                             GetComponent<SpriteRenderer>().color.g,
                                                             GetComponent<SpriteRenderer>().color.b,
                                                             1.0f - (Time.time - t0 - life * 0.8f) / (life * 0.2f));

        if ( Time.time - t0 > life )
        {
            Destroy();
        }
    }

    public void OnInitialize()
    {
    }

    private void Destroy()
    {
        Destroy(gameObject);
    }
}
