// Stand-in for TMPro's TextMeshPro: it draws nothing and keeps the text set. It is not TextMesh Pro.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text { get; private set; }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
