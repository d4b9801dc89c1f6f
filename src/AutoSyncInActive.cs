/*
 * Deactivates its GameObject when layer 0's current state on its own Animator ends its first play,
 * checked every frame by a coroutine that starts one frame after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoSyncInActive : MonoBehaviour
{
    Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }
    private void OnEnable()
    {
        StartCoroutine(AutoCorou());
    }

    IEnumerator AutoCorou()
    {
        yield return null;

        while (true)
        {
            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);

            // Since the value is tested from the second frame on, a state whose normalizedTime is
            // already at or past 1 on that frame hides the object at once.
            if (info.normalizedTime >= 1)
            {
                this.gameObject.SetActive(false);
                yield break;
            }
            yield return null;
        }
    }
}
