/*
 * Makes a pet follow a target transform on every physics step, and can grant a bonus heart once
 * the pet is enabled in a game. PetSpawner instantiates the pet and then calls SetPetData and
 * SetTargetTrans. OnEnable runs during Instantiate, before those calls, so the coroutine waits
 * before it reads the pet data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pet : MonoBehaviour
{
    [HideInInspector]
    public Transform transform;
    [SerializeField]
    private Transform targetTrans;
    [SerializeField]
    private Vector3 offset;
    [SerializeField]
    private Vector3 holdWorldPosition;

    private PetData myData;
    [SerializeField]
    private bool isHold =false;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }
    public void SetPetData(PetData data)
    {
        myData = data;
        if (PlayerController.Instance)
        {
            PlayerController.Instance.SetPetData(myData);
        }
    }
    public void SetTargetTrans(Transform trans)
    {
        targetTrans = trans;
    }

    /// <summary>
    /// Each step moves the pet by Lerp with the factor fixedDeltaTime*6, so a 0.02 s step closes
    /// 12% of the remaining gap. A parented pet heads for the target itself. An unparented pet with
    /// isHold set is pinned to holdWorldPosition. Any other pet trails the target plus offset.
    /// </summary>
    private void FixedUpdate()
    {
        if (targetTrans == null) return;
        
        if(transform.parent != null)
        {
            transform.position = Vector3.Lerp(transform.position, targetTrans.position, Time.fixedDeltaTime *6f);
        }
        else if (isHold)
        {
            transform.position = holdWorldPosition;
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, targetTrans.position + offset, Time.fixedDeltaTime *6f);
        }
    }

    void OnEnable()
    {
        if (GameManager.Instance != null)
        {
            StartCoroutine(WaitCharacterFloor());
        }
    }
    /// <summary>
    /// Reads myData only after 0.5 s, so SetPetData must be called within that time. With a
    /// BONUSHEART ability, it waits until the player reaches y -2.9 or below, spawns a heart at the
    /// pet, and updates HP 1.45 s later.
    /// </summary>
    IEnumerator WaitCharacterFloor()
    {
        yield return new WaitForSeconds(0.5f);
        bool hasBonusHeart = false;
        for (int i = 0; i < myData.petAbilitys.Length; i++)
        {
            if (myData.petAbilitys[i] == EPetAbility.BONUSHEART)
            {
                hasBonusHeart = true;
            }
        }
        if (hasBonusHeart)
        {
            yield return new WaitUntil(() => PlayerController.Instance.transform.position.y <= -2.9f);
            yield return new WaitForSeconds(0.3f);
            UIGameManager.Instance.HeartGenerate(transform.position);
            yield return new WaitForSeconds(1.45f);
            UIGameManager.Instance.SetHpFour();
        }
    }
}
