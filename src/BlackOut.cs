/*
 * Tweens a bar's height over 0.8 s, either to cover the canvas (BlackOutOn) or down to zero
 * (BlackOutOff). blackOutOver turns true at once when covering, and false only after the uncover
 * tween completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BlackOut : MonoBehaviour
{
    public bool blackOutOver;

    [SerializeField] private RectTransform blackOut;
    [SerializeField] private RectTransform myCanvasRect;

    public static BlackOut Instance;
	
    void Awake()
    {
        Instance = this;
    }

    public void BlackOutOn()
    {
        blackOutOver = true;
        // The target height is 1.2 times the canvas rect's height, so a canvas 1000 high gives
        // 1200. SetUpdate(true) keeps the tween running even when Time.timeScale is 0.
        blackOut.DOSizeDelta(new Vector2(0, myCanvasRect.sizeDelta.y * 1.2f), 0.8f).SetUpdate(true);
    }
    public void BlackOutOff()
    {
        blackOut.DOSizeDelta(new Vector2(0, 0), 0.8f).SetUpdate(true).OnComplete(() =>
        {
            blackOutOver = false;
        });
    }
}
