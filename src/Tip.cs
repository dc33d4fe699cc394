/*
 * Holds a sprite and text pair, which Initialize sets together; Start does nothing.
 */
using UnityEngine;

public class Tip : MonoBehaviour
{
	public Sprite sprite;
	public string text;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void Initialize(Sprite sprite, string text)
	{
		this.sprite = sprite;
		this.text = text;
	}
}
