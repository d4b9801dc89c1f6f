using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Fades a CanvasGroup's alpha back and forth between originalAlpha and targetAlpha, holding for
/// blinkStopTime at each end.
/// </summary>
public class BlinkAlphaCanvas : MonoBehaviour 
{ 
    public float blinkIntervalTime = 0.7f;  //전체 깜박거리는 시간
    public float blinkStopTime = 0.2f; //안보이는 시간

    private CanvasGroup canvasGroup;
    private float blinkTotalTime; //깜빡이는데 걸리는 총 시간

    public bool isUnScaledTime = true; //타임을 언스케일할것이냐
    [Range(0.0F, 1.0F)]
    public float targetAlpha;
    private bool visibleOn = false;

    [Range(0.0F, 1.0F)]
    public float originalAlpha = 1; //기본알파값 , 1이면 100%

    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if (canvasGroup == null)
        {
            // Falls back to a child CanvasGroup; with none, the loop still runs but writes
            // nothing.
            canvasGroup = GetComponentInChildren<CanvasGroup>();
        }
    }

    void OnEnable()
    {
        // Disabling the component alone does not stop the coroutine, so the old one is stopped
        // before a new one starts.
        StopCoroutine("BlinkCoroutine");
        StartCoroutine("BlinkCoroutine");
    }

    IEnumerator BlinkCoroutine()
    {
        float newAlpha = canvasGroup.alpha;
        // Typed as object so a single yield works for both the scaled and unscaled wait.
        object t = null;
       
        if (isUnScaledTime)
        {
            // The wait is built once, so changing blinkStopTime later has no effect until the next
            // enable.
            t = new WaitForSecondsRealtime(blinkStopTime);
        }
        else
        {
            t = new WaitForSeconds(blinkStopTime);
        }
        while (true)
        {
            if (isUnScaledTime)
            {
                blinkTotalTime += Time.unscaledDeltaTime; //깜박거려야하는 총 시간
            }
            else
            {
                blinkTotalTime += Time.deltaTime;
            }

            // Clamped so a long frame cannot push the lerp past its end value.
            float t1 = Mathf.Clamp01(blinkTotalTime / blinkIntervalTime);

            float a, b;

            if (visibleOn == false)
            {
                a = originalAlpha;
                b = targetAlpha;
            }
            else
            {
                a = targetAlpha;
                b = originalAlpha;
            }

            // Starting with visibleOn false, the lerp runs from targetAlpha to originalAlpha; with
            // 0.7 s intervals, 0.35 s in gives the midpoint.
            newAlpha = Mathf.Lerp(b, a, t1);

            if (canvasGroup != null)
            {
                canvasGroup.alpha = newAlpha;
            }

            // After each full interval the direction flips and the fade holds at its end value for
            // blinkStopTime.
            if (blinkTotalTime >= blinkIntervalTime)
            {
                blinkTotalTime = 0; //0으로 만드는 이유 : 다음 보였다가 안보였다하는 시간을 측정하기위해서
                visibleOn = !visibleOn; //말그대로 보였다안보였다 반복시키기
                                        //시간이 객체에 따라 다를수있으니 (wait for seconds, waitforseconds ) real realtime으로
                                        //쪼개서 이렇게 넣었지..
                yield return t; // 두개의 다른 방식으로 시간을 측정하는 코드를 만들필요 없이. 
                                //object를 이용해서 코드정리를 한번에 해버리자
            }

            yield return null; //걍 null 붙여서 1프레임 스킵하는것
              
        }
    }

    /// <summary>
    /// Named Reset, Unity also calls this when the component is reset in the editor.
    /// </summary>
    public void Reset()
    {
        if (this.canvasGroup != null)
        {
            this.canvasGroup.alpha = originalAlpha;
        }
    }
}
