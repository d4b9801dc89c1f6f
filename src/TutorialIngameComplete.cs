/*
 * On each enable, fades the group in over 0.3 s while the content scales from zero to full size
 * over 0.6 s after a 0.1 s delay.
 */
using DG.Tweening;
using UnityEngine;

public class TutorialIngameComplete : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Transform contentTrans;

    private void OnEnable()
    {
        contentTrans.localScale = Vector3.zero;
        contentTrans.DOScale(1, 0.6f).SetDelay(0.1f);
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, 0.3f);
    }
}
