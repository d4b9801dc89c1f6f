/*
 * Builds colors from 0–255 channel values, blends along a list of colors by one 0–1 parameter, and
 * maps the C, B, A and S tiers to fixed colors, with any other value white.
 */
using UnityEngine;

public static class myColor
{
    /// <summary>
    /// 0.0039 approximates 1/255, so a channel of 255 gives 0.9945 rather than exactly 1.
    /// </summary>
    const float multiple = 0.0039f;

    public static Color GetColor(int r, int g, int b, int a = 255)
    {
        return new Color(r * multiple, g * multiple, b * multiple, a * multiple);
    }

    public static Color LerpArray(float t, params Color[] colorArr)
    {
        int len = colorArr.Length;
        t = Mathf.Clamp01(t);

        Color rtn = Color.white;


        if (len >= 2)
        {
            // tLength is the span of t per segment between adjacent colors; with 3 colors it is
            // 0.5, and t = 0.75 gives idx 1 and t2 0.5, halfway from the second color to the
            // third.
            float tLength = 1.0f / (len - 1);
            float tt = t % tLength; //나머지 
            float t2 = tt / tLength;
            int idx = 0;

            if (t > 0 && t < 1)
            {
                idx = (int)(t / tLength); //이동해야할 위치 
            }
            else
            {
                // The ends return the first or last color directly, which also keeps t = 1 from
                // giving an idx past the last segment.
                if (t >= 1)
                {
                    rtn = colorArr[len - 1];
                    return rtn;
                }
                else if (t <= 0)
                {
                    rtn = colorArr[0];
                    return rtn;
                }
            }

            if (idx + 1 < len && idx >= 0)
            {
                rtn = Color.Lerp(colorArr[idx], colorArr[idx + 1], t2);
            }

            return rtn;
        }
        else
        {
            Debug.Log("카나라즈!! 2개 이상의 컬러배열");
            return Color.white;
        }


    }



    public static Color GetObjectTierColor(EObjectClass tier)
    {
        Color rtn = Color.white;

        switch (tier)
        {
            case EObjectClass.C:
                rtn = new Color(0.756f, 0.756f, 0.756f);
                break;

            case EObjectClass.B:
                rtn = new Color(0.388f, 0.521f, 0.388f);
                break;

            case EObjectClass.A:
                rtn = new Color(0.596f, 0.560f, 0.415f);
                break;

            case EObjectClass.S:
                rtn = new Color(0.611f, 0.380f, 0.380f);
                break;
        }

        return rtn;
    }

}
