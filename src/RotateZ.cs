/*
 * Spins the object around its Z axis at rotatePerSec degrees per second while isRotate is set,
 * using real or scaled time, and Stop eases it back to no rotation.
 */
using UnityEngine;
using DG.Tweening;
public class RotateZ : MonoBehaviour {
    [HideInInspector]
    public Transform transform;
    public bool isRotate;
    /// <summary>
    /// -360 gives one full turn per second.
    /// </summary>
    public float rotatePerSec = -360;
    public bool isUnscaleTime = true;

    void Awake() {
        transform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update() {
        if (isRotate == false)
            return;
        if (isUnscaleTime) {
            transform.Rotate(0, 0, rotatePerSec * Time.unscaledDeltaTime);
        }
        else {
            transform.Rotate(0, 0, rotatePerSec * Time.deltaTime);
        }
    }

    public void Stop() {
        transform.DORotateQuaternion(Quaternion.identity, 0.5f).SetEase(Ease.OutBack);
        // Cleared so that Update stops adding rotation while the half-second OutBack tween, which
        // overshoots before settling, runs.
        isRotate = false;
    }
}
