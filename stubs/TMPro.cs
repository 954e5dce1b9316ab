// Plain stand-in for TextMeshPro in Unity (not its code): TMP_Text and TextMeshProUGUI hold text and colour.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
