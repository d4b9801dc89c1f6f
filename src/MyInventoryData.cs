/*
 * Serializable inventory record: selected weapon key plus each weapon's progress list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MyInventoryData
{
    public EWeapon selectWeaponKey;
    public List<MyWeaponData> myWeaponDataList;
}
