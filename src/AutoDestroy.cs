/*
 * Destroys its GameObject duration seconds after each enable. It uses Invoke in scaled time or,
 * with isUnscaleTime, a coroutine summing unscaled time that keeps counting while Time.timeScale
 * is 0.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	public float duration = 0.6f; 
	public bool isUnscaleTime;
    private void OnEnable()
    {
        if (isUnscaleTime)
        {
            StartCoroutine("Timer");
        }
        else
        {
            Invoke("Die", duration);
        }
    }

    IEnumerator Timer()
    {
        float t = 0;
        do
        {
            t += Time.unscaledDeltaTime;
            if (t < duration)
            {
                yield return null;
            }
        } while (t < duration);

        Destroy(gameObject);
    }

    private void Die()
    {
        Destroy(gameObject);
    }
 
}
