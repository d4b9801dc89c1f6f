/*
 * Tracks one UI pointer on this object and sums its vertical drag into distY while it is held. The
 * first press claims its pointer and ignores other pointers until that one is released. Release
 * clears the state one frame later, disabling clears it at once, and both reset a child
 * ScrollRectUILimit and ask UIMainManager to lift its scroll block.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchCheck : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{

    public float distY = 0;
    /// <summary>
    /// -99 marks that no pointer is claimed.
    /// </summary>
    private int pointerID = -99;
    public bool isNowTouching { get; private set; }
    public void OnDrag(PointerEventData eventData)
    {
        if (pointerID != eventData.pointerId)
            return;
        distY += eventData.delta.y;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A second finger is ignored while one is already tracked.
        if (pointerID != -99)
            return;
        distY = 0;
        pointerID = eventData.pointerId;
        isNowTouching = true;

        //scrollUI 막기
        ScrollRectUILimit ui = GetComponentInChildren<ScrollRectUILimit>();
        if (ui != null)
            ui.dist = 0;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (pointerID != eventData.pointerId)
            return;
        Reset();
    }

    private void OnDisable()
    {
        isNowTouching = false;
        pointerID = -99;

        UIMainManager.Instance.OnlyScrollBlockOff();
        ScrollRectUILimit ui = GetComponentInChildren<ScrollRectUILimit>();
        if (ui != null)
            ui.Reset();
        distY = 0;
    }

    void Reset()
    {
        StartCoroutine(ResetNextFrame());
    }
    IEnumerator ResetNextFrame()
    {
        // Waiting a frame keeps isNowTouching true through the release frame, so code polling it
        // that frame still sees the touch.
        yield return null;

        isNowTouching = false;
        pointerID = -99;
        UIMainManager.Instance.OnlyScrollBlockOff();
        UIMainManager.Instance.fastDragBlock = false;

        ScrollRectUILimit ui = GetComponentInChildren<ScrollRectUILimit>();
        if (ui != null)
            ui.Reset();
        distY = 0;
    }

}
