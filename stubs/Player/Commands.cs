// Stand-in for the player's input (touches and typing): lines on standard input, one command a frame.
//   click NAME        a pointer click on the active object NAME (or path A/B): down, up, click handlers,
//                     which is how a Button's onClick and a Toggle fire
//   touch             one finger touches the screen in the next frame (Input.touchCount)
//   type NAME TEXT    sets an InputField's text (onValueChanged) and ends the edit (onEndEdit); on a field's
//                     Text alone (its InputField unlinked) sets that text
//   show              prints the active objects, with their texts, buttons, toggles and input fields
//   wait SECONDS      runs frames for that long before the next command
//   quit              ends the program
// At the end of standard input the frames go on (until --seconds or quit).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    static class Commands
    {
        static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        static double waitUntil;
        public static bool QuitRequested { get; private set; }
        public static void Quit() { QuitRequested = true; }

        public static void StartReading()
        {
            var t = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
                }
                catch (Exception) { }
            }) { IsBackground = true, Name = "stdin" };
            t.Start();
        }

        public static void Process(double now)
        {
            if (now < waitUntil) return;
            if (!lines.TryDequeue(out var line)) return;
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            var parts = line.Split(new[] { ' ' }, 2);
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                switch (parts[0].ToLowerInvariant())
                {
                    case "click": Click(arg); break;
                    case "touch": Input.TouchFrame = Time.frameCount + 1; break;
                    case "key": // key NAME [FRAMES]: holds a key (W, Alpha2, Mouse0...) from the next frame on
                        var k = arg.Split(' ');
                        Input.HeldKey = (KeyCode)Enum.Parse(typeof(KeyCode), k[0]);
                        Input.KeyFrame = Time.frameCount + 1;
                        Input.KeyLastFrame = Input.KeyFrame + (k.Length > 1 ? int.Parse(k[1]) : 1) - 1;
                        break;
                    case "type":
                        var p = arg.Split(new[] { ' ' }, 2);
                        Type(p[0], p.Length > 1 ? p[1] : "");
                        break;
                    case "show": Show(); break;
                    case "wait":
                        waitUntil = now + double.Parse(arg, CultureInfo.InvariantCulture);
                        break;
                    case "quit": QuitRequested = true; break;
                    default: Program.Log("unknown command: " + line); break;
                }
            }
            catch (Exception e) { Program.Log("command '" + line + "' failed: " + e); }
        }

        static IEnumerable<GameObject> ActiveObjects()
        {
            for (int i = 0; i < SceneManager.sceneCount; i++)
                foreach (var root in SceneManager.GetSceneAt(i).GetRootGameObjects())
                    foreach (var go in Walk(root)) yield return go;
        }
        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (!go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform c in go.transform)
                foreach (var x in Walk(c.gameObject)) yield return x;
        }
        static string PathOf(GameObject go)
        {
            var sb = new StringBuilder(go.name);
            for (var t = go.transform.parentRaw; t != null; t = t.parentRaw) sb.Insert(0, t.name + "/");
            return sb.ToString();
        }

        /// <summary>The active object by name or by the end of its path; one with a click handler first.</summary>
        static GameObject FindActive(string name)
        {
            GameObject found = null;
            foreach (var go in ActiveObjects())
            {
                if (!(go.name == name || (name.Contains("/") && PathOf(go).EndsWith(name)))) continue;
                if (go.GetComponents<IPointerClickHandler>().Length > 0 || go.GetComponents<InputField>().Length > 0) return go;
                if (found == null) found = go;
            }
            if (found == null) Program.Log("no active object " + name);
            return found;
        }

        static GameObject HandlerUp<T>(GameObject go) where T : class
        {
            for (var t = go.transform; t != null; t = t.parentRaw)
                foreach (var c in t.gameObject.GetComponents<T>())
                    if (!(c is Behaviour b) || b.isActiveAndEnabled) return t.gameObject;
            return null;
        }

        static void Click(string name)
        {
            var go = FindActive(name);
            if (go == null) return;
            var data = new PointerEventData(EventSystem.current);
            var down = HandlerUp<IPointerDownHandler>(go);
            var up = HandlerUp<IPointerUpHandler>(go);
            var click = HandlerUp<IPointerClickHandler>(go);
            // logged before the handlers run, so that what they send and log comes after the click
            Program.Log("click " + PathOf(go) + (down != null || up != null || click != null ? "" : " (nothing handles a click there)"));
            if (down != null) foreach (var h in down.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            if (up != null) foreach (var h in up.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            if (click != null) foreach (var h in click.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        }

        static void Type(string name, string text)
        {
            var go = FindActive(name);
            if (go == null) return;
            var field = go.GetComponents<InputField>();
            var label = go.GetComponents<Text>();
            if (field.Length == 0 && label.Length > 0)
            {
                // An InputField's text component, unlinked as no scene is built: the typed text shows in it.
                label[0].text = text;
                Program.Log("typed into " + PathOf(go));
                return;
            }
            if (field.Length == 0) { Program.Log(PathOf(go) + " has no InputField"); return; }
            field[0].text = text;
            field[0].onEndEdit.Invoke(text);
            Program.Log("typed into " + PathOf(go));
        }

        static void Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("[Player] scene " + SceneManager.GetActiveScene().name + ", frame " + Time.frameCount + ", time " + Time.time.ToString("F1", CultureInfo.InvariantCulture));
            for (int i = 0; i < SceneManager.sceneCount; i++)
                foreach (var root in SceneManager.GetSceneAt(i).GetRootGameObjects()) ShowTree(root, 0, sb);
            Console.Out.Write(sb.ToString());
        }
        static void ShowTree(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            sb.Append(' ', 2 * depth + 2).Append(go.name);
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is Text t) sb.Append(" text=\"").Append(t.text).Append('"');
                else if (c is TextMesh tm) sb.Append(" text=\"").Append(tm.text).Append('"');
                else if (c is InputField f) sb.Append(" [input \"").Append(f.text).Append("\"]");
                else if (c is Toggle tg) sb.Append(tg.isOn ? " [toggle on]" : " [toggle off]");
                else if (c is Button) sb.Append(" [button]");
            }
            sb.AppendLine();
            foreach (Transform c in go.transform) ShowTree(c.gameObject, depth + 1, sb);
        }
    }
}
