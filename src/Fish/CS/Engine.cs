/*
 * MonoBehaviour hosting one script. On Awake the attached text asset is parsed and its top-level
 * statements run, which registers functions, button handlers and globals. The Unity callbacks
 * Start, OnEnable, OnDisable and OnDestroy then call script functions of the same name if they
 * exist. Variables live in a chain of Scope objects: each CallFunction pushes a child scope bound
 * to the parameters and pops it afterwards. Event and network-message subscriptions map a key to a
 * script function name and are released in OnDestroy.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish.CS
{
    public class Engine : MonoBehaviour
    {
        public TextAsset config;

        /// <summary>
        /// Stores the JSON under the name initData in whatever scope is current, so scripts can
        /// read it.
        /// </summary>
        public void Init(JObject jobj)
        {
            scope.SetObject("initData", jobj);
        }

        private void Awake()
        {
            if (config != null)
            {
                Parse(config.text);
            }
        }

        private void Start()
        {
            CallFunction("Start");
        }

        private void OnEnable()
        {
            CallFunction("OnEnable");
        }

        private void OnDisable()
        {
            CallFunction("OnDisable");
        }

        private void OnDestroy()
        {
            CallFunction("OnDestroy");
            // OnEvent and OnMessage are unsubscribed for every key still in the maps before the
            // maps are cleared.
            foreach (string key in _events.Keys)
            {
                EventCenter.IgnoreCS(key, OnEvent);
            }
            foreach (string key in _msgs.Keys)
            {
                NetCenter.IgnoreCS(key, OnMessage);
            }
            _events.Clear();
            _msgs.Clear();
        }

        /// <summary>
        /// A second ListenEvent for the same event keeps the first function name; only the
        /// subscription call is repeated.
        /// </summary>
        public void ListenEvent(string evt, string funcName)
        {
            if(!_events.ContainsKey(evt))
            {
                _events.Add(evt, funcName);
            }
            EventCenter.ListenCS(evt, OnEvent);
        }

        public void IgnoreEvent(string evt)
        {
            _events.Remove(evt);
            EventCenter.IgnoreCS(evt, OnEvent);
        }

        public void ListenMessage(string cmd, string funcName)
        {
            if (!_msgs.ContainsKey(cmd))
            {
                _msgs.Add(cmd, funcName);
            }
            NetCenter.ListenCS(cmd, OnMessage);
        }

        public void IgnoreMessage(string cmd)
        {
            _msgs.Remove(cmd);
            NetCenter.IgnoreCS(cmd, OnMessage);
        }

        /// <summary>
        /// Callback from EventCenter: events that are no longer in the map are ignored, and the
        /// event's array becomes the function arguments.
        /// </summary>
        private void OnEvent(string evt, object[] arr)
        {
            if (_events.ContainsKey(evt))
            {
                CallFunction(_events[evt], arr);
            }
        }

        /// <summary>
        /// The message payload is passed as the single argument of the mapped function.
        /// </summary>
        private void OnMessage(string cmd, object obj)
        {
            if(_msgs.ContainsKey(cmd))
            {
                CallFunction(_msgs[cmd], new object[] { obj });
            }
        }

        private Dictionary<string, string> _events = new Dictionary<string, string>();
        private Dictionary<string, string> _msgs = new Dictionary<string, string>();

        public void SetObject(string name, object obj)
        {
            scope.SetObject(name, obj);
        }

        public object GetObject(string name)
        {
            return scope.GetObject(name);
        }

        /// <summary>
        /// The first definition of a name wins; a later function with the same name is ignored.
        /// </summary>
        public void AddFunction(string funcName, Function func)
        {
            if (!funcs.ContainsKey(funcName))
            {
                funcs.Add(funcName, func);
            }
        }

        /// <summary>
        /// Overload for native callers: the arguments are already values. An unknown name returns
        /// null without touching the scope.
        /// </summary>
        public object CallFunction(string funcName, object[] args)
        {
            object rv = null;
            if (funcs.ContainsKey(funcName))
            {
                Function func = funcs[funcName];
                // PushScope and PopScope bracket the body, so parameters shadow outer names only
                // during the call.
                PushScope(func.parameters, args);
                rv = func.Execute();
                PopScope();
            }
            return rv;
        }

        /// <summary>
        /// Overload for script callers: arguments is unevaluated source text. It is evaluated after
        /// the new scope is pushed but before any parameter is bound.
        /// </summary>
        public object CallFunction(string funcName, string arguments = null)
        {
            object rv = null;
            if (funcs.ContainsKey(funcName))
            {
                Function func = funcs[funcName];
                PushScope(func.parameters, arguments);
                rv = func.Execute();
                PopScope();
            }
            return rv;
        }

        /// <summary>
        /// Finds a descendant by path under this transform; each click calls the named function
        /// with no arguments.
        /// </summary>
        public void ListenButton(string btnName, string funcName)
        {
            Transform child = transform.Find(btnName);
            Button btn = child.gameObject.GetComponent<Button>();
            btn.onClick.AddListener(() =>
            {
                CallFunction(funcName);
            });
        }

        /// <summary>
        /// Runs each top-level element once. Function and button blocks produce no Code; they
        /// register themselves while being parsed.
        /// </summary>
        private void Parse(string source)
        {
            List<Code> codes = Parser.Parse(this, source);
            for (int i = 0; i < codes.Count; i++)
            {
                Code code = codes[i];
                code.Execute();
            }
        }

        private void PushScope(string parameters, object[] args)
        {
            scope = new Scope(scope);
            string[] param = ParseParameters(parameters);
            if(param != null && args != null)
            {
                // Binds parameters and arguments pairwise. Extra arguments are dropped, and
                // parameters without an argument stay unset in the new scope.
                for (int i = 0, len1 = param.Length, len2 = args.Length; i < len1 && i < len2; i++)
                {
                    scope.SetObject(param[i], args[i]);
                }
            }
        }

        private void PushScope(string parameters, string arguments)
        {
            scope = new Scope(scope);
            string[] param = ParseParameters(parameters);
            object[] args = Evaluator.EvalArguments(this, arguments);
            if (param != null && args != null)
            {
                for (int i = 0, len1 = param.Length, len2 = args.Length; i < len1 && i < len2; i++)
                {
                    scope.SetObject(param[i], args[i]);
                }
            }
        }

        private void PopScope()
        {
            // Restores the parent scope, so every PushScope must be matched by exactly one
            // PopScope.
            scope = scope.parent;
        }

        /// <summary>
        /// Parameter text like 'int a, string b' yields {a, b}: each part keeps the text after its
        /// first space, and a part with no space is taken whole. Blank text returns null, so
        /// nothing is bound.
        /// </summary>
        private string[] ParseParameters(string parameters)
        {
            if(string.IsNullOrWhiteSpace(parameters))
            {
                return null;
            }
            List<string> list = new List<string>();
            string[] sources = parameters.Split(',');
            for (int i = 0, len = sources.Length; i < len; i++)
            {
                string str = sources[i].Trim();
                int index = str.IndexOf(' ') + 1;
                string name = str.Substring(index, str.Length - index);
                list.Add(name);
            }
            return list.ToArray();
        }

        private Scope scope = new Scope();
        private Dictionary<string, Function> funcs = new Dictionary<string, Function>();
    }
}
