// A plain stand-in for the game engine's text components.
using UnityEngine;

namespace TMPro {
    /// <summary>
    /// Text in the world.
    /// </summary>
    public class TextMeshPro : Component {
        public string text = "";
    }

    /// <summary>
    /// Text on the HUD.
    /// </summary>
    public class TextMeshProUGUI : Component {
        public string text = "";
    }
}
