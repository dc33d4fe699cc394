/*
 * Runs time-based tweens of a 2D position, a color and a scale. Each tween is started by one of
 * the Start or On methods and advanced in Update from its start time. All of them share t0Anim and
 * animLength, so starting one restarts the clock of any other that is running. Movement only
 * updates pCurrent here. Color is written to the renderer's material, and size to localScale as a
 * multiple of the scale captured in Awake.
 */
using UnityEngine;

public class AnimatedObject : MonoBehaviour 
{
    public float t0Anim;
    public float animLength;
    
    public bool isMoving;
    public bool isBouncing;
    public bool isColorChanging;
    public bool isSlowingDown;
    public bool isAppearing;
    public bool isDisappearing;
    
    public Vector2 pStart;
    public Vector2 pEnd;
    public Vector2 pCurrent;

    public Color startColor;
    public Color endColor;
    public Color currentColor;
    
    public float endSize;
    public float startSize;


    public Vector3 originalSize;
    

    public virtual void Awake()
    {
        isMoving = false;
        isBouncing = false;
        isSlowingDown = false;
        isColorChanging = false;
        currentColor = Color.white;
        // The scale is captured once, so appear and disappear sizes are multiples of the starting
        // scale and do not build on each other.
        originalSize = transform.localScale;
    }

    public virtual void Start()
    {
        
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (isMoving)
        {
            // When time runs out, OnFinishMoving snaps pCurrent to pEnd, so the last position is
            // exact even if no frame lands on the end time.
            if (Time.time - t0Anim > animLength)
            {
                OnFinishMoving();
            }
            else
            {
                // Bounce uses sin(π/2·u) + 0.16·sin(π·u), where u is the elapsed fraction. It
                // passes pEnd by about 4.5% near u = 0.8 and returns to it at u = 1.
                if (isBouncing)
                    pCurrent = pStart + (pEnd - pStart) * ( Mathf.Sin((Time.time - t0Anim) / animLength * Mathf.PI * 0.5f)+0.16f * Mathf.Sin((Time.time - t0Anim) / animLength * Mathf.PI * 1f));
                else
                {
                    // With isSlowingDown the fraction is sin(π/2·u), which starts fast and ends
                    // slow. Otherwise it is 1 − cos(π/2·u), which starts slow. Both run from
                    // pStart at u = 0 to pEnd at u = 1.
                    if (isSlowingDown)
                        pCurrent = pStart + (pEnd - pStart) * (Mathf.Sin((Time.time - t0Anim) / animLength * Mathf.PI * 0.5f));
                    else
                        pCurrent = pEnd - (pEnd - pStart) * (Mathf.Sin((Time.time - t0Anim) / animLength * Mathf.PI * 0.5f + Mathf.PI * 0.5f));
                }
            }
        }
        if (isColorChanging)
        {
            if (Time.time - t0Anim > animLength)
            {
                isColorChanging = false;
                currentColor = endColor;
            }
            else
            {
                float duration = Time.time - t0Anim;
                // This is an ease-out blend: at half time sin(π/4) ≈ 0.71 of the way from
                // startColor to endColor.
                currentColor = (endColor - startColor) * Mathf.Sin(duration / animLength * Mathf.PI / 2.0f ) + startColor;
                if (renderer != null)
                    renderer.material.color = currentColor;
            }
        }

        if (isAppearing)
        {
            float duration = Time.time - t0Anim;
            // The extra 0.2·sin(π·u) term makes the size overshoot. With startSize 0 and endSize 1
            // it peaks near 1.07 around u = 0.8 and ends at 1. The flag is cleared only after the
            // scale is written, so the last frame uses a fraction slightly past 1.
            float size = (endSize - startSize) * Mathf.Sin(duration / animLength * Mathf.PI / 2.0f) + 0.2f * Mathf.Sin(duration / animLength * Mathf.PI) + startSize;
            transform.localScale = originalSize * size;

            if (duration > animLength)
                isAppearing = false;
        }

        if (isDisappearing)
        {
            float duration = Time.time - t0Anim;
            // sin(x + π/2) is cos(π/2·u). With startSize 1 and endSize 0, the added 0.4·sin(π·u)
            // first grows the size to about 1.2 near u = 0.3, then shrinks it to endSize.
            float size = (startSize - endSize) * (Mathf.Sin(duration / animLength * Mathf.PI / 2.0f + Mathf.PI / 2.0f) + 0.4f * Mathf.Sin(duration / animLength * Mathf.PI)) + endSize;
            transform.localScale = originalSize * size;

            if (duration > animLength)
                isDisappearing = false;
        }
    }

    public virtual void OnFinishMoving()
    {
        isMoving = false; 
        pCurrent = pEnd; 
    }

    public virtual void StartMoving(Vector2 sPosition, Vector2 ePosition, float length, bool isSlowingDown)
    {
        this.isSlowingDown = isSlowingDown;
        isMoving = true;
        isBouncing = false;
        animLength = length;
        t0Anim = Time.time;

        pStart = sPosition;
        pEnd = ePosition;
        pCurrent = pStart;           
    }

    public virtual void StartMovingBounce(Vector2 sPosition, Vector2 ePosition, float length, bool isSlowingDown)
    {
        this.isSlowingDown = isSlowingDown;
        isMoving = true;
        // Bounces until the next StartMoving.
        isBouncing = true;
        animLength = length;
        t0Anim = Time.time;

        pStart = sPosition;
        pEnd = ePosition;
        pCurrent = pStart;
    }

    public virtual void StartColorChange(Color startColor, Color endColor, float length)
    {
        isColorChanging = true;
        this.startColor = startColor;
        this.endColor = endColor;
        animLength = length;
        t0Anim = Time.time;
    }

    public virtual void OnAppear(float startSize, float endSize, float length)
    {
        this.startSize = startSize;
        this.endSize = endSize;
        animLength = length;
        isAppearing = true;
        t0Anim = Time.time;
    }

    public virtual void OnDisappear(float startSize, float endSize, float length)
    {
        this.startSize = startSize;
        this.endSize = endSize;
        animLength = length;
        isDisappearing = true;
        t0Anim = Time.time;
    }
}
