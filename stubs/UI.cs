// Stand-in for Unity UI (UnityEngine.UI) and TextMeshPro (TMPro), written from their callers in src/: plain holders
// of what the screen would show.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : Component
    {
        public readonly List<string> options = new List<string>();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
    }
}
