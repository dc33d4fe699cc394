/*
 * Draws the truncated hp over a BarrierHP background texture once isShowing is set; it starts
 * hidden, and nothing here changes hp.
 */
using UnityEngine;

public class BarrierHP : MonoBehaviour 
{
    public bool isShowing;
    public float hp;
    public Rect rect;
    public GUIStyle styleBarrierHP;
	// Use this for initialization
	void Awake () 
    {
        isShowing = false;
        rect = new Rect(Screen.width * 0.1f, Screen.height * 0.9f,Screen.width * 0.5f, Screen.height * 0.47f);
        styleBarrierHP = new GUIStyle();
        styleBarrierHP.normal.background = Resources.Load("BarrierHP") as Texture2D;
	}
	
	
	void Start () 
    {
	
	}
	
	
	void Update () 
    {
	
	}

    public void OnGUI()
    {
        if (isShowing)
        {
            GUI.depth = 3;
            // Casting to int drops the fraction, so 99.9 shows as 99.
            GUI.Label(rect, ((int)hp).ToString(), styleBarrierHP);
        }
    }
}
