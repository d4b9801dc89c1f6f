/*
 * Waits one frame, subscribes PlayerInfo's extra-data loader to the cross-promotion load event,
 * then after 1.5 seconds loads the scene at build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Go : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(GoGameScene());
    }

    IEnumerator GoGameScene()
    {
        yield return null;
        Percent.CrossPromotion.instance.onLoadData += PlayerInfo.Instance.LoadExtraData;
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(1);
    }
}
