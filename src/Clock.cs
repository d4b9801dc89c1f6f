/*
 * Points three analog clock hands at the device's local time. OnEnable sets all three at once.
 * LateUpdate re-rotates a hand only when its second, minute or hour value differs from the one
 * stored on the previous frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class Clock : MonoBehaviour
{
    [SerializeField]
    private Transform hourTrans;

    [SerializeField]
    private Transform minuteTrans;

    [SerializeField]
    private Transform secondsTrans;


    private int prevSec;
    private int prevMinute;
    private int prevHour;

    void OnEnable()
    {
        System.DateTime now = DateTime.Now;

        int minute = now.Minute;
        int sec = now.Second;
        prevSec = sec;
        int hour = now.Hour;

        // The hour hand moves in whole-hour steps of 30° with no minute offset. Hour 15 gives
        // 450°, which Quaternion.Euler treats the same as 90°.
        float degreesPerHour = 360f / 12f;

        float degreesPerMinute = 360f / 60f;
        float secondsValue = degreesPerMinute * sec;

        float hourFloatValue = degreesPerHour * hour;

        float minuteValue = degreesPerMinute * minute;

        // Angles are negated because a positive Z rotation turns counterclockwise, so a growing
        // time value turns the hand clockwise instead; minute 15 gives -90°.
        minuteTrans.localRotation = Quaternion.Euler(0, 0, -minuteValue);
        secondsTrans.localRotation = Quaternion.Euler(0, 0, -secondsValue);
        hourTrans.localRotation = Quaternion.Euler(0, 0, -hourFloatValue);
    }

    void LateUpdate()
    {
        System.DateTime now = DateTime.Now;

        // Seconds advance in 6° steps, so second 7 yields 42°.
        if (prevSec != now.Second)
        {
            float degreesPerMinute = 360f / 60f;
            float secondsValue = degreesPerMinute * now.Second;
            secondsTrans.localRotation = Quaternion.Euler(0, 0, -secondsValue);
        }

        if (prevMinute != now.Minute)
        {
            float degreesPerMinute = 360f / 60f;
            float minuteValue = degreesPerMinute * now.Minute;
            minuteTrans.localRotation = Quaternion.Euler(0, 0, -minuteValue);
        }

        if (prevHour != now.Hour)
        {
            float degreesPerHour = 360f / 12f;
            float hourFloatValue = degreesPerHour * now.Hour;
            hourTrans.localRotation = Quaternion.Euler(0, 0, -hourFloatValue);
        }

        // These are stored after the checks so the next frame compares against this frame's time.
        // OnEnable does not set prevMinute and prevHour, so on the first frame those hands may be
        // rotated again to the same angle.
        prevSec = now.Second;
        prevMinute = now.Minute;
        prevHour = now.Hour;
    }
}
