/*
 * Tracks a gun's ammunition and two timers that Fire starts. Fire plays the shot sound and uses a
 * bullet, then Update clears either the short per-shot delay or the magazine reload. Both timers
 * measure from the same t0Reload.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

    public string name;
    public float damage;
    public float accuracy;
    public float fireRate;
    public float range;
    public int magSize;
    public int numBullet;
    public bool isReloading;

    public bool isReloadingMag;
    public float t0Reload;
    public float lengthReloadingMag;
    public float coefReload;

    public AudioSource audioFire;

    public void Awake () {
        isReloading = false;
        isReloadingMag = false;
        coefReload = 1.0f;
    }
    
    void Start () {
    }
    
    void Update () {
        // Per-shot delay is 1/fireRate, so fireRate 5 allows a shot every 0.2 s.
        if (isReloading && Time.time - t0Reload > (1.0f / fireRate)) {
            isReloading = false;
        }

        if (isReloadingMag) {
            if (Time.time - t0Reload > lengthReloadingMag * coefReload) {
                isReloadingMag = false;
                numBullet = magSize;
            } else {
                // Refills in proportion to elapsed time: magSize 30, length 2 s and coef 1 give 15
                // bullets after 1 s, and coef 0.5 gives 15 after 0.5 s.
                numBullet = (int) ((Time.time - t0Reload) / (lengthReloadingMag * coefReload) * magSize);
            }
        }
    }

    public void Fire(float fastReloadPercentage) {
        audioFire.Play();
        // The caller's value scales the magazine reload time and is replaced on every shot.
        coefReload = fastReloadPercentage;
        numBullet--;
        // Using the last bullet starts a magazine reload instead of the per-shot delay.
        if (numBullet <= 0) {
            isReloadingMag = true;
        } else {
            isReloading = true;
        }

        t0Reload = Time.time;
    }
}
