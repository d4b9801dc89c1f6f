using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//BlinkColor 의 Text 버전 , 기본 작업용 , 이 코드는 마지막에
//targetColor를 originalColor 보다 alpha min값을 적당히주는 그런코드임 


public class BlinkColorText: MonoBehaviour
{
    public float blinkIntervalTime = 0.7f;  //전체 깜박거리는 시간
    public float blinkStopTime = 0.2f; //안보이는 시간

    /// <summary>
    /// Text variant; when an Outline exists on this object, its alpha follows the text's alpha.
    /// </summary>
    private Text myText;
    private UnityEngine.UI.Outline outline;

    private float blinkTotalTime; //깜빡이는데 걸리는 총 시간

    public Color originalColor = Color.white; //기본 m컬러
    public Color targetColor = Color.white;
    public bool isUnScaledTime = true; //타임을 언스케일할것이냐
    private bool visibleOn = false;

    void Awake()
    {
        myText = GetComponent<Text>();

        if (myText == null)
        {
            myText = GetComponentInChildren<Text>();
        }

        outline = GetComponent<UnityEngine.UI.Outline>();
    }

    void OnEnable()
    {
        // There is no OnDisable stop, but Unity stops a disabled object's coroutines anyway, and
        // blinkTotalTime and visibleOn carry over to the next enable.
        StartCoroutine("BlinkCoroutine");
    }

    IEnumerator BlinkCoroutine()
    {
        Color newColor = Color.white;
        object t = null;

        if (myText != null)
        {
            newColor = myText.color;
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

            if (myText != null)
            {
                myText.color = newColor;
            }

            if(outline) //아웃라인이 있다면 알파값 조절
            {
                Color c = outline.effectColor;
                // Only alpha is copied, so the outline keeps its own colour.
                c.a = newColor.a;
                outline.effectColor = c;
            }

            if (blinkTotalTime >= blinkIntervalTime)
            {
                blinkTotalTime = 0; //0으로 만드는 이유 : 다음 보였다가 안보였다하는 시간을 측정하기위해서
                visibleOn = !visibleOn; //보였다안보였다 반복시키기
                                        //시간이 객체에 따라 다를수있으니 (wait for seconds, waitforseconds ) real realtime으로
                                        //쪼개서 이렇게 넣었지..

                if (isUnScaledTime)
                {
                    // The wait is created anew on each hold, so blinkStopTime changes take effect
                    // right away.
                    t = new WaitForSecondsRealtime(blinkStopTime);
                    yield return t;
                }
                else
                {
                    t = new WaitForSeconds(blinkStopTime);
                    yield return t;
                }
                
            }

            yield return null; //걍 null 붙여서 1프레임 스킵하는것

        }
    }

    public void Reset()
    {
        if(this.myText != null)
        {
            this.myText.color = originalColor;
        }
        if(outline)
        {
            Color c = outline.effectColor;
            // Reads myText without a null check, so an Outline with no Text would throw here.
            c.a = myText.color.a;
            outline.effectColor = c;
        }
    }

    /// <summary>
    /// Halts the blink and restores originalColor, along with the matching outline alpha.
    /// </summary>
    public void Stop()
    {
        this.StopAllCoroutines();
        this.Reset();
    }
}
