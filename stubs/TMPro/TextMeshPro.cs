// Plain stand-in for the TextMesh Pro UI text component, written from the game's calls (not the vendor's code):
// keeps its text; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";

        public void SetText(string sourceText) { text = sourceText; }
    }
}
