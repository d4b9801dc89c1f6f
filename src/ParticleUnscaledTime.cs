/*
 * Keeps the attached particle system moving during slow motion or pause by stepping it with real
 * frame time while Time.timeScale is below 1, then calls Play once when the scale returns to 1 or
 * more.
 */
using UnityEngine;

public class ParticleUnscaledTime : MonoBehaviour {
    private ParticleSystem particleSystems;
    private bool isUnscale = true;
    void Awake() {
        particleSystems = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update() {
        if (Time.timeScale < 1) {
            isUnscale = true;
            particleSystems.Simulate(Time.unscaledDeltaTime, true, false);
        }
        else {
            // Starts true, so the first normal-speed frame also calls Play.
            if (isUnscale) {
                isUnscale = false;
                particleSystems.Play();
            }
        }
    }
}
