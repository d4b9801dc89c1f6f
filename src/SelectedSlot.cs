/*
 * Shows the icon of one costume record in a single display slot, with one overload per costume
 * kind. Each overload puts the record's sprite in myImage, or hides myImage and shows oriIconObj
 * instead when the record has no icon, so exactly one of the two objects is active after any call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedSlot : MonoBehaviour
{
    [SerializeField] private Image myImage;
    /// <summary>
    /// Fallback shown in place of myImage when the record has no icon.
    /// </summary>
    [SerializeField] private GameObject oriIconObj;

    public void SetCostumeData(CostumeHeadData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }

    /// <summary>
    /// Same icon swap as the head overload, for clothes.
    /// </summary>
    public void SetCostumeData(CostumeClothesData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }

    public void SetCostumeData(CostumePantsData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
    public void SetCostumeData(CostumeHatData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
    public void SetCostumeData(CostumeShieldData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
}
