/*
 * Keeps the coin and crystal labels matched to PlayerInfo's displayed amounts, formatted with
 * group separators (1234567 becomes "1,234,567" in an English culture). LateUpdate rewrites a
 * label only when its value differs from the one last written.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainTopInfoUI : MonoBehaviour
{
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private Text crystalText;

    private int prevCoin = 0;
    private int prevCrystal = 0;

    private void OnEnable()
    {
        prevCoin = PlayerInfo.Instance.SHOWCOIN;
        prevCrystal = PlayerInfo.Instance.SHOWCRYSTAL;
        coinText.text = PlayerInfo.Instance.SHOWCOIN.ToString("N0");
        crystalText.text = PlayerInfo.Instance.SHOWCRYSTAL.ToString("N0");
    }

    private void LateUpdate()
    {
        if (prevCoin != PlayerInfo.Instance.SHOWCOIN)
        {
            // With the label missing, the cached value is left unchanged, so the comparison simply
            // repeats next frame.
            if (coinText != null)
            {
                coinText.text = PlayerInfo.Instance.SHOWCOIN.ToString("N0");
                prevCoin = PlayerInfo.Instance.SHOWCOIN;
            }
        }
        if (prevCrystal != PlayerInfo.Instance.SHOWCRYSTAL)
        {
            if (crystalText != null)
            {
                crystalText.text = PlayerInfo.Instance.SHOWCRYSTAL.ToString("N0");
                prevCrystal = PlayerInfo.Instance.SHOWCRYSTAL;
            }
        }
    }
}
