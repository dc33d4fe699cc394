/*
 * Stores a reference to its own component on Start; OnGUI draws nothing.
 */
using UnityEngine;

public class VservWP8Plugin : MonoBehaviour
{
	private VservWP8Plugin vservPlugin;

	// Use this for initialization
	void Start()
	{
		vservPlugin = GetComponent<VservWP8Plugin>();
	}

	void OnGUI()
	{

	}
}
