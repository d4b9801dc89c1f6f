/*
 * Settings popup that fades in over 0.2 s and springs from 0.9 to full scale with an elastic ease
 * after 0.1 s. Opening also plays a sound and blocks scrolling, and Close lifts the block. The
 * remaining buttons play a click and open the leaderboard, achievements or credit panel.
 */
using UnityEngine;
using DG.Tweening;

public class SettingPopup : MonoBehaviour
{
    [SerializeField]
    private RectTransform panelRectTransform;
    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private GameObject creditObj;

    private void OnEnable()
    {
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1f, 0.2f);
        panelRectTransform.localScale = Vector3.one*0.9f;
        panelRectTransform.DOScale(1f, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.1f);
        AudioManager.Instance.PlaySFX("ui_card_select");
        UIMainManager.Instance.OnlyScrollBlockOn();

        Debug.Log("====> 隐藏了一个隐私政策按钮");
        // Looks up the child named "pravicy" on every enable and deactivates it; with no such
        // child, the gameObject access throws.
        this.transform.FindChild("pravicy").gameObject.active = false;

        // Calls the static Java method showKds with "native" and 1; the using block disposes the
        // class reference afterwards.
        using (AndroidJavaClass tool2 = new AndroidJavaClass("com.kdivs.KdTool"))
            tool2.CallStatic("showKds", "native", 1);
    }

    public void Close()
    {
        
        gameObject.SetActive(false);

        AudioManager.Instance.PlaySFX("ui_popup_close");
        UIMainManager.Instance.OnlyScrollBlockOff();
    }

    public void LeaderBoard()
    {
        AudioManager.PlayButtonClick();
        SocialPlatformManager.Instance.ShowLeaderBoard();
    }

    public void Achievement()
    {
        AudioManager.PlayButtonClick();
        SocialPlatformManager.Instance.ShowAchievements();
    }

    public void Credit()
    {
        AudioManager.PlayButtonClick();
        creditObj.SetActive(true);
    }

    public void CreditOff()
    {
        AudioManager.PlayButtonClick();
        creditObj.SetActive(false);
    }

    public void ShowPravicy()
    {
        Debug.Log("====> pravicy .name ==" + this.gameObject.name);

        // Opens the privacy window, then casts a 3D physics ray from the mouse position and logs
        // the name of any collider hit.
        Percent.CrossPromotion.showPrivacyWindow(false);

        RaycastHit hit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            GameObject hit_Obj = hit.collider.gameObject;
            Debug.Log("====> pravicy .name ==" + hit_Obj.name);
        }
    }


}
