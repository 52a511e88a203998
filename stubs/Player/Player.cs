// Stand-in for the Unity player: installs the app's StreamingAssets in the run folder, builds scene `boot` and every
// scene SceneManager.LoadScene names (a Canvas with the scene's script and the tagged roots the scripts look up), gives
// the absent prefabs their root scripts and buttons (data/prefabs.txt), runs frames and follows a play script.
// Usage: mono Player.exe <play script> [--data DIR] [--run DIR] [--fast] [--http-port N]
// Play script lines (a path may end in #n: the n-th same-named object): wait <s> | click <path> | type <path> <text> | touch <x> <y> [path] | key <KeyCode> | dump | until <text> [s] | quit
//   | hold <path> <s> [off] (a held button: lifted over it, or slid off first) | slide <path> <value> (a slider dragged to the value)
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
        static readonly HashSet<GameObject> scriptless = new HashSet<GameObject>();
        public static bool realTime;

        /// <summary>Prepares the run folder and builds scene boot (the first frame runs on the next Step).
        /// httpPort: the stand-in server's HTTP port, written into the run's settings and cj_public.json (BIReportUrl) (else their own).</summary>
        public static void Boot(string dataDir, string runDir, int httpPort = 0)
        {
            foreach (var r in EngineLoop.Roots.ToList()) UnityEngine.Object.DestroyImmediate(r); // a new start of the program
            runDir = Path.GetFullPath(runDir);
            Environment.SetEnvironmentVariable("FISH_RUN_DIR", runDir);
            System.Net.ServicePointManager.DefaultConnectionLimit = 64; // Unity has no 2-connections-per-host limit: in force before the first request
            System.Threading.ThreadPool.SetMinThreads(32, 32); // the game's HTTP requests (Task.Run, HttpWebRequest) start at once, not after the pool grows
            Copy(Path.Combine(dataDir, "StreamingAssets"), Path.Combine(runDir, "StreamingAssets"));
            foreach (var settings in new[] { Path.Combine(runDir, "StreamingAssets", "settings.json"), Path.Combine(runDir, "StreamingAssets", "config", "cj_public.json") })
                if (httpPort > 0)
                    File.WriteAllText(settings, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(settings), @"//127\.0\.0\.1:\d+/", "//127.0.0.1:" + httpPort + "/"));
            game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp")
                ?? Assembly.Load("Assembly-CSharp");
            // a program booted before in this process (tests) ends first: its socket closes, its objects and their
            // coroutines go, and the game's own reload forgets its user, manifest and bundles (other static state stays)
            foreach (var m in new[] { "NetCenter.Close", "NetCenter.Clear", "Me.ForceLogout", "Res.ResetManifest", "Asset.ReleaseAll" })
                GameType(m.Split('.')[0]).GetMethod(m.Split('.')[1], BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null).Invoke(null, null);
            foreach (var r in EngineLoop.Roots.ToList()) UnityEngine.Object.DestroyImmediate(r);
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
            if (name == "game" || name == "guide") canvas.GetComponent<Canvas>().worldCamera = GameObject.Find("Camera_Main").AddComponent<Camera>(); // the canvas's camera
            new GameObject("EventSystem").AddComponent<EventSystem>();
            EventSystem.current = null;
            canvas.SetActive(false); // the scene file's fields are set before the scripts wake
            // the scene file's own objects: prefabs.txt lines "@scene/<root object>/<path>..." (e.g. @game/Root3D/game_view)
            if (prefabs.TryGetValue("@" + name, out var own))
                foreach (var l in own)
                {
                    var p = l[0].Split(new[] { '/' }, 3);
                    var root = EngineLoop.Roots.First(r => r.name == p[1]);
                    Apply(root, new[] { p.Length > 2 ? p[1] + "/" + p[2] : p[1] }.Concat(l.Skip(1)).ToArray())?.Invoke();
                }
            AddScript(canvas, type, 2);
            if (s.exit) AddScript(canvas, GameType("SceneExit"), 0);
            canvas.SetActive(true);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name) { isPlaceholder = true };
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // Adds a game script to a blank object; its null serialized fields of game component types get the object's own
        // component of that type or a blank child named after the field holding one, as the scene or prefab file would give them.
        static Component AddScript(GameObject go, Type type, int depth)
        {
            if (type == null) return null;
            var c = go.GetComponent(type) ?? go.AddComponent(type);
            if (depth <= 0) return c;
            for (var t = type; t != null && t.Assembly == game; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField")) && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)
                        && f.FieldType.Assembly == game && !f.FieldType.IsAbstract && f.GetValue(c) == null)
                        f.SetValue(c, go.GetComponent(f.FieldType) ?? Ancestor(go, f.FieldType) ?? AddScript(go.transform.Find(f.Name).gameObject, f.FieldType, depth - 1));
            return c;
        }

        // A part's reference to the script of the prefab it sits in (DailyTaskItem.dailyTask) is that script, not a new one.
        static Component Ancestor(GameObject go, Type type)
        {
            for (var t = go.transform.parent; t != null; t = t.parent)
                if (t.gameObject.GetComponent(type) is Component c) return c;
            return null;
        }

        // The instantiated prefabs that have no file are blank: give them what prefabs.txt says.
        static void FitPrefabs()
        {
            foreach (var go in AllObjects().ToList())
                // (not a child named after its prefab: BtnCharge's field btnCharge in prefab btnCharge)
                if (go.isPlaceholder && go.transform.parent?.name != go.name && Lines(go, go.name, out var lines)) Fit(go, lines);
        }

        // A blank prefab's clone gets its parts before its scripts wake, as the prefab file would give them
        // (Asset.LoadPrefab<T> uses the clone at once).
        static void FitClone(GameObject go)
        {
            var name = go.name.EndsWith("(Clone)") ? go.name.Substring(0, go.name.Length - 7) : go.name;
            if (go.isPlaceholder && Lines(go, name, out var lines)) Fit(go, lines);
        }

        // a prefab's lines: "bundle:name" ones where names clash between bundles (ui_artifact:main), else by name
        static bool Lines(GameObject go, string name, out List<string[]> lines) =>
            prefabs.TryGetValue(go.bundle + ":" + name, out lines) || prefabs.TryGetValue(name, out lines);

        static void Fit(GameObject go, List<string[]> lines)
        {
            // a prefab of engine parts only: its root's component; one without a root script (only inactive children) is fitted once
            var rootType = GameType(lines[0][1]) ?? EngineType(lines[0][1]);
            if (rootType == null ? !scriptless.Add(go) : go.GetComponents<Component>().Any(rootType.IsInstanceOfType)) return;
            // loaded as another script (Asset.LoadPrefab<T>): a same-named prefab of another bundle (ui_common/notice, a red dot)
            if (go.GetComponents<MonoBehaviour>().Any(c => c.GetType().Assembly == game && c.GetType().Name != "UIPopupProperty")) return;
            // the prefab's objects and fields all exist before its scripts wake (a scroll view's Awake takes its first child)
            bool active = go.activeSelf;
            go.SetActive(false);
            foreach (var l in lines)
                if (l[0].Contains("/")) go.transform.Find(l[0].Substring(l[0].IndexOf('/') + 1));
            foreach (var set in lines.Select(l => Apply(go, l)).ToList()) set?.Invoke();
            go.SetActive(active && !lines.Any(l => !l[0].Contains("/") && l[1] == "inactive"));
        }

        // Adds a line's script, click, field or inactive state; returns the setting of its field values, done after all lines.
        static Action Apply(GameObject go, string[] l)
        {
            var path = l[0].Substring(l[0].IndexOf('/') + 1);
            var target = l[0].Contains("/") ? go.transform.Find(path).gameObject : go;
            if (l[1] == "click" || l[1] == "on")
            {
                var m = l[l[1] == "on" ? 3 : 2].Split('.', '(', ')'); // Script.Method, Script.Method(3) or Script.Method("3"): the int or string argument the onClick gives
                var args = m.Length > 2 && m[2] != "" ? new object[] { m[2].StartsWith("\"") ? (object)m[2].Trim('"') : int.Parse(m[2]) } : null;
                var ownerType = GameType(m[0]);
                var owner = target.GetComponents<Component>().Concat(go.GetComponentsInChildren<Component>(true)).FirstOrDefault(c => ownerType != null && ownerType.IsInstanceOfType(c)); // the button's own script first
                var method = owner?.GetType().GetMethod(m[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args == null ? Type.EmptyTypes : new[] { args[0].GetType() }, null);
                if (method == null) { Debug.LogError("Player: prefabs.txt: no " + l[l[1] == "on" ? 3 : 2]); return null; }
                // path on Component.event Script.Method: another event of the object's component (ButtonPress.onLongPress, Slider.onValueChanged, InputField.onEndEdit)
                var e = l[1] == "click" ? target.GetComponent<Button>().onClick : Member(target.GetComponent(GameType(l[2].Split('.')[0]) ?? EngineType(l[2].Split('.')[0])), l[2].Split('.')[1]) as UnityEngine.Events.UnityEventBase;
                if (e == null) { Debug.LogError("Player: prefabs.txt: no event " + l[2]); return null; }
                e.AddPersistentListener(owner, method, args); // clones keep it, as Unity's do
            }
            else if (l[1] == "fill") // path fill Script.field child1 child2 ...: the field holds that child (an array: those children)
            {
                var m = l[2].Split('.');
                var owner = target.GetComponent(GameType(m[0]));
                var f = owner?.GetType().GetField(m[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) { Debug.LogError("Player: prefabs.txt: no field " + l[2]); return null; }
                SetChildren(owner, f, target, l[3].Split(' '));
            }
            else if (l[1] == "event") // path event Script.Method seconds [start]: an event of the clip the object plays when it wakes (clips are absent)
            {
                var m = l[2].Split('.');
                var owner = target.GetComponent(GameType(m[0])) as MonoBehaviour;
                if (owner == null) { Debug.LogError("Player: prefabs.txt: no " + l[2]); return null; }
                // start: the clip plays when the object's Animator plays that state or a parameter takes that value (aniType=1)
                if (l.Length > 4) target.GetComponent<Animator>().AddClipEvent(l[4], () => owner.Invoke(m[1], float.Parse(l[3], System.Globalization.CultureInfo.InvariantCulture)));
                else return () => owner.Invoke(m[1], float.Parse(l[3], System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (l[1] == "inactive") target.SetActive(false);
            else if (l[1] == "array") FillArray(target, l[2].Split('.'), int.Parse(l[3]));
            else
            {
                var et = GameType(l[1]) == null ? EngineType(l[1]) : null; // an engine component: its own (Toggle, Slider maxValue=10)
                var c = et != null ? target.GetComponent(et) ?? target.AddComponent(et) : AddScript(target, GameType(l[1]), 1); // deeper scripts are listed (a blank child would shift a list's items)
                if (l.Length < 3) return null;
                return () =>
                {
                    // serialized values the prefab file keeps: field=value (numbers, text) or field=a,b,c (an array of children)
                    foreach (var kv in l.Skip(2).Select(a => a.Split(new[] { '=' }, 2)))
                    {
                        var f = c?.GetType().GetField(kv[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (f == null && c?.GetType().GetProperty(kv[0]) is PropertyInfo pi) // (a Sprite: a blank one of that name, Image sprite=icon)
                        {
                            pi.SetValue(c, pi.PropertyType == typeof(Sprite) ? Sprite.Create(new Texture2D(1, 1) { name = kv[1] }, new Rect(0, 0, 1, 1), Vector2.zero)
                                : Convert.ChangeType(kv[1], pi.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
                            continue;
                        }
                        if (f == null) { Debug.LogError($"Player: prefabs.txt: no {l[1]}.{kv[0]}"); continue; }
                        if (f.FieldType.IsArray) SetChildren(c, f, target, kv[1].Split(','));
                        else f.SetValue(c, Convert.ChangeType(kv[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                    }
                };
            }
            return null;
        }

        // A component's field or property by name (an event: ButtonPress.onLongPress is a field, Slider.onValueChanged a property);
        // an EventTrigger's event (PointerDown): the callback of a new entry of it, as the prefab's entry list holds it.
        static object Member(Component c, string name)
        {
            if (c is EventTrigger t && Enum.TryParse(name, out EventTriggerType id))
            {
                t.triggers.Add(new EventTrigger.Entry { eventID = id });
                return t.triggers.Last().callback;
            }
            return c?.GetType().GetField(name)?.GetValue(c) ?? c?.GetType().GetProperty(name)?.GetValue(c);
        }

        // A field that holds the named children of target (an array field: all of them; else the first).
        static void SetChildren(Component owner, FieldInfo f, GameObject target, string[] names)
        {
            var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            var items = names.Select(n => n == "." ? target : target.transform.Find(n).gameObject) // ".": the object itself
                .Select(c => et == typeof(GameObject) ? c : (object)c.GetComponent(et)).ToArray();
            if (!f.FieldType.IsArray) { f.SetValue(owner, items[0]); return; }
            var arr = Array.CreateInstance(et, items.Length);
            Array.Copy(items, arr, items.Length);
            f.SetValue(owner, arr);
        }

        // An array field the prefab file fills: n blank children named field0..field(n-1).
        static void FillArray(GameObject target, string[] m, int n)
        {
            var owner = target.GetComponent(GameType(m[0]));
            var f = owner?.GetType().GetField(m[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null || !f.FieldType.IsArray) { Debug.LogError("Player: prefabs.txt: no array " + string.Join(".", m)); return; }
            var et = f.FieldType.GetElementType();
            var arr = Array.CreateInstance(et, n);
            for (int i = 0; i < n && et == typeof(Sprite); i++) // the sprites the prefab file refers to: blank ones
                arr.SetValue(Sprite.Create(new Texture2D(1, 1) { name = m[1] + i }, new Rect(0, 0, 1, 1), Vector2.zero), i);
            for (int i = 0; i < n && et != typeof(Sprite); i++)
            {
                var child = target.transform.Find(m[1] + i).gameObject;
                arr.SetValue(et == typeof(GameObject) ? child : (object)(child.GetComponent(et) ?? AddScript(child, et, 1)), i);
            }
            f.SetValue(owner, arr);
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
            for (float t = 0; t < seconds && !EngineLoop.quitRequested; t += Frame) { Step(); if (!realTime) Thread.Sleep(2); }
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
            int hash = path.LastIndexOf('#'); // path#n: the n-th (from 0) of the same-named objects, in screen order
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out var n))
                return EngineLoop.Roots.SelectMany(r => InOrder(r.transform)).Where(g => g.activeInHierarchy)
                    .Where(g => PathOf(g) == path.Substring(0, hash) || PathOf(g).EndsWith("/" + path.Substring(0, hash))).ElementAtOrDefault(n);
            var all = AllObjects().Where(g => g.activeInHierarchy).ToList();
            return all.FirstOrDefault(g => PathOf(g) == path) ?? all.FirstOrDefault(g => PathOf(g).EndsWith("/" + path));
        }

        static IEnumerable<GameObject> InOrder(Transform t)
        {
            yield return t.gameObject;
            for (int i = 0; i < t.childCount; i++) foreach (var g in InOrder(t.GetChild(i))) yield return g;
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
                    // touch x y [path]: the screen point; the pointer events go to the object at path (no raycasting)
                    var tw = line.Trim().Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
                    var p = new Vector2(float.Parse(tw[1]), float.Parse(tw[2]));
                    var hit = tw.Length > 3 ? Find(tw[3]) : null;
                    if (tw.Length > 3 && hit == null) { Console.WriteLine("no active object " + tw[3]); return false; }
                    var pd = new PointerEventData(EventSystem.current) { position = p, pressPosition = p };
                    Input.MouseDown(0, p);
                    if (hit != null) EventSystem.Execute<IPointerDownHandler>(hit, h => h.OnPointerDown(pd));
                    Step();
                    Input.MouseUp(0, p);
                    if (hit != null) { EventSystem.Execute<IPointerUpHandler>(hit, h => h.OnPointerUp(pd)); EventSystem.Execute<IPointerClickHandler>(hit, h => h.OnPointerClick(pd)); }
                    Step(); return true;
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
            else if (w[0] == "hold" || w[0] == "slide")
            {
                // hold <path> <s> [off]: the finger stays s seconds on the object, then lifts over it (a click) or slides off first;
                // slide <path> <value>: the finger drags the slider to the value and lifts
                var a = w[2].Split(' ');
                var pd = new PointerEventData(EventSystem.current);
                EventSystem.Execute<IPointerDownHandler>(go, h => h.OnPointerDown(pd));
                if (w[0] == "hold") Run(float.Parse(a[0], System.Globalization.CultureInfo.InvariantCulture));
                else if (go.GetComponents<Slider>().FirstOrDefault() is Slider sl && sl.interactable) sl.value = float.Parse(a[0], System.Globalization.CultureInfo.InvariantCulture);
                if (a.Length > 1 && a[1] == "off") EventSystem.Execute<IPointerExitHandler>(go, h => h.OnPointerExit(pd));
                EventSystem.Execute<IPointerUpHandler>(go, h => h.OnPointerUp(pd));
                if (w[0] == "hold" && a.Length == 1) EventSystem.Execute<IPointerClickHandler>(go, h => h.OnPointerClick(pd));
            }
            else if (w[0] == "type")
            {
                string text = w.Length > 2 ? w[2] : "";
                // the field's own components only (GetComponent would add one to a blank object); a bare Text is the
                // text component of an input field whose script reads the Text
                var tmp = go.GetComponents<TMPro.TMP_InputField>().FirstOrDefault();
                var field = go.GetComponents<InputField>().FirstOrDefault();
                var label = go.GetComponents<Text>().FirstOrDefault();
                if (label != null) label.text = text; // (beside an input field: the field's text component, read at its end of editing)
                if (tmp != null) { tmp.text = text; tmp.onEndEdit.Invoke(text); }
                else if (field != null) { field.text = text; field.onEndEdit.Invoke(text); }
                else if (label == null) { Console.WriteLine("no input field " + w[1]); return false; }
            }
            else { Console.WriteLine("unknown step " + w[0]); return false; }
            Step();
            return true;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: Player.exe <play script> [--data DIR] [--run DIR] [--fast] [--http-port N]"); return 2; }
            string data = "data", run = "run";
            int httpPort = 0;
            realTime = true;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--run") run = args[++i];
                else if (args[i] == "--fast") realTime = false;
                else if (args[i] == "--http-port") httpPort = int.Parse(args[++i]);
            }
            Boot(data, run, httpPort);
            foreach (var line in File.ReadAllLines(args[0]))
            {
                if (EngineLoop.quitRequested || line.Trim() == "quit") break;
                if (!Do(line)) return 1; // a step that failed: the exit code tells
            }
            return 0;
        }
    }
}
