/*
 * Keeps one persistent instance that exposes editor-set easing curves through static Instance; any
 * later copy, such as one from a reloaded scene, destroys its own GameObject.
 */
using UnityEngine;

public class MyAnimationCurve : MonoBehaviour
{
    public static MyAnimationCurve Instance;

    public AnimationCurve outQuad;  //out,quad
    public AnimationCurve inQuad;
    public AnimationCurve outBack;
    public AnimationCurve inBack;
    public AnimationCurve myCustomize;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
