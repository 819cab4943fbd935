// Stand-in for TextMeshPro: TMPro.TextMeshProUGUI, a UI text that keeps what the scripts set.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [SerializeField] string m_text = "";
        public string text { get { return m_text; } set { m_text = value; } }
    }
}
