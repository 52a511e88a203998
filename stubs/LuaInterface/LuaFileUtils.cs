// Small working replacement for tolua's LuaFileUtils, written from its callers: finds Lua files in search
// folders (<run dir>/Lua, the run dir being $FISH_RUN_DIR or ./run, plus AddSearchPath). Bundles hold no
// Lua source here, so files are read from the folders whether or not beZip is set.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        static LuaFileUtils instance;
        public static LuaFileUtils Instance => instance ?? (instance = new LuaFileUtils());

        public bool beZip = false;
        readonly List<string> searchPaths = new List<string>();
        readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        public LuaFileUtils()
        {
            string run = Environment.GetEnvironmentVariable("FISH_RUN_DIR");
            AddSearchPath(Path.Combine(string.IsNullOrEmpty(run) ? "run" : run, "Lua"));
        }

        public void AddSearchPath(string dir)
        {
            dir = Path.GetFullPath(dir);
            if (!searchPaths.Contains(dir)) searchPaths.Add(dir);
        }

        public void AddSearchBundle(string name, AssetBundle bundle) => bundles[name] = bundle;

        public string FindFile(string fileName)
        {
            if (!fileName.EndsWith(".lua")) fileName += ".lua";
            if (Path.IsPathRooted(fileName)) return File.Exists(fileName) ? fileName : null;
            foreach (string dir in searchPaths)
            {
                string p = Path.Combine(dir, fileName);
                if (File.Exists(p)) return p;
            }
            return null;
        }

        public byte[] ReadFile(string fileName)
        {
            string p = FindFile(fileName);
            if (p == null) return null;
            byte[] b = File.ReadAllBytes(p);
            if (b.Length < 3 || b[0] != 0xEF || b[1] != 0xBB || b[2] != 0xBF) return b;
            byte[] rest = new byte[b.Length - 3];
            Array.Copy(b, 3, rest, 0, rest.Length);
            return rest;
        }
    }
}
