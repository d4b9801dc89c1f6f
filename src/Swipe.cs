using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Turns one pointer's quick movement into a single swipe event in one of four directions. A press
/// records its start point, and drags update the latest point. The gesture is judged once, either
/// at release within 0.1 s or at the 0.1 s mark in Update, whichever comes first. After that the
/// state resets, so further drag or release events from that press are ignored.
/// </summary>
public class Swipe : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    Vector3 touchDown;
    Vector3 lastTouchPos;
    public UnityEvent swipeLeft;
    public UnityEvent swipeRight;
    public UnityEvent swipeUp;
    public UnityEvent swipeDown;

    /// <summary>
    /// -99 means no press is being tracked. A second pointer is ignored while one is active.
    /// </summary>
    int pointerId = -99;

    float limitTime = 0.1f;
    float totalTime;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (pointerId != -99)
            return;

        pointerId = eventData.pointerId;
        touchDown = eventData.position;
        lastTouchPos = touchDown;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (pointerId != eventData.pointerId)
            return;

        lastTouchPos = eventData.position;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (pointerId != eventData.pointerId)
            return;

        lastTouchPos = eventData.position;

        if (totalTime < limitTime)
            SwipeInvoke();

        Reset();

    }

    void Reset()
    {
        pointerId = -99;
        totalTime = 0;
    }

    private void Update()
    {
        if (pointerId == -99)
            return;

        totalTime += Time.deltaTime;
        if (totalTime >= limitTime)
        {
            SwipeInvoke();
            Reset();
        }
    }

    void SwipeInvoke()
    {
        Vector3 dis = lastTouchPos - touchDown;

        bool isHorizontal = Mathf.Abs(dis.x) > Mathf.Abs(dis.y);

        // Only the dominant axis counts, and it must move at least 110 units. For example, a
        // movement of (150, -40) is horizontal and fires swipeRight. When |x| equals |y|, the
        // gesture is treated as vertical.
        float standard = isHorizontal ? Mathf.Abs(dis.x) : Mathf.Abs(dis.y);

        if (standard < 110)
            return;

        if (isHorizontal)
        {
            if (dis.x < 0)
                swipeLeft.Invoke();
            else
                swipeRight.Invoke();
        }
        else
        {
            if (dis.y < 0)
                swipeDown.Invoke();
            else
                swipeUp.Invoke();
        }
    }

}
