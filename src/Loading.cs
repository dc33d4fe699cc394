/*
 * Shows a loading sign that slides in from beyond the left edge and back out while fading; the
 * control calls start the base class's movement and color animations and toggle drawing through
 * delayed invokes, and Update copies only the animated x into the rectangle.
 */
using UnityEngine;

public class Loading : AnimatedObject
{
    public GUIStyle stylePanel;
    public Rect rect;
    public Rect rectOriginal;
    public bool isShowing;
    public bool isOrderPlaced;

    public Loading() { }

    public override void Awake()
    {
        base.Awake();

        stylePanel = new GUIStyle();
        stylePanel.normal.background = Resources.Load("LoadSign") as Texture2D;

        // The panel starts fully off screen, with x at -40% of the width and a width of 35%.
        rectOriginal = new Rect(-Screen.width * 0.4f,
                                      Screen.height * 0.3f,
                                      Screen.width * 0.35f,
                                      Screen.height * 0.35f);
        rect = rectOriginal;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (isMoving)
        {
            rect.x = pCurrent.x;
        }

        if (!isMoving)
        {
            // isOrderPlaced is cleared on any frame when no movement runs.
            isOrderPlaced = false;
        }
    }

    public void OnGUI()
    {
        if (isShowing) GUI.Label(rect, string.Empty, stylePanel);
    }

    public override void OnFinishMoving()
    {
        base.OnFinishMoving();

        rect.x = pEnd.x;
    }

    

    //====================================
    //  Controlling functions
    //====================================

    public void OnActivate()
    {
        // Moves right by 60% of the width with a bounce, ending at 20%: x 200 on a 1000-pixel-wide
        // screen.
        StartMovingBounce(new Vector2(rectOriginal.x, rectOriginal.y),
                          new Vector2(rectOriginal.x + Screen.width * 0.6f, rectOriginal.y),
                          0.3f,
                          true);

        StartColorChange(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 0.3f);

        Invoke("OnShow", 0.01f);

        isOrderPlaced = true;
    }

    public void OnDeactivate()
    {
        // Hiding waits 0.3 seconds, the length of the slide and fade, so the panel stays drawn
        // until it is back off screen.
        Invoke("OnHide", 0.3f);

        // Starts from the current rectangle, so a panel caught mid-slide returns from where it is.
        StartMoving(new Vector2(rect.x,rect.y), 
                    new Vector2(rectOriginal.x, rectOriginal.y), 
                    0.3f,
                    false);

        StartColorChange(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.3f);

        t0Anim = Time.time;

        isOrderPlaced = true;
    }

    public void OnDeactivateDelayed(float delay)
    {
        Invoke("OnDeactivate",delay);

        isOrderPlaced = true;
    }
    public void OnAactivateDelayed(float delay)
    {
        Invoke("OnActivate",delay);

        isOrderPlaced = true;
    }

    public void OnShow()
    {
        isShowing = true;
    }

    public void OnHide()
    {
        isShowing = false;
    }
}
