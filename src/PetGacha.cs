/*
 * Runs the pet egg. Each tap subtracts a random amount from a counter that starts at 1000, shakes
 * the egg and spawns a damage number. When the counter reaches zero, a random unowned pet is
 * spawned, granted and saved. OnEnable rebuilds the unowned list from pet ids 1 to 10 and resets
 * the display, so the draw reflects ownership at the time the egg opens. With isTapToDamage off, a
 * single tap opens the egg. The close button appears 1.5 seconds after the reveal.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PetGacha : MonoBehaviour , IPointerDownHandler
{
    [SerializeField]
    private Transform numberParentTrans;
    [SerializeField]
    private Transform petSpawnParentTrans;
    [SerializeField]
    private RectTransform eggTrans;
    [SerializeField]
    private GameObject textObj;
    [SerializeField]
    private GameObject closeBtnObj;
    private GameObject prevSpawnPetObj;
    [SerializeField]
    private GameObject[] petSpawnDisableObjs;
    [SerializeField]
    private Text countText;
    [SerializeField]
    private Text getPetNameText;
    [SerializeField]
    private ParticleSystem getPetParticle;
    private int count = 1000;
    private List<EPet> dontHaveList = new List<EPet>();

    [SerializeField]
    private bool isTapToDamage = true;

    private void OnEnable()
    {
        dontHaveList.Clear();
        // Only ids 1 to 10 enter the draw.
        for (int i = 1; i < 11; i++)
        {
            if (!PlayerInfo.Instance.IsHavePet((EPet)i))
            {
                dontHaveList.Add((EPet)i);
            }
        }

        // Removes the pet shown by the previous opening before the egg objects are turned back on.
        if (prevSpawnPetObj != null)
        {
            Destroy(prevSpawnPetObj);
        }
        foreach (var item in petSpawnDisableObjs)
        {
            item.SetActive(true);
        }
        count = 1000;
        countText.text = count.ToString();
        closeBtnObj.SetActive(false);
        getPetNameText.gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        Debug.Log("====> 这里是banner广告隐藏的地方  ADManager.Instance.HideBanner();");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // After the egg opens, count stays at 0, so further taps are ignored.
        if (count == 0)
        {
            return;
        }

        GachaTapTap();
    }
    public void GachaTapTap(bool isDouble=false)
    {
        if (isTapToDamage)
        {//타격량
            // Integer Random.Range excludes its maximum, so rolls are 1 to 5, and any roll above 1
            // is rerolled once. That gives 1 a chance of 9/25 and 2 to 5 each 4/25, averaging 2.6
            // per tap, or 5.2 when doubled.
            int randx = Random.Range(1, 6);
            if (randx > 1)
            {
                randx = Random.Range(1, 6);
            }

            if (isDouble)
            {
                randx *= 2;
            }
            count -= randx;

            // Integer arguments give integer offsets: x from -200 to 199 and y from -300 to 399.
            float randPos = Random.Range(-200, 200);
            float randPosY = Random.Range(-300, 400);

            // Stopping the running shake and recentring first keeps quick taps from leaving the
            // egg off centre; OnComplete recentres it again.
            eggTrans.DOKill();
            eggTrans.anchoredPosition = Vector3.zero;
            eggTrans.DOShakePosition(0.2f,30f).OnComplete(() =>
            {
                eggTrans.anchoredPosition = Vector3.zero;
            });
            GameObject go = Instantiate(textObj, numberParentTrans);
            RectTransform rect = go.transform as RectTransform;
            DamageText damText = go.GetComponent<DamageText>();
            damText.SetDamage(randx);
            rect.anchoredPosition3D = new Vector3(randPos, randPosY, 0);
            // Clamps so the label never goes negative: with count 3 and a roll of 5, count becomes
            // 0 and the pet is drawn.
            if (count<=0)
            {
                count = 0;
                GetPet();
            }
            countText.text = count.ToString();
        }
        else
        {
            count = 0;
            GetPet();
        }
    }
    public void GetPet()
    {
        foreach (var item in petSpawnDisableObjs)
        {
            item.SetActive(false);

        }

        // Needs at least one unowned pet; UI_Pet replaces its get button once ids 1 to 10 are all
        // owned.
        int rand = Random.Range(0, dontHaveList.Count);
        EPet key = dontHaveList[rand];
        PetData petdata = DataManager.Instance.GetPetData(key);

        GameObject go = Instantiate(petdata.petPrefabs, petSpawnParentTrans);
        SpriteRenderer[] srArr = go.GetComponentsInChildren<SpriteRenderer>();
        prevSpawnPetObj = go;
        getPetNameText.gameObject.SetActive(true);
        getPetNameText.text = LanguageManager.instance.translate(petdata.name);
        getPetNameText.font = LanguageManager.instance.getLanguageFont();
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        foreach (var item in srArr)
        {
            // Puts every sprite renderer of the spawned pet on the sorting layer named FrontUI.
            item.sortingLayerID = SortingLayer.NameToID("FrontUI");
        }
        getPetParticle.Play();

        PlayerInfo.Instance.GetPet(key);
        // Clearing petGachaPlaying before saving stops UI_Pet from reopening the egg the next time
        // it is enabled.
        PlayerInfo.Instance.myData.petGachaPlaying = false;
        PlayerInfo.Instance.SaveData();
        UI_Pet.Instance.PetRefresh();
        UI_Pet.Instance.PetSlotRefresh();
        StartCoroutine(GetPetCoroutine());

    }
    IEnumerator GetPetCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        closeBtnObj.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        AudioManager.Instance.PlaySFX("ui_popup_close");
    }
}
