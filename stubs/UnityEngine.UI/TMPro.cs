// Stands in for TextMeshPro (TMPro): text components that hold their values and draw nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_ColorGradient : ScriptableObject
    {
        public Color topLeft = Color.white, topRight = Color.white, bottomLeft = Color.white, bottomRight = Color.white;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        Material material;
        public virtual string text { get; set; } = "";
        // Like TextMeshPro, the first read makes this text's own material instance.
        public virtual Material fontMaterial { get => material ??= new Material(Shader.Find("TextMeshPro/Distance Field")); set => material = value; }
        // None until one is assigned, as in TextMeshPro.
        public TMP_ColorGradient colorGradientPreset { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
