/*
 * Holds one weapon's saved progress and derives per-level numbers from it: a bonus percent, damage
 * as a BigInteger, the coin cost of an upgrade and the copies needed for the next level. Every
 * getter recomputes from Level and baseData.weaponClass on each read, so nothing is cached and
 * changing Level changes every result at once. Bonus and damage cap the level at 30, while the
 * cost and count tables do not. Each Next getter repeats its partner's formula with Level + 1,
 * pairing a current value with the one a level higher.
 */
using System.Numerics;
using UnityEngine;

[System.Serializable]
public class MyWeaponData
{
    /// <summary>
    /// Every getter below reads baseData.weaponClass, so this must be set before any of them is
    /// read or a NullReferenceException follows.
    /// </summary>
    public WeaponDataBase baseData;
    /// <summary>
    /// IsHave and HaveCount are not read by any getter here; the upgrade math depends only on Level
    /// and the weapon class.
    /// </summary>
    public bool IsHave;
    public int HaveCount;
    /// <summary>
    /// Level and the weapon class are the only inputs to every derived value in this class; level 0
    /// gives a zero bonus, zero cost and the unchanged base damage.
    /// </summary>
    public int Level;
    public bool isNew;

    /// <summary>
    /// 증폭 퍼센트
    /// </summary>
    public int BonusPercent
    {
        get
        {
            // The per-class step stays 0 for any class not listed, so such a weapon always reports
            // a 0 percent bonus.
            int result = 0;
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    result = 1;
                    break;
                case EObjectClass.B:
                    result = 2;
                    break;

                case EObjectClass.A:
                    result = 3;
                    break;

                case EObjectClass.S:
                    result = 4;
                    break;
            }

            // Levels above 30 count as 30: an A weapon at level 12 gives 3 * 12 = 36, and an S
            // weapon at level 40 gives 4 * 30 = 120.
            int level = Mathf.Min(Level, 30);
            result *= level;
            return result;
        }
    }

    /// <summary>
    /// 다음 레벨 증폭 퍼센트
    /// </summary>
    public int NextBonusPercent
    {
        get
        {
            // At Level 29 a C weapon gets 30 here and 29 from BonusPercent; from Level 30 on the
            // two getters return the same value.
            int result = 0;
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    result = 1;
                    break;

                case EObjectClass.B:
                    result = 2;
                    break;

                case EObjectClass.A:
                    result = 3;
                    break;

                case EObjectClass.S:
                    result = 4;
                    break;
            }

            // Capped at 30 like BonusPercent, so it matches the bonus the next level will give.
            result *= Mathf.Min(Level + 1, 30);
            return result;
        }
    }

    /// <summary>
    /// 기본 데미지에 무기 종류에 따른 업그레이드 배율
    /// ex) C형 무기 1~4, 5~30
    ///     1 -> 2, 2 -> 4, 3 -> 8, 4 -> 16, ...(1.5배씩)
    /// </summary>
    public BigInteger Damage
    {
        get
        {
            // Starts from the base damage and applies level - 1 multiplications, so levels 0 and 1
            // both return the base value unchanged.
            BigInteger result = new BigInteger(baseData.weaponDefaultDamage);
            // Capping at 30 limits each loop to at most 29 steps, so every level above 30 deals
            // level-30 damage.
            int level = Mathf.Min(Level, 30);
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    // Steps 1 to 4 use the steeper factor and steps 5 onward the gentler one; for
                    // base 10, level 3 gives 10 * 2 * 2 = 40, and level 6 reaches 160 and then 160
                    // * 15 / 10 = 240.
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            result *= 2;
                        }
                        else
                        {
                            // Integer division drops the fraction at each step, so 81 * 15 / 10
                            // gives 121, not 121.5, and later steps build on the truncated value.
                            result = (result * 15) / 10;
                        }
                    }
                    break;

                case EObjectClass.B:
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            // B weapons multiply by 2.2 for the first four steps and 1.7 after,
                            // each written as a multiply and then a divide by 10 so the BigInteger
                            // stays integral; base 10 at level 2 gives 22.
                            result = (result * 22) / 10;
                        }
                        else
                        {
                            result = (result * 17) / 10;
                        }
                    }
                    break;

                case EObjectClass.A:
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            // A weapons use 2.6 for the first four steps and an exact doubling
                            // afterwards, so only the early steps lose fractions.
                            result = (result * 26) / 10;
                        }
                        else
                        {
                            result = (result * 2);
                        }
                    }
                    break;

                case EObjectClass.S:
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            // S weapons use 4.9 and then 3.32; small bases lose a lot to
                            // truncation, so base 1 at level 2 gives 49 / 10 = 4.
                            result = (result * 49) / 10;
                        }
                        else
                        {
                            result = (result * 332) / 100;
                        }
                    }
                    break;
            }

            return result;
        }
    }

    /// <summary>
    /// 다음 레벨 데미지, 계산식 Damage와 같음
    /// </summary>
    public BigInteger NextDamage
    {
        get
        {
            // Same tables and cap at 30 as Damage, looping to Level + 1, so it matches what Damage
            // will return at the next level.
            BigInteger result = new BigInteger(baseData.weaponDefaultDamage);
            // From Level 30 on, this and Damage both run 29 steps and return equal values; at
            // Level 29 this runs one step more.
            int level = Mathf.Min(Level + 1, 30);
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            result *= 2;
                        }
                        else
                        {
                            result = (result * 15) / 10;
                        }
                    }
                    break;

                case EObjectClass.B:
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            result = (result * 22) / 10;
                        }
                        else
                        {
                            result = (result * 17) / 10;
                        }
                    }
                    break;

                case EObjectClass.A:
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            result = (result * 26) / 10;
                        }
                        else
                        {
                            result = (result * 2);
                        }
                    }
                    break;

                case EObjectClass.S:
                    for (int i = 1; i < level; i++)
                    {
                        if (i <= 4)
                        {
                            result = (result * 49) / 10;
                        }
                        else
                        {
                            result = (result * 332) / 100;
                        }
                    }
                    break;
            }

            return result;
        }
    }

    /// <summary>
    /// 무기 업그레이드 비용
    /// </summary>
    public int needCoin
    {
        get
        {
            // The 1000 start value is always replaced, since every inner switch, including the one
            // for unlisted classes, has a default branch.
            int result = 1000;
            switch (baseData.weaponClass)
            {
                case EObjectClass.C:
                    switch (Level)
                    {
                        // Level 0 costs nothing in every class.
                        case 0:
                            result = 0;
                            break;

                        case 1:
                            result = 1000;
                            break;

                        case 2:
                            result = 2000;
                            break;

                        case 3:
                            result = 3000;
                            break;

                        case 4:
                            result = 4500;
                            break;

                        case 5:
                            result = 6000;
                            break;

                        case 6:
                            result = 7500;
                            break;

                        default:
                            // Past level 6 the cost keeps the table's 1500 step: level 7 gives 7 *
                            // 1500 - 1500 = 9000, and level 8 gives 10500.
                            result = (Level * 1500) - 1500;
                            break;
                    }
                    break;

                case EObjectClass.B:
                    switch (Level)
                    {
                        case 0:
                            result = 0;
                            break;

                        case 1:
                            result = 3000;
                            break;

                        case 2:
                            result = 4000;
                            break;

                        case 3:
                            result = 5000;
                            break;

                        case 4:
                            result = 6000;
                            break;

                        case 5:
                            result = 7000;
                            break;

                        case 6:
                            result = 8000;
                            break;

                        case 7:
                            result = 9000;
                            break;

                        case 8:
                            result = 10000;
                            break;

                        case 9:
                            result = 11000;
                            break;

                        default:
                            // Continues the table's 1000 step: level 10 costs 2000 + 10000 =
                            // 12000, after 11000 at level 9.
                            result = 2000 + (Level * 1000);
                            break;
                    }
                    break;

                case EObjectClass.A:
                    switch (Level)
                    {
                        case 0:
                            result = 0;
                            break;

                        case 1:
                            result = 5000;
                            break;

                        case 2:
                            result = 7500;
                            break;

                        case 3:
                            result = 10000;
                            break;

                        case 4:
                            result = 12500;
                            break;

                        case 5:
                            result = 15000;
                            break;

                        case 6:
                            result = 17500;
                            break;

                        default:
                            // Continues the 2500 step: level 7 costs 2500 + 17500 = 20000, after
                            // 17500 at level 6.
                            result = 2500 + ((Level * 2500));
                            break;
                    }
                    break;

                case EObjectClass.S:
                    switch (Level)
                    {
                        case 0:
                            result = 0;
                            break;

                        case 1:
                            result = 10000;
                            break;

                        case 2:
                            result = 15000;
                            break;

                        case 3:
                            result = 20000;
                            break;

                        case 4:
                            result = 25000;
                            break;

                        case 5:
                            result = 30000;
                            break;

                        default:
                            // S upgrade costs stop growing at 30000 from level 5 on.
                            result = 30000;
                            break;
                    }
                    break;

                default:
                    // Classes other than C, B, A and S use this table, which rises in pairs of
                    // levels and stays flat at 100000 from level 17.
                    switch (Level)
                    {
                        case 0:
                            result = 0;
                            break;

                        case 1:
                            result = 5000;
                            break;

                        case 2:
                            result = 10000;
                            break;

                        case 3:
                            result = 20000;
                            break;

                        case 4:
                            result = 30000;
                            break;

                        case 5:
                            result = 40000;
                            break;

                        case 6:
                            result = 40000;
                            break;

                        case 7:
                            result = 50000;
                            break;

                        case 8:
                            result = 50000;
                            break;

                        case 9:
                            result = 60000;
                            break;

                        case 10:
                            result = 60000;
                            break;

                        case 11:
                            result = 70000;
                            break;

                        case 12:
                            result = 70000;
                            break;

                        case 13:
                            result = 80000;
                            break;

                        case 14:
                            result = 80000;
                            break;

                        case 15:
                            result = 90000;
                            break;

                        case 16:
                            result = 90000;
                            break;

                        default:
                            result = 100000;
                            break;
                    }
                    break;
            }
            return result;
        }
    }
    /// <summary>
    /// 다음레벨 업그레이드하는 데 필요한 추가 무기
    /// </summary>
    public int NextNeedCount
    {
        get
        {
            // The initial 2 is always overwritten, since both the S switch and the formula branch
            // assign a value.
            int result = 2;

            switch (baseData.weaponClass)
            {
                case EObjectClass.S:
                    // S weapons need 2 copies at levels 0 to 5, 3 at levels 6 to 10, and 4 at
                    // every higher level.
                    switch (Level)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            result = 2;
                            break;

                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                            result = 3;
                            break;

                        default:
                            result = 4;
                            break;
                    }
                    break;

                default:
                    // Other classes need half the level rounded up, plus one: levels 0 to 5 give
                    // 1, 2, 2, 3, 3, 4.
                    if (Level % 2 == 0)
                    {
                        result = (Level / 2) + 1;
                    }
                    else
                    {
                        result = (Level / 2) + 2;
                    }
                    break;
            }
            
            return result;
        }
    }
}
