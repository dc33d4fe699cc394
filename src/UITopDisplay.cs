/*
 * A top bar that refreshes gun name, gold and day labels every 0.3 s instead of every frame. It
 * moves one unit up to hide. Its shop button opens the purchase panel only during the level-up
 * phase outside the tutorial, and first closes the start panel, scroll views and detail view.
 */
using UnityEngine;

public class UITopDisplay : MonoBehaviour
{
	public ManagerLevelup mLevelup;
	public Transform textGun, textGold, textDay;
	public Vector3 positionShow, positionHide;
	private float intervalLength, t0;

	// Use this for initialization
	void Awake ()
	{
		positionShow = this.transform.position;
		// The hidden position is one unit above the position recorded at load.
		positionHide = positionShow + new Vector3(0f,1f,0f);
	}
	
	void Start ()
	{
		t0 = Time.time;
		intervalLength = 0.3f;
		
		GameObject obj = GameObject.Find("ManagerLevelup");
		mLevelup = obj.GetComponent<ManagerLevelup>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.time - t0 > intervalLength)
		{
			// The gun name comes from the first bunker, so bunkerList must have at least one
			// entry.
			textGun.GetComponent<UnityEngine.UI.Text>().text = mLevelup.bunkerList[0].gun.GetComponent<Gun>().name.ToString();
			textGold.GetComponent<UnityEngine.UI.Text>().text = ManagerGeneral.gold.ToString();
			textDay.GetComponent<UnityEngine.UI.Text>().text = mLevelup.mGeneral.day.ToString();
						
			t0 = Time.time;
		}
	}
	
	public void OnShow()
	{
		this.transform.position = positionShow;
	}
	
	public void OnHide()
	{
		this.transform.position = positionHide;
	}
	
	public void OnClickIAP()
	{
		// This is ignored outside the level-up phase and during the tutorial.
		if (mLevelup.mGeneral.phase == ManagerGeneral.Phase.Levelup && !mLevelup.isInTutorial)
		{
			mLevelup.panelIAP.OnAppear();
			// The start panel also closes while a transition is pending, not only once it is fully
			// shown.
			if (mLevelup.startGP.isShowing || mLevelup.startGP.isOrderPlaced)
				mLevelup.startGP.OnDisappear();
			if (mLevelup.scrollView1.GetComponent<ScrollView>().isShowing)
			{
				mLevelup.scrollView1.GetComponent<ScrollView>().OnDeactivate();
				// Bunkers keep popping only while the first list is open, so they are stopped
				// together with it.
				foreach (Bunker bunker in mLevelup.bunkerList)
					if (bunker.isPopping)
						bunker.OnStopPopping();
				// The second scroll view and the detail view are checked only when the first
				// scroll view is showing.
				if (mLevelup.scrollView2.GetComponent<ScrollView>().isShowing)
					mLevelup.scrollView2.GetComponent<ScrollView>().OnDeactivate();
				if (mLevelup.detailView.GetComponent<DetailView>().isShowing)
					mLevelup.detailView.GetComponent<DetailView>().OnDeactivate();
			}
		}
	}
}
