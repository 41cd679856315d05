// A plain stand-in for the game engine: input, camera, bodies, colliders, art and waits.
using System;

namespace UnityEngine {
    /// <summary>
    /// What the loop's caller holds and points at for the frame: keys as letters.
    /// </summary>
    public static class Input {
        public static string held = "";
        public static string down = "";
        public static bool click;
        public static Vector3 mousePosition;

        public static bool GetKey(string key) {
            return held.Contains(key);
        }

        public static bool GetKeyDown(string key) {
            return down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && click;
        }
    }

    /// <summary>
    /// Looks at the world plane, whose points the pointer gives 1:1.
    /// </summary>
    public class Camera : Component {
        public static Camera main => Object.FindObjectsOfType<Camera>()[0];

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return new Vector3(position.x, position.y, 0);
        }
    }

    /// <summary>
    /// Moves its object by velocity each physics step.
    /// </summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
    }

    /// <summary>
    /// Has no animations to play here.
    /// </summary>
    public class Animator : Component {
        public void SetTrigger(string name) {
        }
    }

    /// <summary>
    /// Art that is only a name.
    /// </summary>
    public class Sprite : Object {
        public Sprite(string name) {
            this.name = name;
        }
    }

    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    /// <summary>
    /// A circle about its object: triggers and pointer clicks.
    /// </summary>
    public class Collider2D : Component {
        public float radius = 0.5f;
    }

    /// <summary>
    /// A contact; nothing here makes one.
    /// </summary>
    public class Collision2D {
    }

    /// <summary>
    /// A coroutine waits on it for that many seconds.
    /// </summary>
    public class WaitForSeconds {
        public float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A coroutine waits on it for the next physics step.
    /// </summary>
    public class WaitForFixedUpdate {
    }

    /// <summary>
    /// Writes messages to the console.
    /// </summary>
    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }
}
