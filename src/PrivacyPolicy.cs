/*
 * Opens a fixed web address through Application.OpenURL whenever OpenPolicy is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicy : MonoBehaviour {
    public void OpenPolicy() {
        Application.OpenURL("http://studio.example/privacyPolicy");
    }
}
