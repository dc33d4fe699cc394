/*
 * Unity component that, on Awake, finds the scene object named ManagerLevelup and caches its
 * ManagerLevelup component in mLevelup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIAP : MonoBehaviour
{
	public ManagerLevelup mLevelup;

	public ButtonIAP ()
	{
	}

	public void Awake()
	{
		// A scene object with exactly this name must exist when Awake runs, since Find returns
		// null otherwise and GetComponent would then throw.
		GameObject managerLevelupObject = GameObject.Find("ManagerLevelup");
        mLevelup = managerLevelupObject.GetComponent<ManagerLevelup>();
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void OnClick() {
		
	}

}
