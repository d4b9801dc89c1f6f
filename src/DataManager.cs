/*
 * Keeps one instance alive across scene loads, turning inspector-assigned lists of weapon,
 * costume, skill and pet data into dictionaries keyed by their enum and serving lookups from them.
 * Later copies destroy themselves before indexing, so the tables are built once. Within a list the
 * first entry for a key wins, and a missing key returns a freshly constructed object rather than
 * throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager : MonoBehaviour
{

    public static DataManager Instance;

    private void Awake()
    {
        // The first instance survives scene loads; any later copy destroys its object and returns
        // before touching the lists.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }


        // The ContainsKey check keeps the first entry for a repeated key, where Dictionary.Add
        // would otherwise throw.
        foreach(var data in weaponDataList)
        {
            if (!weaponDataBase.ContainsKey(data.weaponKey))
            {
                weaponDataBase.Add(data.weaponKey, data);
            }
        }

        foreach(var data in costumeShieldDataList)
        {
            if (!shieldDataBase.ContainsKey(data.key))
            {
                shieldDataBase.Add(data.key, data);
            }
        }

        foreach(var data in costumeHeadDataList)
        {
            if (!headDataBase.ContainsKey(data.key))
            {
                headDataBase.Add(data.key, data);
            }
        }

        foreach (var data in costumeClothesDataList)
        {
            if (!clothesDataBase.ContainsKey(data.key))
            {
                clothesDataBase.Add(data.key, data);
            }
        }

        foreach (var data in costumePantsDataList)
        {
            if (!pantsDataBase.ContainsKey(data.key))
            {
                pantsDataBase.Add(data.key, data);
            }
        }

        foreach (var data in costumeHatDataList)
        {
            if (!hatDataBase.ContainsKey(data.key))
            {
                hatDataBase.Add(data.key, data);
            }
        }

        foreach (var skillData in skillDataList)
        {
            if(!skillDataBase.ContainsKey(skillData.skillType))
            {
                skillDataBase.Add(skillData.skillType, skillData);
            }
        }

        foreach (var petData in petDataList)
        {
            if (!petDataBase.ContainsKey(petData.key))
            {
                petDataBase.Add(petData.key, petData);
            }
        }
    }

    /// <summary>
    /// Filled in the inspector and read only in Awake, so changes made to these lists afterwards do
    /// not reach the lookups.
    /// </summary>
    public List<WeaponDataBase> weaponDataList;
    public List<CostumeHeadData> costumeHeadDataList;
    public List<CostumeClothesData> costumeClothesDataList;
    public List<CostumePantsData> costumePantsDataList;
    public List<CostumeHatData> costumeHatDataList;
    public List<CostumeShieldData> costumeShieldDataList;
    public List<PetData> petDataList;

    public List<SkillData> skillDataList;


    /// <summary>
    /// Private lookup tables built in Awake; each getter below reads exactly one of them.
    /// </summary>
    Dictionary<EWeapon, WeaponDataBase> weaponDataBase = new Dictionary<EWeapon, WeaponDataBase>();
    Dictionary<ECostumeHead, CostumeHeadData> headDataBase = new Dictionary<ECostumeHead, CostumeHeadData>();
    Dictionary<ECostumeClothes, CostumeClothesData> clothesDataBase = new Dictionary<ECostumeClothes, CostumeClothesData>();
    Dictionary<ECostumePants, CostumePantsData> pantsDataBase = new Dictionary<ECostumePants, CostumePantsData>();
    Dictionary<ECostumeHat, CostumeHatData> hatDataBase = new Dictionary<ECostumeHat, CostumeHatData>();
    Dictionary<ESkill, SkillData> skillDataBase = new Dictionary<ESkill, SkillData>();

    Dictionary<ECostumeShield, CostumeShieldData> shieldDataBase = new Dictionary<ECostumeShield, CostumeShieldData>();

    Dictionary<EPet, PetData> petDataBase = new Dictionary<EPet, PetData>();

    /// <summary>
    /// An unknown type yields new SkillData() instead of an exception; every getter below follows
    /// the same pattern for its own table.
    /// </summary>
    public SkillData GetSkillData(ESkill skillType)
    {
        if (skillDataBase.ContainsKey(skillType)) return skillDataBase[skillType];

        return new SkillData();
    }

    public WeaponDataBase GetWeaponData(EWeapon key)
    {
        if (weaponDataBase.ContainsKey(key)) return weaponDataBase[key];

        return new WeaponDataBase();
    }

    public CostumeHeadData GetCostumeHead(ECostumeHead key)
    {
        if (headDataBase.ContainsKey(key)) return headDataBase[key];

        return new CostumeHeadData();
    }

    public CostumeClothesData GetCostumeClothes(ECostumeClothes key)
    {
        if (clothesDataBase.ContainsKey(key)) return clothesDataBase[key];

        return new CostumeClothesData();
    }

    public CostumePantsData GetCostumePants(ECostumePants key)
    {
        if (pantsDataBase.ContainsKey(key)) return pantsDataBase[key];

        return new CostumePantsData();
    }

    public CostumeHatData GetCostumeHat(ECostumeHat key)
    {
        if (hatDataBase.ContainsKey(key)) return hatDataBase[key];

        return new CostumeHatData();
    }

    public CostumeShieldData GetCostumeShield(ECostumeShield key)
    {
        if (shieldDataBase.ContainsKey(key)) return shieldDataBase[key];

        return new CostumeShieldData();
    }

    public PetData GetPetData(EPet key)
    {
        if (petDataBase.ContainsKey(key)) return petDataBase[key];

        return new PetData();
    }
}
