/*
 * Turns a UI element into a press button with an optional slide-up gesture. A press records the
 * pointer id, swaps the color or sprite, and fires onDownEvent at the end of the frame. In slide
 * mode, a drag moves the slide bar vertically within 0–356, and release fires onSlideEvent above
 * 180 or onUpEvent otherwise. Reset runs on release and on disable: it clears the pointer,
 * restores the up look and animates the bar home. SlideOn and SlideOff switch slide mode together
 * with the arrow, the glow and the base image.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Image targetImage;

    public Image targetSlideImage;

    public Image swipeImage;
    public Image glowImage;

    /// <summary>
    /// -99 means no pointer is held. With multi-touch off, drag and release answer only the pointer
    /// stored here, and new presses are ignored until Reset restores -99.
    /// </summary>
    private int pointerId = -99;

    public ButtonType type;
    /// <summary>
    /// In Color mode, the down tint of 0.3 per channel at full alpha darkens the image while
    /// pressed; the white up color restores it.
    /// </summary>
    public Color onDownColor = new Color(0.3f, 0.3f, 0.3f, 1f);
    public Color onUpColor = Color.white;


	public bool isButtonBlock;
	public bool isMultiTouchActive;


	public Sprite onDownSprite;
	public Sprite onUpSprite;

    public bool isSlideSkill;

    [SerializeField] private RectTransform slideRectransform;

    [SerializeField] private UnityEvent onDownEvent;
    [SerializeField] private UnityEvent onUpEvent;
    [SerializeField] private UnityEvent onSlideEvent;

    private Vector3 startPos;

    private RectTransform myRectTransform;
    private Canvas myCanvas;

    public GameObject slideArrowImage;

    private Sprite myOriginalSprite;

    [SerializeField] private Sprite slideImageSprite;

    void Awake()
    {
        if (targetImage == null)
			targetImage = GetComponent<Image>();

		myRectTransform = transform as RectTransform;
		startPos = myRectTransform.anchoredPosition3D;
		// The nearest parent canvas; its render mode decides which camera GetLocalAnchoredPos
		// passes.
		myCanvas = GetComponentInParent<Canvas>();

        myOriginalSprite = targetImage.sprite;
    }

    private void Start()
    {
        // Every button starts outside slide mode, with the base image shown and the arrow and glow
        // hidden.
        SlideOff();
    }


	public void OnPointerDown(PointerEventData eventData)
	{
		if(isMultiTouchActive==false)
		{
			if(pointerId != -99)
			{
				return;
			}
		}
        

		// A blocked press returns before pointerId is stored. With multi-touch off, that pointer's
		// drags and releases are then ignored as well.
		if(isButtonBlock)
		return;

		// The coroutine waits until the end of the frame, so onDownEvent listeners run after this
		// handler's visual changes.
		StartCoroutine(OnPointerDownInvokeCorou());

		pointerId = eventData.pointerId;
		switch(type)
		{
			case ButtonType.Color:
				targetImage.color = onDownColor;

                if (targetSlideImage)
                {
                    targetSlideImage.color = onDownColor;
                }

				break;
			case ButtonType.Sprite:
				targetImage.sprite = onDownSprite;
			break;
		}

        if (slideRectransform != null)
        {
            // A bar left above 250 from the last release is still springing back: its tweens are
            // stopped and it is snapped back to the bottom, at scale 1, before a new press.
            if(slideRectransform.anchoredPosition3D.y > 250)
            {
                slideRectransform.DOKill();
                slideRectransform.localScale = Vector3.one;
                slideRectransform.anchoredPosition3D = Vector3.zero;
            }
        }
	}

    IEnumerator OnPointerDownInvokeCorou()
    {
        yield return new WaitForEndOfFrame();
        onDownEvent.Invoke();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMultiTouchActive == false)
        {
            if (pointerId != eventData.pointerId)
            {
                return;
            }
        }
        

		// Drag moves the bar only in slide mode; otherwise the press behaves as a plain button.
		if(!isSlideSkill)
			return;
       
		Vector2 piv = slideRectransform.anchoredPosition;
		// The pointer's y in this button's local space becomes the bar's anchored y, clamped to
		// 0–356. A pointer 400 above the pivot gives 356, and one below the pivot gives 0.
		piv.y = GetLocalAnchoredPos(eventData.position).y;
		piv.y = Mathf.Clamp(piv.y, 0f, 356f);

		slideRectransform.anchoredPosition = piv;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(isMultiTouchActive == false)
        {
            if (pointerId != eventData.pointerId)
            {
                return;
            }
        }
        
       


        if (isSlideSkill)
        {
            // A bar at y 200 fires onSlideEvent and one at 150 fires onUpEvent; exactly 180 counts
            // as a plain release.
            if (slideRectransform.anchoredPosition3D.y > 180)
            {
                onSlideEvent.Invoke();
            }
            else
            {
                onUpEvent.Invoke();
            }
        }
        else
        {
            onUpEvent.Invoke();
        }
       
        // Reset runs after the event, so listeners still see the bar at its release position.
        Reset();
    }


    /// <summary>
    /// Resetting on disable keeps a button hidden mid-press from staying tinted or holding its
    /// pointer id.
    /// </summary>
    void OnDisable()
	{
		Reset();
	}

	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is added or reset.
	/// </summary>
	void Reset()
	{
		pointerId = -99;
		switch(type)
		{
			case ButtonType.Color:
				targetImage.color = onUpColor;

                if (targetSlideImage)
                {
                    targetSlideImage.color = onUpColor;
                }

				break;
			case ButtonType.Sprite:
				targetImage.sprite = onUpSprite;
			break;
		}

        if (slideRectransform != null)
        {
            // A bar above 250 is pushed to the top (356) and scaled to 1.15 in 0.15 s, held for
            // 0.4 s, then returned to 0 at scale 1. Lower bars slide straight back to 0 in 0.2 s.
            // SetUpdate(true) makes all of these ignore Time.timeScale.
            if (slideRectransform.anchoredPosition3D.y > 250)
            {
                slideRectransform.DOAnchorPosY(356, 0.15f).SetUpdate(true).OnComplete(() =>
                {
                    slideRectransform.DOAnchorPosY(0, 0.15f).SetUpdate(true).SetDelay(0.4f);
                });

                slideRectransform.DOScale(1.15f, 0.15f).SetUpdate(true).OnComplete(() =>
                {
                    slideRectransform.DOScale(1, 0.15f).SetUpdate(true).SetDelay(0.4f);
                });
            }
            else
            {
                slideRectransform.DOAnchorPosY(0, 0.2f).SetUpdate(true);
            }           
        }
    }

    /// <summary>
    /// Requires targetSlideImage to be assigned; the sprite is also kept in slideImageSprite.
    /// </summary>
    public void SetSlideSprite(Sprite sprite)
    {
        slideImageSprite = sprite;

        targetSlideImage.sprite = slideImageSprite;
    }
    /// <summary>
    /// Converts a screen point to this button's local rect space. Overlay canvases need a null
    /// camera, while other modes use the canvas camera. A point that can't be mapped yields (0,0),
    /// which the drag clamp turns into bar height 0.
    /// </summary>
    private Vector2 GetLocalAnchoredPos(Vector2 screenPos)
	{
		Vector2 localPoint;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(myRectTransform, screenPos,
			(myCanvas.renderMode == RenderMode.ScreenSpaceOverlay) ? null : myCanvas.worldCamera,
			out localPoint))
		{
			return localPoint;
		}

        return Vector2.zero;
	}

    /// <summary>
    /// Slide mode hides the base image, shows the arrow, and makes the glow fully opaque while
    /// keeping its RGB.
    /// </summary>
    public void SlideOn()
    {
        isSlideSkill = true;

        if (slideArrowImage)
        {
            slideArrowImage.SetActive(true);
        }

        ButtonSpriteSlide();

        if (glowImage)
        {
            Color col = glowImage.color;
            col.a = 1;
            glowImage.color = col;
        }
    }

    public void SlideOff()
    {
        isSlideSkill = false;

        if (slideArrowImage)
        {
            slideArrowImage.SetActive(false);
        }

        if (glowImage)
        {
            Color col = glowImage.color;
            col.a = 0;
            glowImage.color = col;
        }

        ButtonSpriteOriginal();
    }

    /// <summary>
    /// These toggle the whole targetImage GameObject, not just its sprite.
    /// </summary>
    public void ButtonSpriteOriginal()
    {
        targetImage.gameObject.SetActive(true);
    }

    public void ButtonSpriteSlide()
    {
        targetImage.gameObject.SetActive(false);
    }

    public void SetSlideBarSprite(Sprite sprite)
    {
        if (swipeImage != null)
        {
            swipeImage.sprite = sprite;
        }
    }

    /// <summary>
    /// Only RGB is taken from color; each image keeps its own alpha, so a glow at alpha 0 stays
    /// invisible while retinted.
    /// </summary>
    public void SetSlideColor(Color color)
    {
        Color realColor = color;
        if (swipeImage != null)
        {
            realColor.a = swipeImage.color.a;
            swipeImage.color = realColor;
        }
    
        if( glowImage != null)
        {
            realColor.a = glowImage.color.a;
            glowImage.color = realColor;
        }
    }

    /// <summary>
    /// ratio is Image.fillAmount, from 0 (empty) to 1 (full); it only affects display when the
    /// image type is Filled.
    /// </summary>
    public void SlideFillAmount(float ratio)
    {
        targetSlideImage.fillAmount = ratio;
    }

}
