/*
 * Drives the card game from one-line text commands and prints what it does. The constructor resets
 * the engine, builds the prefab templates, hooks every scene load to Build, loads Start and runs
 * frames until that load has settled. Run splits a command into a verb, a name and the rest, and
 * Do acts on it: it presses UI components found by name among the active objects, holds keys or
 * touches for a frame, or runs frames. Every step that runs frames ends in Settle. Run then
 * returns the log gathered since the last call, and for show it adds a tree picture built by the
 * same Tree walk that Find uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Plays Unity's part for the scripts: builds each scene's objects when it loads (Scenes.cs),
    /// runs the frames, feeds the input and prints the screen. Art and sound are named blanks.
    /// </summary>
    public partial class Host
    {
        public Host()
        {
            // Reset has to come first. It destroys any objects left from an earlier Host and
            // clears the scene manager, the log, the input and the quit flag.
            Engine.Reset();
            Application.identifier = "com.example.cardmatching";
            // The templates must exist before any scene loads, because Build hands them to the
            // Start, SelectLevel and Game scenes.
            BuildPrefabs();
            // Each load reported by sceneLoaded builds that scene's objects by name. A name that
            // Build has no case for builds nothing.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Start");
            // LoadScene only queues the load. The frame carries it out when it ends in
            // SceneManager.RunPending, and Settle keeps stepping while a frame reports a load.
            Settle(Engine.Frame());
        }

        /// <summary>
        /// Carries out one command; returns the log lines that it caused and, for show, the screen.
        /// </summary>
        public string Run(string command)
        {
            // Example: "type NameField red  fox" gives the name "NameField" and the rest "red
            // fox". The text is rejoined with single spaces, so runs of spaces in typed text
            // shrink to one.
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string name = words.Length > 1 ? words[1] : "";
            string rest = words.Length > 2 ? string.Join(" ", words.Skip(2)) : "";
            try
            {
                // A blank line gives a null verb, which Do rejects as an unknown command.
                Do(words.FirstOrDefault(), name, rest);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                // Only input errors are caught. Bad numbers from int.Parse or double.Parse throw
                // FormatException, and an unknown key or a missing target throws
                // ArgumentException. The log is not drained on this path, so anything already
                // logged comes out with the next command.
                return e.Message + "\n" + Usage;
            }

            // Show runs no frame, so its output is only the pending log followed by the screen.
            return words.FirstOrDefault() == "show" ? Drain() + Screen() : Drain();
        }

        const string Usage = "commands: show, click NAME [N], type NAME TEXT, pick NAME INDEX, key Escape|Menu|Home, swipe left|right|up|down, wait SECONDS\n";

        void Do(string command, string name, string rest)
        {
            switch (command)
            {
                case "show":
                    break;
                case "click":
                    // N picks the Nth object of that name in tree order, so objects that share a
                    // name, such as clones, can each be reached.
                    Button button = Target<Button>(name, rest == "" ? 1 : int.Parse(rest));
                    // A disabled button is still found, but its click is skipped; one frame runs
                    // either way.
                    if (button.interactable) button.onClick.Invoke();
                    Settle(Engine.Frame());
                    break;
                case "type":
                    Target<InputField>(name).text = rest;
                    Settle(Engine.Frame());
                    break;
                case "pick":
                    Dropdown dropdown = Target<Dropdown>(name);
                    // The change event is raised here by hand with the new index, so the
                    // controller's handler runs on this command before the frame does.
                    dropdown.value = int.Parse(rest);
                    dropdown.onValueChanged.Invoke(dropdown.value);
                    Settle(Engine.Frame());
                    break;
                case "key":
                    // The key is held for exactly one frame: it is added before the frame and
                    // cleared right after. Enum.Parse throws ArgumentException for a name that is
                    // not a KeyCode.
                    Input.keys.Add(Enum.Parse<KeyCode>(name));
                    bool loaded = Engine.Frame();
                    Input.keys.Clear();
                    Settle(loaded);
                    break;
                case "swipe":
                    Swipe(name);
                    break;
                case "wait":
                    // Parsed with the invariant culture, so "1.5" always means one and a half
                    // seconds. Example: with a frame time of 0.02 s, "wait 1.5" runs
                    // Math.Round(75) = 75 frames. A wait under half a frame, or a negative one,
                    // runs none.
                    int frames = (int)Math.Round(double.Parse(name, CultureInfo.InvariantCulture) / Time.frameTime);
                    bool last = false;
                    for (int i = 0; i < frames; i++) last = Engine.Frame();
                    // Only the last frame's load flag matters. A scene loaded earlier in the wait
                    // has already had the following frames run inside the loop.
                    Settle(last);
                    break;
                default:
                    throw new ArgumentException("unknown command " + command);
            }
        }

        static T Target<T>(string name, int n = 1) where T : Component
        {
            // Find returns null when there are fewer than n matches, and ?. carries that null
            // through. A found object that lacks T gives the same error.
            T component = Find(name, n)?.GetComponent<T>();
            if (component == null) throw new ArgumentException(string.Format("no {0} {1}", typeof(T).Name, name));
            return component;
        }

        /// <summary>
        /// A 300 px touch: Began on one frame, Ended on the next.
        /// </summary>
        void Swipe(string direction)
        {
            var start = new Vector2(500, 500);
            // Any word other than left, right or up counts as down. Each move is 300 px along one
            // axis, and up is +y.
            var end = direction == "left" ? new Vector2(200, 500) : direction == "right" ? new Vector2(800, 500)
                : direction == "up" ? new Vector2(500, 800) : new Vector2(500, 200);
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = start } };
            // The load flag of the Began frame is dropped; only the Ended frame's result goes to
            // Settle.
            Engine.Frame();
            Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = end } };
            bool loaded = Engine.Frame();
            // The touches are cleared so that later frames see no finger.
            Input.touches = new Touch[0];
            Settle(loaded);
        }

        /// <summary>
        /// A loaded scene shows once it has run its first frame, as in Unity.
        /// </summary>
        static void Settle(bool loaded)
        {
            while (loaded) loaded = Engine.Frame();
        }

        static string Drain()
        {
            // Each line gets its own trailing newline before the log is cleared, so a Run returns
            // only what was logged since the previous Run.
            string lines = string.Concat(Engine.Log.Select(l => l + "\n"));
            Engine.Log.Clear();
            return lines;
        }

        /// <summary>
        /// The loaded scenes' active objects in tree order, with their depth.
        /// </summary>
        public static IEnumerable<(GameObject, int)> Tree()
        {
            // The roots are the parentless objects, in the order they joined the loaded scenes,
            // and each is expanded depth first.
            return Engine.Objects.Where(o => o.transform.parent == null).SelectMany(o => Tree(o, 0));
        }

        static IEnumerable<(GameObject, int)> Tree(GameObject go, int depth)
        {
            // Stopping at an inactive object hides its whole subtree. Checking activeSelf is
            // enough, because every ancestor was already checked on the way down.
            if (!go.activeSelf) yield break;
            yield return (go, depth);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                foreach (var item in Tree(go.transform.GetChild(i).gameObject, depth + 1)) yield return item;
            }
        }

        /// <summary>
        /// The Nth active object of that name in tree order, or null.
        /// </summary>
        public static GameObject Find(string name, int n = 1)
        {
            // Example: n = 2 skips the first match and takes the second. An n of 0 or less skips
            // nothing, so it acts like 1.
            return Tree().Select(t => t.Item1).Where(o => o.name == name).Skip(n - 1).FirstOrDefault();
        }

        public static string Screen()
        {
            var screen = new StringBuilder();
            foreach (var (go, depth) in Tree())
            {
                // Each level of depth indents by two spaces.
                screen.Append(new string(' ', depth * 2)).Append(go.name);
                foreach (Component c in go.GetComponents<Component>())
                {
                    // Newlines inside a text are escaped, so every object stays on one output
                    // line.
                    if (c is Text text) screen.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                    if (c is Button button) screen.Append(button.interactable ? " [button]" : " [button (disabled)]");
                    if (c is Image image && image.sprite != null) screen.Append(" <").Append(SpriteName(image.sprite)).Append('>');
                    // Pure white is left out and alpha is ignored. Example: the colour (1, 0.5, 0)
                    // prints #FF7F00, because 0.5 × 255 = 127.5 truncates to 127, which is 0x7F.
                    if (c is Graphic graphic && (graphic.color.r, graphic.color.g, graphic.color.b) != (1f, 1f, 1f))
                    {
                        screen.AppendFormat(" #{0:X2}{1:X2}{2:X2}", (int)(graphic.color.r * 255), (int)(graphic.color.g * 255), (int)(graphic.color.b * 255));
                    }
                    // Example: a slider value of 42 prints "42", and 0.5 prints "0.5".
                    if (c is Slider slider) screen.Append(" slider=").Append(slider.value.ToString("0.#", CultureInfo.InvariantCulture));
                    if (c is InputField input) screen.Append(" input \"").Append(input.text).Append('"');
                    if (c is Dropdown drop) screen.Append(" dropdown=").Append(drop.value);
                }
                screen.Append('\n');
            }

            return screen.ToString();
        }

        static string SpriteName(Sprite sprite)
        {
            // A sprite with a name prints that name. An unnamed sprite that has a texture prints
            // the texture's size instead; width 64 and height 32 print 64x32.
            return sprite.name != "" || sprite.texture == null ? sprite.name : sprite.texture.width + "x" + sprite.texture.height;
        }
    }
}
