/*
 * Shows one of six background objects on enable, chosen from the player's best wave in bands of
 * ten. Waves below 11, 21, 31, 41 and 51 each map to one band, and anything from 51 up falls
 * through to the last.
 */
using UnityEngine;

public class BackbroundBG : MonoBehaviour
{
    [SerializeField] private GameObject forestBGObj;
    [SerializeField] private GameObject aquaBGObj;
    [SerializeField] private GameObject skyBGObj;
    [SerializeField] private GameObject desertBGObj;
    [SerializeField] private GameObject steamBGObj;
    [SerializeField] private GameObject hellBGObj;

    private void OnEnable()
    {
        // All six are switched off first, so only the one picked below stays visible, whatever was
        // active before.
        forestBGObj.SetActive(false);
        aquaBGObj.SetActive(false);
        skyBGObj.SetActive(false);
        desertBGObj.SetActive(false);
        steamBGObj.SetActive(false);
        hellBGObj.SetActive(false);

        // Example: a best wave of 15 fails this test and passes the next, so the aqua background
        // is shown. A best wave of 51 or more reaches the hell background.
        if (PlayerInfo.Instance.myData.myBestWave < 11)
        {
            forestBGObj.SetActive(true);
        }
        else if (PlayerInfo.Instance.myData.myBestWave < 21)
        {
            aquaBGObj.SetActive(true);
        }
        else if (PlayerInfo.Instance.myData.myBestWave < 31)
        {
            skyBGObj.SetActive(true);
        }
        else if (PlayerInfo.Instance.myData.myBestWave < 41)
        {
            desertBGObj.SetActive(true);
        }
        else if (PlayerInfo.Instance.myData.myBestWave < 51)
        {
            steamBGObj.SetActive(true);
        }
        else
        {
            hellBGObj.SetActive(true);
        }
    }
}
