/*
 * Drives a stage-selection popup. On enable it marks each stage button as active or locked, plays
 * a short fade-and-scale entrance, and registers Close as the main UI's back action. Picking a
 * stage stores its number on the player data and then asks for the game scene. Close hides the
 * popup and clears the back action.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameStartPopup : MonoBehaviour
{
    [SerializeField] private RectTransform gameStartPopupTrans;
    [SerializeField] private CanvasGroup canvasGroup;

    [SerializeField] private GameObject[] activeBtnObjs;
    [SerializeField] private GameObject[] inActiveBtnObjs;

    private void Awake()
    {
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
    }

    void OnEnable()
    {
        Refresh();

        // Alpha and scale are reset before tweening, so the entrance replays on every enable, not
        // just the first.
        if (canvasGroup)
        {
            canvasGroup.alpha = 0f;
        }
        if (canvasGroup)
        {
            canvasGroup.DOFade(1f, 0.15f);
        }
        if (gameStartPopupTrans)
        {
            gameStartPopupTrans.localScale = Vector3.one * 0.9f;
        }
        if (gameStartPopupTrans)
        {
            gameStartPopupTrans.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
        }
        AudioManager.Instance.PlaySFX("ui_card_select");

        UIMainManager.Instance.backButtonAction = Close;
    }

    public void Close()
    {
        gameObject.SetActive(false);
        AudioManager.Instance.PlaySFX("ui_popup_close");
        UIMainManager.Instance.backButtonAction = null;
    }

    void Refresh()
    {
        // Button index i stands for stage i+1, and inActiveBtnObjs must be at least as long as
        // activeBtnObjs. Example: if stage 1 is cleared, index 0 shows its active object and hides
        // its locked one.
        for (int i = 0; i < activeBtnObjs.Length; i++)
        {
            if (PlayerInfo.Instance.IsClearStage(i+1))
            {
                inActiveBtnObjs[i].SetActive(false);
                activeBtnObjs[i].SetActive(true);
            }
            else
            {
                inActiveBtnObjs[i].SetActive(true);
                activeBtnObjs[i].SetActive(false);
            }
        }
    }

   public void SetStage(int num)
    {
       // The stage number is set before the scene switch is requested.
       PlayerInfo.Instance.selectStageNum = num;
       UIMainManager.Instance.GoGameScene();
    } 
}
