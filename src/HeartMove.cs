/*
 * Animates a heart sprite that pops in and then flies to a target, destroying itself on arrival.
 * After the scale pop, the position is lerped each frame from the start point toward the target's
 * current position, eased by animationCurve, over the given duration.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HeartMove : MonoBehaviour
{
    Transform target;

    public AnimationCurve animationCurve;

    public void SetTarget(Transform trans, float duration)
    {
        target = trans;
        StartCoroutine(UpdateCorou(duration));
    }

    IEnumerator UpdateCorou(float duration)
    {
        transform.localScale = Vector3.zero;

        float totalTime = 0;
        Vector3 lastPos = transform.position;

        transform.DOScale(1, 0.4f);

        // The 0.6 s wait covers the 0.4 s grow plus a pause. The 0.08 s and 0.07 s steps then
        // pulse the scale to 1.1 and back.
        yield return new WaitForSeconds(0.6f);

        transform.DOScale(1.1f, 0.08f);

        yield return new WaitForSeconds(0.08f);

        transform.DOScale(1f, 0.07f);

        yield return new WaitForSeconds(0.07f);

        while (true)
        {
            float percent = totalTime / duration;

            // The curve output drives the Lerp, which clamps it to 0..1. The object is destroyed
            // once that output reaches 1, and destroying the object also ends this coroutine.
            percent = animationCurve.Evaluate(percent);

            transform.position = Vector3.Lerp(lastPos, target.position, percent);

            totalTime += Time.deltaTime;

            if (percent >= 1)
                Destroy(gameObject);

            yield return null;
        }
    }
}
