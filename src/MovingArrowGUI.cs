/*
 * Draws two arrow textures on screen that swing toward and away from each other. Each frame,
 * Update rebuilds both square rectangles from positionScreenOriginal and shifts them horizontally
 * by the same oscillating amount in opposite directions. OnGUI then draws them with immediate-mode
 * labels.
 */
using UnityEngine;

public class MovingArrowGUI : MonoBehaviour {
	
	public GUIStyle styleArrow;
	public GUIStyle styleArrowInverse;
	public Rect rectArrow;
	public Rect rectArrowInverse;
	
	public Vector2 positionScreenOriginal;
	
	public float speed;
	
	public void Awake(){
		
		speed = 2;
		
		// The anchor is fixed at Awake at 60% of width and 37% of height; each arrow is a square
		// 6% of the screen width on a side.
		positionScreenOriginal = new Vector2(Screen.width * 0.6f, Screen.height * 0.37f);
		
		styleArrow = new GUIStyle();
		styleArrow.normal.background = Resources.Load("ArrowGUI") as Texture2D;
		styleArrowInverse = new GUIStyle();
		styleArrowInverse.normal.background = Resources.Load("ArrowGUIInverse") as Texture2D;
		
		rectArrow = new Rect(positionScreenOriginal.x, positionScreenOriginal.y, 
		                            Screen.width * 0.06f, Screen.width * 0.06f);
		rectArrowInverse = rectArrow;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		rectArrow = new Rect(positionScreenOriginal.x, positionScreenOriginal.y, 
		                            Screen.width * 0.06f, Screen.width * 0.06f);
		rectArrowInverse = rectArrow;
		
		// |sin(t/0.1)| repeats every 0.1·π ≈ 0.31 s, so the offset swings between 0 and 8.7 px
		// that often.
		speed = 8.7f * Mathf.Abs(Mathf.Sin(Time.time / 0.1f));
		rectArrow.x = positionScreenOriginal.x + speed;
		// The second arrow starts 14% of width to the right of the first, about 191 px on a
		// 1366-wide screen. It moves left as the first moves right, so the gap between them
		// shrinks and grows.
		rectArrowInverse.x = positionScreenOriginal.x - speed + Screen.width * 0.14f;
	}
	
	void OnGUI(){
		GUI.Label (rectArrow, string.Empty, styleArrow);
		GUI.Label (rectArrowInverse, string.Empty, styleArrowInverse);
	}
}
