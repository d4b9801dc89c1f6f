/*
 * Watches a scroll page while the nearest parent TouchCheck reports a touch, adding vertical
 * movement into dist. Once the touch's distY reaches 2 in size, it sets UIMainManager's fast-drag
 * block and keeps the event system enabled. When the touch ends, Reset runs 0.3 s later to lift
 * the block, and disabling cancels a pending Reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectUILimit : MonoBehaviour
{
    private float coolTime = 0.1f;
    private Vector3 prevPos = Vector3.zero;
    [HideInInspector]
    public RectTransform rectTransform;
    [HideInInspector]
    public float dist = 0;
    private float startPosX;
    private TouchCheck myTouchCheck;
    private float totalTime = 0;
    private int pointerID = -99;
    
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        myTouchCheck = GetComponentInParent<TouchCheck>();
    }
    private void Start()
    {
        startPosX = transform.position.x;
    }

    private void LateUpdate()
    {
        Vector3 pos = transform.position;
        // Everything is skipped, including the prevPos update, unless world x is within 0.01 of
        // zero.
        if (Mathf.Abs(pos.x) > 0.01f)
        {
            return;
        }



        if (myTouchCheck.isNowTouching)
        {
            // Sums the distance moved since last frame in either direction, so scrolling 10 up and
            // 10 down adds 20.
            dist += Mathf.Abs(rectTransform.anchoredPosition3D.y - prevPos.y);

            if (Mathf.Abs(myTouchCheck.distY)>=2)
            {
                UIMainManager.Instance.fastDragBlock = true;
                UIMainManager.Instance.OnlyScrollBlockOn();
                if (!UIMainManager.Instance.eventSystem.enabled)
                {
                    UIMainManager.Instance.eventSystem.enabled = true;
                }
            }
        }
        else
        {
            // The IsInvoking check keeps a single pending Reset instead of queuing a new one every
            // untouched frame.
            if (!IsInvoking("Reset"))
            {
                Invoke("Reset", 0.3f);
            }
            dist = 0;
        }

        // Stored last so the next frame measures only its own movement.
        prevPos = rectTransform.anchoredPosition3D;
    }

    private void OnDisable()
    {
        if (IsInvoking("Reset"))
        {
            CancelInvoke("Reset");
        }

    }

    public void Reset()
    {
        UIMainManager.Instance.fastDragBlock = false;
        dist = 0;
        UIMainManager.Instance.OnlyScrollBlockReset();
    }

}
