/*
 * A hidden sprite that, after OnShow, sways left and right around its Awake position until OnHide
 * hides it again.
 */
using UnityEngine;

public class ArrowScrollView : MonoBehaviour 
{
    public Vector2 pOriginal;

    public bool isShowing;

    void Awake()
    {
        pOriginal = new Vector2(transform.position.x, transform.position.y);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        isShowing = false;
    }

    void Start()
    {

    }

    void Update()
    {
        if (isShowing)
        {
            // It moves 0.015 units each way, one full cycle every 0.4 seconds of game time.
            transform.position = new Vector3(pOriginal.x + 0.015f * Mathf.Sin(Time.time / 0.2f * Mathf.PI), pOriginal.y, transform.position.z);
        }
    }

    public void OnShow()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        isShowing = true;
    }

    public void OnHide()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        isShowing = false;
    }
}
