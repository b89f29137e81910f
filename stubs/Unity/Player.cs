// Stand-in for the Unity player (not the engine): the scene's GameManager, the frame loop, and
// typed commands in place of touches: show, click PATH, type PATH TEXT, down PATH, up PATH,
// open PANEL ARG..., quit. PATH is a hierarchy path such as PanelLogin/serverList/0.
using System;
using System.Linq;
using System.Threading;
using Framework.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
    public static class Player {
        public static void Main(string[] args) {
            Start(!args.Contains("--sdk"));
            string line;
            while ((line = Console.ReadLine()) != null && line != "quit") {
                Run(line);
            }
        }

        /// <summary>
        /// The scene: GameManager wakes, then takes enableGM as the scene sets it, before Start.
        /// </summary>
        public static void Start(bool enableGM) {
            new GameObject("GameManager").AddComponent<GameManager>().enableGM = enableGM;
            Frames();
        }

        /// <summary>
        /// Runs ten frames, and more while a request waits for its answer.
        /// </summary>
        public static void Frames() {
            for (int i = 0; i < 10 || (PanelManager.inst.IsOpen<PanelNetHoldOn>() && i < 250); i++) {
                var behaviours = GameObject.all.Where(go => go.activeInHierarchy)
                    .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
                foreach (var behaviour in behaviours.Where(b => b && b.enabled && b.awoken)) {
                    if (!behaviour.started) {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                    behaviour.Call("Update");
                }
                Thread.Sleep(20);
            }
        }

        public static void Run(string line) {
            var words = line.Split(' ', 3);
            var go = words.Length > 1 ? Find(words[1]) : null;
            if (go == null && words[0] != "show" && words[0] != "open") {
                Console.WriteLine("no object at " + (words.Length > 1 ? words[1] : "") + ": show lists them");
                return;
            }
            switch (words[0]) {
                case "show":
                    var panels = GameObject.all.Where(p => p.transform.parent == null && p.GetComponent<UIPanel>() != null);
                    foreach (var panel in panels.OrderBy(p => p.GetComponent<Canvas>().sortingOrder)) {
                        Show(panel, 0);
                    }
                    break;
                case "click":
                    var toggle = go.GetComponent<Toggle>();
                    var button = go.GetComponentInChildren<Button>();
                    if (toggle) {
                        toggle.isOn = !toggle.isOn;
                    } else if (button && button.enabled) {
                        button.onClick.Invoke();
                    }
                    break;
                case "type":
                    var text = words.Length > 2 ? words[2] : "";
                    var input = go.GetComponent<InputField>();
                    var dropdown = go.GetComponent<Dropdown>();
                    if (input) {
                        input.text = text;
                    } else if (dropdown) {
                        dropdown.value = int.Parse(text);
                    } else {
                        go.GetComponent<Toggle>().isOn = bool.Parse(text);
                    }
                    break;
                case "down":
                    go.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
                    break;
                case "up":
                    go.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
                    break;
                case "open":
                    var args = line.Split(' ').Skip(2).Select(Parse).ToArray();
                    PanelManager.inst.OpenPanel(typeof(Player).Assembly.GetType(line.Split(' ')[1]), args);
                    break;
            }
            Frames();
        }

        /// <summary>
        /// An int, true/false, or Type:{json} read with JsonUtility.
        /// </summary>
        static object Parse(string arg) {
            var colon = arg.IndexOf(':');
            if (colon > 0) {
                return JsonUtility.FromJson(arg.Substring(colon + 1), typeof(Player).Assembly.GetType(arg.Substring(0, colon)));
            }
            return bool.TryParse(arg, out var flag) ? flag : int.Parse(arg);
        }

        static GameObject Find(string path) {
            var names = path.Split('/', 2);
            var root = GameObject.all.FirstOrDefault(go => go.transform.parent == null && go.name == names[0]);
            return names.Length == 1 || root == null ? root : root.transform.Find(names[1])?.gameObject;
        }

        static void Show(GameObject go, int depth) {
            var parts = go.components.Select(Describe).Where(s => s != null);
            Console.WriteLine($"{new string(' ', depth * 2)}{go.name}: {string.Join(", ", parts)}");
            foreach (var child in go.transform.children.Where(c => c.gameObject.activeSelf)) {
                Show(child.gameObject, depth + 1);
            }
        }

        static string Describe(Component component) {
            switch (component) {
                case Canvas canvas:
                    return "order " + canvas.sortingOrder;
                case Text text:
                    return $"\"{text.text}\"" + (text.color.Equals(Color.white) ? "" : " " + text.color);
                case InputField input:
                    return $"input \"{input.text}\"";
                case Dropdown dropdown:
                    return $"dropdown {dropdown.value} [{string.Join(", ", dropdown.options)}]";
                case Toggle toggle:
                    return "toggle " + (toggle.isOn ? "on" : "off");
                case Button button:
                    return button.enabled ? "button" : "button disabled";
                case Image image:
                    return image.sprite ? "image " + image.sprite.name : null;
                case Animator animator:
                    return "animator " + animator.state;
            }
            return null;
        }
    }
}
