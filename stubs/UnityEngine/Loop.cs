// A plain stand-in for the game engine: the player loop, one frame a call, and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    /// <summary>
    /// The loaded scene's objects and the frame that sends them the engine's messages in its order.
    /// </summary>
    public static class Loop {
        public static List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static int frame;
        static bool running;
        static string next;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Takes a built tree out of the scene: it does not run and serves Instantiate only.
        /// </summary>
        public static GameObject Prefab(GameObject o) {
            foreach (GameObject x in o.Tree()) { objects.Remove(x); }
            return o;
        }

        /// <summary>
        /// Replaces the loaded scene at once, or at the end of the frame when asked during one.
        /// </summary>
        public static void Load(string name) {
            if (running) { next = name; return; }
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            touching.Clear();
            scene = name;
            SceneManager.builders[name]();
        }

        public static void Frame(string held, string down, Vector3 pointer, bool click) {
            Input.held = held;
            Input.down = down;
            Input.mousePosition = pointer;
            Input.click = click;
            frame++;
            running = true;
            List<MonoBehaviour> live = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started)) {
                b.started = true;
                Send(b, "Start");
            }
            live.ForEach(b => Send(b, "FixedUpdate"));
            Physics();
            Resume(r => r.wait is WaitForFixedUpdate);
            if (click) {
                Vector3 p = Camera.main.ScreenToWorldPoint(pointer);
                // Every collider whose circle contains the point gets OnMouseDown here; Unity
                // sends it only to the collider that a ray from the camera hits first.
                foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => Vector2.Distance(p, c.transform.position) <= c.radius)) {
                    Tell(c.gameObject, "OnMouseDown");
                }
            }
            live.ForEach(b => Send(b, "Update"));
            Resume(r => r.wait == null ? r.since != frame : r.wait is WaitForSeconds w && (frame - r.since) * Time.deltaTime >= w.seconds - 1e-4f);
            running = false;
            string name = next;
            next = null;
            if (name != null) { Load(name); }
        }

        static void Physics() {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) {
                Vector3 p = rb.transform.position;
                rb.transform.position = new Vector3(p.x + rb.velocity.x * Time.deltaTime, p.y + rb.velocity.y * Time.deltaTime, p.z);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            Collider2D[] cs = Object.FindObjectsOfType<Collider2D>();
            for (int i = 0; i < cs.Length; i++) {
                for (int j = i + 1; j < cs.Length; j++) {
                    // Any two overlapping circles get trigger messages here, without isTrigger or
                    // a Rigidbody2D; Unity sends trigger messages only when one of the pair is a
                    // trigger and a Rigidbody2D is involved.
                    if (cs[i].gameObject != cs[j].gameObject && Vector2.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius) {
                        string m = touching.Contains((cs[i], cs[j])) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        now.Add((cs[i], cs[j]));
                        Tell(cs[i].gameObject, m, cs[j]);
                        Tell(cs[j].gameObject, m, cs[i]);
                    }
                }
            }
            touching = now;
        }

        static void Resume(Func<MonoBehaviour.Routine, bool> ready) {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
                foreach (MonoBehaviour.Routine r in b.routines.ToList()) {
                    if (!b.gameObject.destroyed && b.routines.Contains(r) && ready(r)) { b.Step(r); }
                }
            }
        }

        static void Tell(GameObject o, string message, params object[] args) {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.started).ToList()) { Send(b, message, args); }
        }

        static void Send(MonoBehaviour b, string message, params object[] args) {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                if (m != null && !b.gameObject.destroyed && b.gameObject.activeInHierarchy) {
                    m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
            catch (Exception x) {
                // As the engine does: the error is logged and the frame goes on.
                Console.Error.WriteLine(x);
            }
        }
    }
}
