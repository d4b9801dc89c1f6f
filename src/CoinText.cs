/*
 * Shows a coin gain as a plus sign and a digit-grouped number in a child or assigned Text, for
 * example 12345 becomes "+12,345" under an English culture.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinText : MonoBehaviour
{
    [SerializeField] Text myText;

    private void Awake()
    {
        if (myText == null)
            myText = GetComponentInChildren<Text>();
    }

    public void SetCoin(int coin)
    {
        myText.text = "+"+coin.ToString("N0");
    }
}
