/*
 * Runs the main menu scene. Awake reads the saved day and volume from PlayerPrefs and sets the
 * music and roar sources to full or silent; Start then brings the menu buttons in one after
 * another. Each frame, Update handles the Escape key and, while music is at full volume, plays a
 * random zombie sound at random intervals. OnGUI draws two rail textures behind the buttons, and
 * LoadScene switches to the gameplay scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerMain : MonoBehaviour {
	
	public GUIStyle styleRail;
	public Rect rectPlay;
	public Rect rectResume;
	public Rect rectRate;
	public Rect rectShare;
	public Rect rectContact;
	public Rect rectMusic;
	public Rect rectPin;
	
	public LoadPanel loadPanel;
	public WarningDeletePanel warningPanel;
	
	public AudioSource audioClick;
	public AudioSource audioBG;
	public AudioSource audioRoar;
	public List<AudioSource> zombieAudioList;
	/// <summary>
	/// t0LastAudio is the Time.time of the last growl, and tTillNextAudio is how many seconds after
	/// it the next growl is due.
	/// </summary>
	public float t0LastAudio;
	public float tTillNextAudio;
	
	public Transform loadingSign;
	
	public ButtonNewGame buttonNewGame;
	public ButtonRate buttonRate;
	public ButtonResume buttonResume;
	public ButtonMusic buttonMusic;
	
	/// <summary>
	/// The saved day count; a value of 1 or more means a game exists, so the Resume button is
	/// brought in and out.
	/// </summary>
	public int day;
	
	public void Awake(){
		
		styleRail = new GUIStyle();
		styleRail.normal.background = Resources.Load("Rail") as Texture2D;
		
		day = PlayerPrefs.GetInt("day", 0);

		float volume = PlayerPrefs.GetFloat("volume", 1);
		// The comparison is exact, so only a stored 1 counts as music on and any other value, such
		// as 0 or 0.5, mutes; a missing key defaults to 1.
		if (volume == 1){
			audioBG.volume = 1;
			audioRoar.volume = 1;
			
			// The first growl comes 0.2 to 3 seconds after t0LastAudio.
			tTillNextAudio = Random.Range(0.2f, 3f);
		}
		else{
			audioBG.volume = 0;
			audioRoar.volume = 0;
			
			// Growls wait for the music to be on; the 999 second wait only parks the timer.
			tTillNextAudio = 999;
			
			// Shows the music button in its off texture, with a pressed look made by darkening
			// that texture by a factor of 0.8.
			buttonMusic.styleButton.normal.background = Resources.Load("ButtonMusicOff") as Texture2D;
			buttonMusic.styleButton.active.background = ManagerLevelup.DarkenImage(buttonMusic.styleButton.normal.background, 0.8f);
		}
		
		WP8CallBack.HideAd(string.Empty);
	}
	
	// Use this for initialization
	void Start () {
		WP8CallBack.FireOpenUrlGetData(string.Empty);

		OnLoadAllButton();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape closes one panel at a time: the load panel comes before the warning panel, and
		// the game quits only when neither is showing.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (loadPanel.isShowing) {
				loadPanel.OnDeactivate();
				audioClick.Play();

			}
			else if (warningPanel.isShowing) {
				warningPanel.OnDeactivate();
				audioClick.Play();

			}
			else {
				Application.Quit();
				audioClick.Play();
				
			}
		}
		
		// Only while music is on. The list must hold at least one source once the wait expires, or
		// the random index is out of range.
		if (audioBG.volume == 1 && Time.time - t0LastAudio > tTillNextAudio){
			
			zombieAudioList[Random.Range(0, zombieAudioList.Count)].Play();
			
			t0LastAudio = Time.time;
			// Every later growl follows the previous one by 0.5 to 3 seconds.
			tTillNextAudio = Random.Range(0.5f, 3f);
		}
	}
	
	public void OnGUI(){
		// A higher GUI.depth draws behind lower ones, so the rails at 7 sit under panels drawn at
		// depth 0.
		GUI.depth = 7;
		// The rails sit at 69% and 86% of screen width, starting 24% down. Their height is 80% of
		// the screen width rather than its height, so on a 1366-wide screen each rail is about 55
		// px wide and 1093 px tall.
		GUI.Label(new Rect(Screen.width * 0.69f, Screen.height * 0.24f, Screen.width * 0.04f, Screen.width * 0.80f), string.Empty, styleRail);
		GUI.Label(new Rect(Screen.width * 0.86f, Screen.height * 0.24f, Screen.width * 0.04f, Screen.width * 0.80f), string.Empty, styleRail);
	}
	
	/// <summary>
	/// The delays bring the buttons in as Resume, New Game, Rate, Music, 0.1 s apart;
	/// OnUnloadAllButton uses the reverse order, so Music leaves first.
	/// </summary>
	public void OnLoadAllButton(){
		if (day >= 1){
			buttonResume.OnAactivateDelayed(0.1f);
		}
		buttonNewGame.OnAactivateDelayed(0.2f);
		buttonRate.OnAactivateDelayed(0.3f);
		buttonMusic.OnAactivateDelayed(0.4f);
	}
	
	public void OnUnloadAllButton(){
		if (day >= 1){
			buttonResume.OnDeactivateDelayed(0.4f);
		}
		buttonNewGame.OnDeactivateDelayed(0.3f);
		buttonRate.OnDeactivateDelayed(0.2f);
		buttonMusic.OnDeactivateDelayed(0.1f);
	}
	
	public void LoadScene(){
		
		// Loads the scene by name, so SceneGameplay must be in the build settings.
		Application.LoadLevel("SceneGameplay");
	}
}
