// Stand-in for TextMeshPro: a UI label whose text the game sets.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
