using DG.Tweening;
using UnityEngine;

/// <summary>
/// The reward flying to the top counter: icons pop out around this object and reach the counter
/// from 1.6 s on, when AddCoin/AddDiamond(n, true, 1.6f, 0.6f) starts counting up.
/// </summary>
public class GetItemDirection : MonoBehaviour
{
    [SerializeField] GameObject coinIconSrc;
    [SerializeField] GameObject diamondIconSrc;
    [SerializeField] Transform coinTarget;
    [SerializeField] Transform diamondTarget;

    private const int IconCount = 5;

    public void GetCoin()
    {
        Fly(coinIconSrc, coinTarget);
    }

    public void GetDiamond()
    {
        Fly(diamondIconSrc, diamondTarget);
    }

    private void Fly(GameObject src, Transform target)
    {
        for (int i = 0; i < IconCount; i++)
        {
            Transform icon = Instantiate(src, transform).transform;
            icon.localPosition = new Vector3(Random.Range(-150f, 150f), Random.Range(-150f, 150f), 0);
            icon.localScale = Vector3.zero;
            bool first = i == 0;
            // Real time, like the count-up's delay, so a paused game still shows it.
            icon.DOScale(1f, 0.3f).SetEase(Ease.OutBack).SetUpdate(true);
            icon.DOMove(target.position, 0.6f).SetDelay(1.0f + i * 0.1f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() =>
            {
                if (first) AudioManager.Instance.PlaySFX("ui_money_increase");
                Destroy(icon.gameObject);
            });
        }
    }
}
