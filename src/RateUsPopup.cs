/*
 * Popup that turns itself off as soon as it is enabled. Its buttons open the store link or close
 * it with a click sound.
 */
using UnityEngine;

public class RateUsPopup : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Transform popupTrans;

    private void OnEnable()
    {
        Debug.Log("====> 隐藏评论框");
        this.gameObject.active = false;
    }
    public void RateUsYes()
    {
        Application.OpenURL(Constant.Get.AppStoreLink);
        RateUsClose();

    }

    public void RateUsClose()
    {
        gameObject.SetActive(false);
        AudioManager.PlayButtonClick();
    }

}
