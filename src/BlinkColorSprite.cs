using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SpriteRenderer variant; it always uses scaled time, so it freezes while timeScale is 0.
/// </summary>
public class BlinkColorSprite : MonoBehaviour
{
    public float blinkIntervalTime = 0.2f;  //전체 깜박거리는 시간
    public float blinkStopTime = 0.05f; //안보이는 시간

    private SpriteRenderer mySprite;
    private float blinkTotalTime; //깜빡이는데 걸리는 총 시간

    public Color originalColor = Color.white; //기본 m컬러
    public Color targetColor = Color.red;
    private bool visibleOn = false;

    void Awake()
    {
        mySprite = GetComponent<SpriteRenderer>();

        if (mySprite == null)
        {
            mySprite = GetComponentInChildren<SpriteRenderer>();
        }
    }

    void OnEnable()
    {
        StartCoroutine("BlinkCoroutine");
    }

    void OnDisable()
    {
        StopCoroutine("BlinkCoroutine");
    }

    IEnumerator BlinkCoroutine()
    {
        Color newColor = Color.white;
        // Cached once and reused for every hold.
        WaitForSeconds t = new WaitForSeconds(blinkStopTime);

        if (mySprite != null)
        {
            newColor = mySprite.color;
        }

        while (true)
        {
            blinkTotalTime += Time.deltaTime; //깜박거려야하는 총 시간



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

            // With the defaults, each half cycle fades between white and red over 0.2 s, then
            // holds for 0.05 s.
            newColor = Color.Lerp(b, a, t1);

            if(mySprite != null)
            {
                mySprite.color = newColor;
            }

            if (blinkTotalTime >= blinkIntervalTime)
            {
                blinkTotalTime = 0; //0으로 만드는 이유 : 다음 보였다가 안보였다하는 시간을 측정하기위해서
                visibleOn = !visibleOn; //보였다안보였다 반복시키기


                yield return t; // 위에서 구한 금방 사라져야하는 시간을 넣어서 보이던걸 보이지 않도록 만들기.

            }

            yield return null; //걍 null 붙여서 1프레임 스킵하는것

        }
    }
}
