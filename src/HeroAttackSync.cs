/*
 * Spawns attack effect prefabs at the hero and, in dragon mode, a dragon effect to the left or
 * right with a camera shake and a sound. A coroutine started in Start waits one frame and then
 * sets a shared scale ratio from the equipped weapon's class. Every effect spawned later uses that
 * ratio. The four public AttackEffect methods each pair one prefab slot with one dragon side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroAttackSync : MonoBehaviour
{
    [SerializeField]
    GameObject attack01Src = null;
    [SerializeField]
    GameObject attack02Src = null;
    [SerializeField]
    GameObject attack03Src = null;
    [SerializeField]
    GameObject attack04Src = null;


    [SerializeField]
    GameObject dragonEffect = null;

    /// <summary>
    /// Scale for spawned attack effects. It stays 1 until StartNext has run, when
    /// PlayerController.Instance is null, and for any weapon class the switch does not list.
    /// </summary>
    float ratio = 1f;

    private void Start()
    {
        StartCoroutine(StartNext());
    }

    IEnumerator StartNext()
    {
        // Waiting one frame lets other objects' Start methods run before PlayerController.Instance
        // is read.
        yield return null;

        if (PlayerController.Instance != null)
        {
            switch (PlayerController.Instance.myWeapon.weaponData.baseData.weaponClass)
            {
                case EObjectClass.C:
                    ratio = 1f;
                    break;
                case EObjectClass.B:
                    ratio = 1.2f;
                    break;
                case EObjectClass.A:
                    ratio = 1.5f;
                    break;
                case EObjectClass.S:
                    ratio = 1.8f;
                    break;
            }
        }
    }

    /// <summary>
    /// Effects 01 and 03 spawn the left dragon, and 02 and 04 spawn the right one.
    /// </summary>
    public void AttackEffect01()
    {
        EffectGen(attack01Src);
        LeftDragon();
    }
    public void AttackEffect02()
    {
        EffectGen(attack02Src);
        RightDragon();
    }
    public void AttackEffect03()
    {
        EffectGen(attack03Src);
        LeftDragon();
    }
    public void AttackEffect04()
    {
        EffectGen(attack04Src);
        RightDragon();
    }

    void EffectGen(GameObject src)
    {
        // An empty slot skips only the effect; the caller still spawns its dragon.
        if (src != null)
        {
            // Parented to the hero and raised 0.3 units, so the effect moves with the hero.
            GameObject effect = Instantiate(src, transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity, transform);
            effect.transform.localScale = Vector3.one * ratio;
        }
    }

    void LeftDragon()
    {
        if (PlayerController.Instance.myWeapon.IsDragonMode)
        {
            GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
            // Placed 0.7 left of and 6.34 above the hero, plus a random offset of ±0.3 in x and 0
            // to 0.8 in y. It has no parent, so it stays where it spawned.
            GameObject dragonObj = Instantiate(dragonEffect, transform.position +
                                               new Vector3(-0.7f, 6.34f, 0f) + 
                                               new Vector3(Random.Range(-0.3f, 0.3f), 
                                                           Random.Range(0f, 0.8f), 0f), Quaternion.identity);
            dragonObj.transform.localScale = Vector3.one;
            dragonObj.transform.localRotation = Quaternion.Euler(0f, 0f, -145);
            AudioManager.Instance.PlaySFX("tiger");
        }
    }

    void RightDragon()
    {
        if (PlayerController.Instance.myWeapon.IsDragonMode)
        {
            GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
            GameObject dragonObj = Instantiate(dragonEffect, transform.position + 
                                               new Vector3(0.7f, 6.34f, 0f) + 
                                               new Vector3(Random.Range(-0.3f, 0.3f), 
                                                           Random.Range(0f, 0.7f), 0f), Quaternion.identity);
            dragonObj.transform.localScale = Vector3.one;
            // The 180-degree y rotation mirrors the left dragon. The y jitter here is 0 to 0.7,
            // against 0 to 0.8 on the left.
            dragonObj.transform.localRotation = Quaternion.Euler(0f, 180f, -145);
            AudioManager.Instance.PlaySFX("tiger");
        }
    }
}
