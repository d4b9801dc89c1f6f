/*
 * Keeps one persistent overlay object that fades a loading screen in and out, blocks touches and
 * shows a purchase spinner. The first instance claims Instance and survives scene loads, and later
 * copies destroy themselves. Start hands the spinner's on and off methods to IapManager as
 * callbacks, so the purchase flow can toggle that overlay without referencing this class. Every
 * fade here runs with SetUpdate(true), so it still plays while Time.timeScale is 0.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrontUI : MonoBehaviour
{
    public static FrontUI Instance;

    [SerializeField] private CanvasGroup gamestartLoadingGroup;
    [SerializeField] private CanvasGroup loadingGroup;
    

    //인게임 화면 터치 방지
    [SerializeField] private GameObject touchBlockObj;
    //인앱 결제 로딩
    [SerializeField] private GameObject inappLoadingObj;

    public bool isGoAdventure = false;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        loadingGroup.gameObject.SetActive(false);
        TouchBlockOff();

        IapManager.Instance.loadingBlockOn = Instance.InappLoadingOn;
        IapManager.Instance.loadingBlockOff = Instance.InappLoadingOff;
    }

    /// <summary>
    /// Fades in over 0.4 s, then waits delay seconds of real time before running action. With the
    /// default delay, the action runs about 1.4 s after the call.
    /// </summary>
    public void LoadingOn(System.Action action, float delay = 1.0f)
    {
        loadingGroup.gameObject.SetActive(true);
        // Kills a fade-out still in progress, so its OnComplete cannot hide the group while the
        // action is pending.
        loadingGroup.DOKill();
        loadingGroup.alpha = 0;
        loadingGroup.DOFade(1f, 0.4f).SetUpdate(true).OnComplete(()=> 
        { 
            StartCoroutine(LoadingOnCoroutine(action, delay));
        });
    }

    IEnumerator LoadingOnCoroutine(System.Action action, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        action.Invoke();
    }

    public void LoadingOn()
    {
        loadingGroup.gameObject.SetActive(true);
        loadingGroup.DOKill();
        loadingGroup.alpha = 0;
        loadingGroup.DOFade(1f, 0.2f).SetUpdate(true);
    }

    public void LoadingOff()
    {
        // Skips the fade when the overlay is already hidden, so no deactivation callback is
        // queued.
        if (loadingGroup.gameObject.activeSelf == false)
        {
            return;
        }

        // Stopping a LoadingOn(action) fade-in before it finishes also drops its OnComplete, so
        // that action is never scheduled.
        loadingGroup.DOKill();
        loadingGroup.DOFade(0f, 0.4f).SetUpdate(true).OnComplete(() =>
        {
            loadingGroup.gameObject.SetActive(false);
        });
    }

    private void OnLevelWasLoaded(int level)
    {
        Debug.Log(string.Format("{0}번 Scene Loaded", level));
        if (level == 1)
        {
        }
        else if (level == 3)
        {
        }
    }

    public void TouchBlockOn()
    {
        touchBlockObj.SetActive(true);
    }

    public void TouchBlockOff()
    {
        touchBlockObj.SetActive(false);
    }

    public void InappLoadingOn()
    {
        inappLoadingObj.SetActive(true);
    }

    public void InappLoadingOff()
    {
        inappLoadingObj.SetActive(false);
    }

    public void GameStartLoadingOff()
    {
        gamestartLoadingGroup.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            gamestartLoadingGroup.gameObject.SetActive(false);
        });
    }
}
