/*
 * Binds a Lua script to a GameObject. Awake loads the file through LuaUtils.DoFile and keeps the
 * returned instance key. Init and each Unity lifecycle callback then call a function under that
 * key; Init calls the Lua Awake function. OnDestroy calls the Lua OnDestroy before RemoveTable
 * releases the instance, so the script can still use its table.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// lua组件
    /// </summary>
    [HotFix]
    public class LuaComponent : MonoBehaviour
    {
        /// <summary>
        /// lua文件路径
        /// </summary>
        public string luafile;

        /// <summary>
        /// 返回lua类名
        /// </summary>
        string className;

        void Awake()
        {
            // 加载lua代码
            className = LuaUtils.DoFile(luafile, gameObject);
        }

        public void Init(JObject jobj)
        {
            LuaUtils.Call($"{className}.Awake", gameObject);
        }

        void Start()
        {
            LuaUtils.Call($"{className}.Start", gameObject);
        }

        void OnEnable()
        {
            LuaUtils.Call($"{className}.OnEnable", gameObject);
        }

        void OnDisable()
        {
            LuaUtils.Call($"{className}.OnDisable", gameObject);
        }

        void OnDestroy()
        {
            LuaUtils.Call($"{className}.OnDestroy", gameObject);
            LuaUtils.RemoveTable(gameObject, className);
        }
    }
}
