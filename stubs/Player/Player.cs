// Stand-in for the Unity player: installs the app's StreamingAssets in the run folder, builds scene `boot` and every
// scene SceneManager.LoadScene names (a Canvas with the scene's script and the tagged roots the scripts look up), gives
// the absent prefabs their root scripts and buttons (data/prefabs.txt), runs frames and follows a play script.
// Usage: mono Player.exe <play script> [--data DIR] [--run DIR] [--fast]
// Play script lines: wait <s> | click <path> | type <path> <text> | touch <x> <y> | key <KeyCode> | dump | until <text> [s] | quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StandIn
{
    public static class Player
    {
        public const float Frame = 1 / 30f;
        // scene -> the scene script on its Canvas, and whether the scene handles the back key (SceneExit)
        static readonly Dictionary<string, (string script, bool exit)> scenes = new Dictionary<string, (string, bool)>
        {
            ["boot"] = ("SceneBoot", false), ["loading"] = ("SceneLoading", false), ["login"] = ("SceneLogin", true),
            ["lobby"] = ("SceneLobby", true), ["game"] = ("SceneGame", true), ["guide"] = ("SceneGuide", true),
        };
        static readonly string[] tagged = { "View", "Popup", "PopTop", "EffectRoot", "EffectUpperRoot", "Background" };
        static readonly string[] others = { "UIRoot", "UI", "loading" };
        static readonly string[] roots3D = { "Root3D", "RootUI", "Camera_Main", "Camera_Effect", "Camera_EffectBloom" };
        // prefab name -> lines "path<TAB>Component" or "path<TAB>click<TAB>Component.Method" (paths start at the prefab)
        static readonly Dictionary<string, List<string[]>> prefabs = new Dictionary<string, List<string[]>>();
        static Assembly game;
        public static bool realTime;

        /// <summary>Prepares the run folder and builds scene boot (the first frame runs on the next Step).</summary>
        public static void Boot(string dataDir, string runDir)
        {
            runDir = Path.GetFullPath(runDir);
            Environment.SetEnvironmentVariable("FISH_RUN_DIR", runDir);
            Copy(Path.Combine(dataDir, "StreamingAssets"), Path.Combine(runDir, "StreamingAssets"));
            game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp")
                ?? Assembly.Load("Assembly-CSharp");
            prefabs.Clear();
            foreach (var l in File.ReadAllLines(Path.Combine(dataDir, "prefabs.txt")))
            {
                if (l.Trim() == "" || l.StartsWith("#")) continue;
                var c = l.Split('\t');
                string name = c[0].Split('/')[0];
                if (!prefabs.TryGetValue(name, out var list)) prefabs[name] = list = new List<string[]>();
                list.Add(c);
            }
            SceneManager.sceneBuilder = BuildScene;
            EngineLoop.Instantiated = FitClone;
            BuildScene("boot");
        }

        static void Copy(string from, string to)
        {
            if (!Directory.Exists(from)) return;
            foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var t = Path.Combine(to, f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(t));
                File.Copy(f, t, true);
            }
        }

        public static Type GameType(string name) => game.GetType("Fish." + name) ?? game.GetType(name);
        static Type EngineType(string name) => typeof(Button).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

        static void BuildScene(string name)
        {
            if (!scenes.TryGetValue(name, out var s)) { Debug.LogError("Player: no scene " + name); return; }
            var type = GameType(s.script);
            if (type == null) { Debug.LogError($"Player: scene {name}: script {s.script} is not in the build"); return; }
            var canvas = new GameObject("Canvas") { isPlaceholder = true };
            canvas.AddComponent<Canvas>();
            foreach (var t in tagged) Child(canvas, t).tag = t;
            AddScript(canvas.transform.Find("Popup").gameObject, GameType("UIPopup"), 0); // the popup roots' own scripts
            AddScript(canvas.transform.Find("PopTop").gameObject, GameType("PopTop"), 0);
            foreach (var o in others) Child(canvas, o);
            Child(canvas, "scene_" + name); // the scene's own objects: prefabs.txt gives them as prefab "scene_<name>"
            if (name == "game" || name == "guide") foreach (var r in roots3D) new GameObject(r) { isPlaceholder = true };
            new GameObject("EventSystem").AddComponent<EventSystem>();
            EventSystem.current = null;
            AddScript(canvas, type, 2);
            if (s.exit) AddScript(canvas, GameType("SceneExit"), 0);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name) { isPlaceholder = true };
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // Adds a game script to a blank object; its null serialized fields of game component types get a blank child
        // named after the field holding that component, as the scene or prefab file would give them.
        static Component AddScript(GameObject go, Type type, int depth)
        {
            if (type == null) return null;
            var c = go.GetComponent(type) ?? go.AddComponent(type);
            if (depth <= 0) return c;
            for (var t = type; t != null && t.Assembly == game; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField")) && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)
                        && f.FieldType.Assembly == game && !f.FieldType.IsAbstract && f.GetValue(c) == null)
                        f.SetValue(c, AddScript(go.transform.Find(f.Name).gameObject, f.FieldType, depth - 1));
            return c;
        }

        // The instantiated prefabs that have no file are blank: give them what prefabs.txt says.
        static void FitPrefabs(GameObject only = null)
        {
            foreach (var go in (only == null ? AllObjects() : only.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)).ToList())
            {
                // (a child named after its prefab, e.g. BtnCharge's field btnCharge in prefab btnCharge, is not an instance)
                if (!go.isPlaceholder || go.transform.parent?.name == go.name || !prefabs.TryGetValue(go.name.Replace("(Clone)", ""), out var lines)) continue;
                var first = lines[0];
                var rootType = GameType(first[1]);
                if (rootType == null || go.GetComponent(rootType) != null) continue;
                // loaded as another script (Asset.LoadPrefab<T>): a same-named prefab of another bundle (ui_common/notice, a red dot)
                if (go.GetComponents<MonoBehaviour>().Any(c => c.GetType().Assembly == game && c.GetType().Name != "UIPopupProperty")) continue;
                // the prefab's objects and fields all exist before its scripts wake (a scroll view's Awake takes its first child)
                bool active = go.activeSelf;
                go.SetActive(false);
                foreach (var l in lines)
                    if (l[0].Contains("/")) go.transform.Find(l[0].Substring(l[0].IndexOf('/') + 1));
                foreach (var l in lines)
                {
                    var path = l[0].Substring(l[0].IndexOf('/') + 1);
                    var target = l[0].Contains("/") ? go.transform.Find(path).gameObject : go;
                    if (l[1] == "click")
                    {
                        var m = l[2].Split('.', '(', ')'); // Script.Method or Script.Method(3): the int argument the onClick gives
                        var args = m.Length > 2 && m[2] != "" ? new object[] { int.Parse(m[2]) } : null;
                        var ownerType = GameType(m[0]);
                        var owner = go.GetComponentsInChildren<Component>(true).FirstOrDefault(c => ownerType != null && ownerType.IsInstanceOfType(c));
                        var method = owner?.GetType().GetMethod(m[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args == null ? Type.EmptyTypes : new[] { typeof(int) }, null);
                        if (method == null) { Debug.LogError("Player: prefabs.txt: no " + l[2]); continue; }
                        target.GetComponent<Button>().onClick.AddListener(() =>
                        {   // as in Unity, an exception in a click handler is logged and the player goes on
                            try { method.Invoke(owner, args); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                        });
                    }
                    else if (l[1] == "fill") // path fill Script.field child1 child2 ...: the field holds that child (an array: those children)
                    {
                        var m = l[2].Split('.');
                        var owner = target.GetComponent(GameType(m[0]));
                        var f = owner?.GetType().GetField(m[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (f == null) { Debug.LogError("Player: prefabs.txt: no field " + l[2]); continue; }
                        var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                        var items = l[3].Split(' ').Select(n => target.transform.Find(n).gameObject)
                            .Select(c => et == typeof(GameObject) ? c : (object)c.GetComponent(et)).ToArray();
                        if (!f.FieldType.IsArray) { f.SetValue(owner, items[0]); continue; }
                        var arr = Array.CreateInstance(et, items.Length);
                        Array.Copy(items, arr, items.Length);
                        f.SetValue(owner, arr);
                    }
                    else if (l[1] == "inactive") target.SetActive(false);
                    else if (GameType(l[1]) == null && EngineType(l[1]) is Type et) { if (target.GetComponent(et) == null) target.AddComponent(et); }
                    else AddScript(target, GameType(l[1]), 2);
                }
                go.SetActive(active);
            }
        }

        // A blank prefab's clone gets its parts before its scripts wake (Asset.LoadPrefab<T>, UIPopup.Load<T> use the clone at once).
        static void FitClone(GameObject go)
        {
            bool active = go.activeSelf;
            go.SetActive(false);
            FitPrefabs(go);
            go.SetActive(active);
        }

        static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(EngineLoop.Roots.Select(r => r.transform));
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = 0; i < t.childCount; i++) stack.Push(t.GetChild(i));
            }
        }

        public static void Step()
        {
            FitPrefabs();
            EngineLoop.Step(Frame);
            FitPrefabs();
            if (realTime) Thread.Sleep((int)(Frame * 1000));
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !EngineLoop.quitRequested; t += Frame) Step();
        }

        public static bool Until(string text, float timeout)
        {
            for (float t = 0; t < timeout && !EngineLoop.quitRequested; t += Frame)
            {
                if (ScreenDump.Dump().Contains(text)) return true;
                Step();
                if (!realTime) Thread.Sleep(2); // lets the HTTP and socket threads answer
            }
            return ScreenDump.Dump().Contains(text);
        }

        /// <summary>Finds an active object by path ("Canvas/UIRoot/login/...") or by the end of its path or its name.</summary>
        public static GameObject Find(string path)
        {
            var all = AllObjects().Where(g => g.activeInHierarchy).ToList();
            return all.FirstOrDefault(g => PathOf(g) == path) ?? all.FirstOrDefault(g => PathOf(g).EndsWith("/" + path));
        }

        static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        /// <summary>Runs one play script line; false on quit or a failed step.</summary>
        public static bool Do(string line)
        {
            var w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            Console.WriteLine("> " + line.Trim());
            switch (w[0])
            {
                case "wait": Run(float.Parse(w[1])); return true;
                case "dump": Console.Write(ScreenDump.Dump()); return true;
                case "quit": return false;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Step(); return true;
                case "touch":
                    var p = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
                    Input.MouseDown(0, p); Step(); Input.MouseUp(0, p); Step(); return true;
                case "until":
                    var u = line.Trim().Substring(6).Trim();
                    float timeout = 30;
                    int sp = u.LastIndexOf(' ');
                    if (sp > 0 && float.TryParse(u.Substring(sp + 1), out var to)) { timeout = to; u = u.Substring(0, sp); }
                    if (Until(u, timeout)) return true;
                    Console.WriteLine($"until: \"{u}\" not shown in {timeout} s");
                    return false;
            }
            var go = Find(w[1]);
            if (go == null) { Console.WriteLine("no active object " + w[1]); return false; }
            if (w[0] == "click") EventSystem.SimulateClick(go);
            else if (w[0] == "type")
            {
                string text = w.Length > 2 ? w[2] : "";
                var tmp = go.GetComponent<TMPro.TMP_InputField>();
                var field = go.GetComponent<InputField>();
                if (tmp != null) { tmp.text = text; tmp.onEndEdit.Invoke(text); }
                else if (field != null) { field.text = text; field.onEndEdit.Invoke(text); }
            }
            else { Console.WriteLine("unknown step " + w[0]); return false; }
            Step();
            return true;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: Player.exe <play script> [--data DIR] [--run DIR] [--fast]"); return 2; }
            string data = "data", run = "run";
            realTime = true;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--run") run = args[++i];
                else if (args[i] == "--fast") realTime = false;
            }
            Boot(data, run);
            foreach (var line in File.ReadAllLines(args[0]))
                if (EngineLoop.quitRequested || !Do(line)) break;
            return 0;
        }
    }
}
