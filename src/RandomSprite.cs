/*
 * Each time the object is enabled, shows a random entry of spriteList on this object's renderer,
 * or on a child's renderer if it has none.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour {
    public Sprite[] spriteList;
    SpriteRenderer mySpriteRenderer;
    void Awake() {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
        if (mySpriteRenderer == null) {
            mySpriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
    }
    void OnEnable() {
        if (spriteList.Length > 0) {
            // The integer Random.Range excludes its maximum, so the index stays within 0 to
            // Length-1.
            mySpriteRenderer.sprite = spriteList[Random.Range(0, spriteList.Length)];
        }
    }
}
