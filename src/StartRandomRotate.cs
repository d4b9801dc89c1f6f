/*
 * Each time the object is enabled, turns modelTrans to a random local Z angle between 0 and 360
 * degrees, and does nothing when no modelTrans is assigned.
 */
using UnityEngine;

public class StartRandomRotate : MonoBehaviour {
    public Transform modelTrans;

    void OnEnable() {
        if (modelTrans) {
            modelTrans.localRotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        }
    }
}
