using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//BlinkColor 의 Image 버전

public class BlinkColorImage : MonoBehaviour
{
    /// <summary>
    /// Image variant of the blink: lerps Image.color between originalColor and targetColor.
    /// </summary>
    public float blinkIntervalTime = 0.7f;  //전체 깜박거리는 시간
    public float blinkStopTime = 0.2f; //안보이는 시간

    private Image myImage;
    private float blinkTotalTime; //깜빡이는데 걸리는 총 시간

    public Color originalColor = Color.white; //기본 m컬러
    public Color targetColor = Color.white;
    public bool isUnScaledTime = true; //타임을 언스케일할것이냐
    private bool visibleOn = false;

    void Awake()
    {
        myImage = GetComponent<Image>();

        if (myImage == null)
        {
            myImage = GetComponentInChildren<Image>();
        }
    }

    void OnEnable()
    {
        StartCoroutine("BlinkCoroutine");
    }
    
    void OnDisable()
    {
        // Stopping by name only works because it was also started by the string name.
        StopCoroutine("BlinkCoroutine");
    }
 
    IEnumerator BlinkCoroutine()
    {
        Color newColor = Color.white;

        object t = null;
        if (isUnScaledTime)
        {
            // Built once per coroutine start, so blinkStopTime and the time mode are read only at
            // enable.
            t = new WaitForSecondsRealtime(blinkStopTime);
        }
        else
        {
            t = new WaitForSeconds(blinkStopTime);
        }

        if (myImage != null)
        {
            newColor = myImage.color;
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

            // For example, with a 0.7 s interval, a total of 0.35 s gives t1 = 0.5, halfway
            // between the colours.
            float t1 = Mathf.Clamp01(blinkTotalTime / blinkIntervalTime);

            //true일때는 껏다켜져야하니까 visible on
            //Color.Lerp() 컬러보간함수

            Color a, b;

            if (visibleOn == false)
            {
                a = originalColor;
                b = targetColor;
            }
            else
            {
                a = targetColor;
                b = originalColor;
            }

            newColor = Color.Lerp(b, a, t1);

            if (myImage != null)
            {
                myImage.color = newColor;
            }

            // Each half cycle lasts blinkIntervalTime plus blinkStopTime plus one frame.
            if (blinkTotalTime >= blinkIntervalTime)
            {
                blinkTotalTime = 0; //0으로 만드는 이유 : 다음 보였다가 안보였다하는 시간을 측정하기위해서
                visibleOn = !visibleOn; //보였다안보였다 반복시키기
                                        //시간이 객체에 따라 다를수있으니 (wait for seconds, waitforseconds ) real realtime으로
                                        //쪼개서 이렇게 넣었지..
                if (isUnScaledTime)
                {
                    yield return t as WaitForSecondsRealtime;
                }
                else
                {
                    yield return t as WaitForSeconds;
                }
            }

            yield return null; //걍 null 붙여서 1프레임 스킵하는것

        }
    }
}
