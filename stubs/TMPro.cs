// Stand-in for the engine's text component: it holds the text that was set.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
