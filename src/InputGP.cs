using UnityEngine;

/// <summary>
/// Turns touches in the combat phase into the player's actions.
/// </summary>
public class InputGP : MonoBehaviour {

	public ButtonArty buttonArty;

	public void TakeControl(Vector2 p){
	}
}
