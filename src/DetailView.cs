using UnityEngine;

/// <summary>
/// Shows the chosen thumb's card with its cost and a buy button.
/// </summary>
public class DetailView : AnimatedObject {

	public Rect rect;
	public Rect rectOriginal;
	public Rect rectBuy;
	public bool isShowing;

	public void OnActivate(Thumb thumb){
	}

	public void OnDeactivate(){
	}

	public void OnDeactivateDelayed(float delay){
		Invoke("OnDeactivate", delay);
	}
}
