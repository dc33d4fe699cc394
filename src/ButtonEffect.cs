/*
 * Animated button effect that only defers to AnimatedObject's Start and Update.
 */
using UnityEngine;

public class ButtonEffect : AnimatedObject
{
    // Use this for initialization
    public override void Start ()
    {
        base.Start();
    }

    public override void Update ()
    {
        base.Update();
    }
}
