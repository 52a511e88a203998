/*
 * Keeps one app-wide stack of back-key callbacks on a host object that is created on first use and
 * survives scene loads. Pressing Escape runs only the callback on top; screens register when
 * opened and delete their callback when closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fish
{
    public class BackKey : MonoBehaviour
    {
        public delegate void Callback();

        private static BackKey _inst;
        private Stack<Callback> _callbacks = new Stack<Callback>();

        /// <summary>
        /// Builds the host GameObject on first access, so callers never need one in the scene.
        /// </summary>
        private static BackKey inst
        {
            get
            {
                if (_inst == null)
                {
                    var go = new GameObject("BackKey");
                    _inst = go.AddComponent<BackKey>();
                    DontDestroyOnLoad(go);
                }
                return _inst;
            }
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && BackKey.inst._callbacks.Count > 0)
            {
                // Peek, not Pop: the callback stays on the stack until DelBackKey removes it.
                Callback c = BackKey.inst._callbacks.Peek();
                if (c.Target.ToString() != "null")
                {
                    c.Invoke();
                }
            }
        }

        public static void RegisterBackKey(Callback cback)
        {
            // A callback already on the stack is ignored, so each sits there at most once.
            if (!BackKey.inst._callbacks.Contains(cback))
            {
                BackKey.inst._callbacks.Push(cback);
            }
        }

        public static void DelBackKey(Callback cb)
        {
            if (BackKey.inst._callbacks.Contains(cb))
            {
                // Where enumerates top to bottom, and Reverse makes the rebuilt stack push bottom
                // first, which keeps the order. Example: top C, B, A, removing B: Where gives C,
                // A, Reverse gives A, C, and the new top is C.
                BackKey.inst._callbacks = new Stack<Callback>(BackKey.inst._callbacks.Where(c => c != cb).Reverse()); // 删掉它自己的, 不是栈顶的
            }
        }
    }
}
