/*
 * Replaces the spawned pet with the one stored in player data whenever the spawner is enabled or
 * Refresh is called.
 */
using UnityEngine;

public class PetSpawner : MonoBehaviour
{
    private GameObject prevSpawnObj;
    public bool parentSetThis = true;

    private void OnEnable()
    {
        Refresh();
    }
    public void Refresh()
    {
        if (prevSpawnObj != null)
        {
            Destroy(prevSpawnObj);
        }

            EPet petType = PlayerInfo.Instance.myData.myPet;
        // NONE and END mean no pet, so only the old pet is removed.
        if (petType == EPet.NONE || petType == EPet.END) return;
        else
        {
            PetData data = DataManager.Instance.GetPetData(petType);
            GameObject petPrefabs = data.petPrefabs;
            GameObject obj;

            // A parented pet takes Pet.FixedUpdate's parented branch and follows the spawner with
            // no offset. An unparented pet trails the spawner with its offset.
            if (parentSetThis)
            {
                obj = Instantiate(petPrefabs, transform.position, Quaternion.identity, transform);
            }
            else
            {
                obj = Instantiate(petPrefabs, transform.position, Quaternion.identity);
            }
            prevSpawnObj = obj;
            Pet pet = obj.GetComponent<Pet>();
            pet.SetPetData(data);
            pet.SetTargetTrans(this.transform);
        }
    }
}
