/*
 * Destroys its GameObject when layer 0's current state on the Animator found on it or its children
 * ends its first play, polled each frame by a coroutine started at every enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoSyncDestroy : MonoBehaviour
{
    Animator anim;

    private void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }
    private void OnEnable()
    {
        StartCoroutine(AutoCorou());
    }


    IEnumerator AutoCorou()
    {
        yield return null;

        while(true)
        {
            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
          
            // normalizedTime keeps growing past 1 on looping states, so a looping animation also
            // ends here after one cycle.
            if(info.normalizedTime >= 1)
            {
                Destroy(gameObject);
                yield break;
            }
            yield return null;
        }
    }

}
