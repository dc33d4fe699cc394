/*
 * An artillery button whose hit rectangle is rebuilt every frame; after a click, its liquid bar
 * fills along x over 12 seconds.
 */
using UnityEngine;

public class ButtonArty : MonoBehaviour 
{
    public Transform liquid;
    public Rect rect;

    public float reloadLength;
    public float t0Launch;
    public bool isReloading;

    private SpriteRenderer sr;

	public void Awake()
    {
        sr = gameObject.GetComponent<SpriteRenderer>();
        reloadLength = 12f;
    }


	void Start()
    {
	}

    void Update()
    {
        rect = new Rect(transform.position.x - sr.bounds.size.x / 2,
            transform.position.y - sr.bounds.size.y / 2,
                gameObject.renderer.bounds.size.x,
                    gameObject.renderer.bounds.size.y);

        if (isReloading)
        {
            if (Time.time - t0Launch > reloadLength)
            {
                isReloading = false;
                liquid.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                // Six seconds after a click, the bar's x scale is 0.5.
                liquid.localScale = new Vector3((Time.time - t0Launch) / reloadLength, 1, 1);
            }
        }
    }

    public void OnButtonClick()
    {
        t0Launch = Time.time;
        isReloading = true;
    }
}
