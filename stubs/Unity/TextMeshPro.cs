// Stand-in for TextMeshPro, written for this project: text components that keep their text.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    /// <summary>
    /// The selected option's index; -1 when nothing is selected.
    /// </summary>
    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}
