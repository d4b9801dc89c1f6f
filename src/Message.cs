/*
 * Sets a Text's message and switches it to the current language's font, using this object's own
 * Text when none was assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message : MonoBehaviour
{
    [SerializeField]
    private Text myText;

    private void Awake()
    {
        if (myText==null)
        {
            myText = GetComponent<Text>();
        }
    }

    public void SetText(string msg)
    {
        myText.text = msg;
        myText.font = LanguageManager.instance.getLanguageFont();
    }
}
