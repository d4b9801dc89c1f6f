/*
 * Stores the most recently awakened instance in a static Instance field. SendEvent builds appName
 * followed by the event name in a reused StringBuilder, and JsEval strips backslashes from a
 * string passed by ref.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;

public class Startup : MonoBehaviour
{
    public static Startup Instance;

    bool tokenSent = false;
    Dictionary<string, string> purchaseEvent = new Dictionary<string, string>();
    StringBuilder sb = new StringBuilder();

    #region DatailLog Feature

    string appName = "RoyalBlade_";

    #endregion DatailLog Feature

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
    }

    /// <summary>
    /// Each removal shifts the next character into index i, which the loop then steps past, so two
    /// adjacent backslashes leave one behind.
    /// </summary>
    void JsEval(ref string json)
    {
        for (int i = 0; i < json.Length; i++)
        {
            if (string.Equals("\\", json[i].ToString()))
            {
                json = json.Remove(i, 1);
            }
        }
    }

    #region DetailLog

    public void SendEvent(string eventName)
    {
        // Setting Length to 0 clears the shared builder, so each call starts empty.
        sb.Length = 0;
        sb.Append(appName);
        sb.Append(eventName);
    }

    #endregion DetailLog
}
