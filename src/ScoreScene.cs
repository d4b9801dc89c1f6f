/*
 * On each enable, the character group fades in after 0.2 s. Each active canvas group then fades in
 * staggered by index, starting at 0.9 + 0.15 × i seconds, so index 2 starts at 1.2 s. Inactive
 * groups are skipped but still take up their index in the stagger.
 */
using DG.Tweening;
using UnityEngine;

public class ScoreScene : MonoBehaviour
{
    [SerializeField] CanvasGroup[] canvasGroups;
    [SerializeField] CanvasGroup characterTrans;

    private void OnEnable()
    {
        characterTrans.alpha = 0;
        characterTrans.DOFade(1, 0.4f).SetDelay(0.2f);

        for (int i = 0; i < canvasGroups.Length; i++)
        {
            if (!canvasGroups[i].gameObject.activeSelf)
                continue;

            canvasGroups[i].alpha = 0;
            canvasGroups[i].DOFade(1, 0.4f).SetDelay(0.9f + 0.15f * i);
        }
    }
}
