/*
 * Draws a line of text with an optional background texture, using the position and color animated
 * by the AnimatedObject base; Update copies the animated position into the draw rectangle and
 * OnGUI renders it.
 */
using UnityEngine;

public class Label : AnimatedObject
{
    public Vector2 pScreen;
    public Texture2D t2d;
    public string msg;
    public GUIStyle styleMsg;
    public Rect rect;
    public int w, h;

    public Label() { }

    public override void Awake()
    {
        base.Awake();

        styleMsg = new GUIStyle();
        styleMsg.font = Resources.Load("Font/Archive") as Font;
        styleMsg.normal.textColor = new Color(217f / 255f, 192f / 255f, 153f / 255f);
        // Font size scales with screen width against a 1366-pixel baseline: at 1366 wide it is 36,
        // at 683 wide 18.
        styleMsg.fontSize = (int)(36 * Screen.width / 1366f);
        styleMsg.wordWrap = false;
        // The box defaults to 10% by 5% of the screen until Initialize replaces it.
        w = (int)(Screen.width * 0.1f);
        h = (int)(Screen.height * 0.05f);
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        rect = new Rect(pCurrent.x, pCurrent.y, w, h);
    }

    public void Initialize(string msg, Texture2D t2d, int w, int h)
    {
        this.msg = msg;
        styleMsg.normal.background = t2d;
        this.w = w;
        this.h = h;


    }

    public void Initialize(string msg, int w, int h)
    {
        this.msg = msg;
        this.w = w;
        this.h = h;
    }


    public override void StartMoving(Vector2 sPosition, Vector2 ePosition, float length, bool isSlowingDown)
    {
        base.StartMoving(sPosition, ePosition, length, isSlowingDown);
    }

    public override void StartColorChange(Color startColor, Color endColor, float length)
    {
        // Destroys the label once the color change has run its full length, so a fade ends by
        // removing it.
        Invoke("Destroy", length);
        base.StartColorChange(startColor, endColor, length);
    }

    public void OnGUI()
    {
        GUI.depth = 0;
        GUI.color = currentColor;

        GUI.Label(rect, msg, styleMsg);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
