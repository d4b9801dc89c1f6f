/*
 * Deactivates its GameObject once its screen position is more than 200 pixels beyond any edge of
 * the main camera's view. It polls every checkIntervalTime seconds of scaled time, after a first
 * wait of the same length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CheckOutOfCamera : MonoBehaviour
{
    public float checkIntervalTime = 1.0f;

    void OnEnable()
    {
        StartCoroutine(CheckDownCamera());
    }

    IEnumerator CheckDownCamera()
    {
        // One WaitForSeconds is built and reused, so a new checkIntervalTime takes effect only
        // from the next enable.
        WaitForSeconds wffs = new WaitForSeconds(checkIntervalTime);

        yield return wffs;

        Camera cam = Camera.main;
        Transform selfTransform = transform;

        while (true)
        {
            Vector2 pos = cam.WorldToScreenPoint(selfTransform.position);

            if(pos.y + 200.0f < 0)
            {
                this.gameObject.SetActive(false);
            }
            else if(pos.y - 200.0f > cam.pixelHeight)
            {
                this.gameObject.SetActive(false);
            }
            else if (pos.x + 200.0f < 0)
            {
                this.gameObject.SetActive(false);
            }
            else if (pos.x - 200.0f > cam.pixelWidth)
            {
                this.gameObject.SetActive(false);
            }

            yield return wffs;
        }
    }
}
