/*
 * Shows a damage value in the TextMeshPro text on this object or its children. The setters return
 * the component so calls can be chained.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DamageText : MonoBehaviour
{
    [SerializeField] private Text myText;

    [SerializeField] private TextMeshProUGUI myTextPro;

    void Awake()
    {
        // Replaces any serialized reference with the first TextMeshProUGUI found here or below.
        myTextPro = GetComponentInChildren<TextMeshProUGUI>();
    }

    public DamageText SetDamage(BigInteger num)
    {
        myTextPro.text = num.ToStringN0();
        return this;
    }

    public DamageText SetColor(Color color)
    {
        return this;
    }
}
