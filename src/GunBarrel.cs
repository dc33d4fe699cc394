/*
 * Holds a barrel sprite's settings and turns the barrel to a given angle. OnStart sets the z
 * rotation, and OnEnd only clears the visibility flag.
 */
using UnityEngine;

public class GunBarrel : MonoBehaviour {

    public float angle;
    public float length;
    public float damage;
    public float t0;
    public float tLength;

    public Vector2 pStart;
    public Vector2 pEnd;

    public bool isVisible;

    public SpriteRenderer sr;

    public Transform gunFire;

    void Awake () {
        // Caches the renderer on the same object.
        sr = transform.GetComponent<SpriteRenderer>();
        tLength = 0.15f;
    }
    
    void Start () {
    }
    
    void Update () {
    }

    /// <summary>
    /// Angle is in degrees about the z axis.
    /// </summary>
    public void OnStart(float angle) {
        this.angle = angle;

        transform.eulerAngles = new Vector3(0, 0, angle);
    }

    public void OnEnd() {
        isVisible = false;
    }
}
