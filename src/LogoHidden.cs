/*
 * Lets the player press the logo, hold it for half a second and then drag it upward. On release
 * the logo either eases back or flies off to reveal a hidden button that grants diamonds once. The
 * pointer handlers follow a single pointer id, and Update measures how long it is held before
 * switching to the selected state and recording the start position. Once the saved getHiddenItem
 * flag is set, presses are ignored.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LogoHidden : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Image myImage;

    /// <summary>
    /// -99 means no pointer is tracked; only the first pointer down is followed until that same
    /// pointer is released.
    /// </summary>
    private int pointerId = -99;
    private bool isSelect = false;
    private float clickTotalTime = 0;

    private float clickDuration = 0.5f;
    [SerializeField]
    private CanvasGroup hiddenButtonCanvasGroup;
    private Vector2 prevPos;
    [SerializeField]
    private GetItemDirection getItemDirection;
    private float delay=1.6f;
    private float duration=0.6f;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        myImage = GetComponent<Image>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (pointerId != -99)
        {
            return;
        }
        if (PlayerInfo.Instance.myData.getHiddenItem)
        {
            return;
        }
        pointerId = eventData.pointerId;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (pointerId != eventData.pointerId)
        {
            return;
        }
        if (!isSelect)
        {
            return;
        }
        Vector2 pos = rectTransform.anchoredPosition;
        // Only vertical movement is applied, so the logo slides straight up and down.
        pos.y += eventData.delta.y;

        // Clamps against the position recorded when selection began, so the logo can rise but
        // never drop below its starting height.
        if (prevPos.y > pos.y)
        {
            pos.y = prevPos.y;
        }
        rectTransform.anchoredPosition = pos;
        Debug.Log(eventData.delta);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (pointerId != eventData.pointerId)
        {
            return;
        }
        pointerId = -99;
        // Resetting the timer here makes each new press start counting from zero.
        clickTotalTime = 0;
        // A tap let go before the hold selected the logo leaves it where it is.
        if (!isSelect)
        {
            return;
        }
        isSelect = false;
        // A logo still below y -200 eases back to its start; otherwise it eases to y 600 and the
        // hidden button fades in from alpha 0 over 0.7 seconds.
        if (rectTransform.anchoredPosition.y < -200)
        {
            // Killing running tweens first keeps the selection scale and colour tweens from
            // fighting the release tweens.
            rectTransform.DOKill();
            rectTransform.DOScale(1f, 0.3f);
            myImage.DOKill();
            myImage.DOColor(Color.white, 0.2f);
            rectTransform.DOAnchorPosY(prevPos.y, 1.2f).SetEase(Ease.InCubic);
        }
        else
        {
            rectTransform.DOKill();
            rectTransform.DOScale(1f, 0.3f);
            myImage.DOKill();
            myImage.DOColor(Color.white, 0.2f);
            rectTransform.DOAnchorPosY(600f, 1.2f).SetEase(Ease.InCubic);
            hiddenButtonCanvasGroup.gameObject.SetActive(true);
            hiddenButtonCanvasGroup.alpha = 0;
            hiddenButtonCanvasGroup.DOFade(1, 0.7f);
        }
    }
    private void Update()
    {
        if (!isSelect && pointerId != -99)
        {
            clickTotalTime += Time.deltaTime;
            // Past clickDuration (0.5 s) the logo grows to 1.1x and dims to 90% alpha. Its
            // position becomes both the drag floor and the return point. This runs once per press
            // because isSelect then stays true.
            if (clickTotalTime > clickDuration)
            {
                rectTransform.DOScale(1.1f, 0.25f).SetEase(Ease.InBack);
                isSelect = true;
                myImage.DOColor(new Color(1, 1, 1, 0.9f), 0.2f);
                prevPos = rectTransform.anchoredPosition;
            }
        }
    }
    //超级机密处理
    public void GetHiddenItem()
    {
        // Setting the flag before granting makes OnPointerDown reject every later press, so the
        // 111 diamonds arrive once, using the 1.6 s delay and 0.6 s duration fields.
        PlayerInfo.Instance.myData.getHiddenItem = true;
        PlayerInfo.Instance.AddDiamond(111,true,delay,duration);
        getItemDirection.GetDiamond();
        rectTransform.anchoredPosition = prevPos;
        hiddenButtonCanvasGroup.gameObject.SetActive(false);
    }

}
