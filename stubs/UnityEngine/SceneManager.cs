// A plain stand-in for the game engine: scenes by name, each built by the host's builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
    /// <summary>
    /// The host registers a builder for each scene name; loading runs it.
    /// </summary>
    public static class SceneManager {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void LoadScene(string name) {
            Loop.Load(name);
        }
    }
}
