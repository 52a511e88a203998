// The screen of the engine stand-in: the tree of active objects, one per line (two spaces per depth), with the text
// of each component that implements IDumpable (texts, images' sprites, toggles, sliders, buttons).
using System.Text;

namespace UnityEngine
{
    public interface IDumpable { string Dump(); }

    public static class ScreenDump
    {
        public static string Dump()
        {
            var sb = new StringBuilder();
            foreach (var r in EngineCore.roots.ToArray()) Write(sb, r, 0);
            return sb.ToString();
        }
        static void Write(StringBuilder sb, GameObject go, int depth)
        {
            if (!go.activeSelf || go.destroyed) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (var c in go.components)
                if (c is IDumpable d && !c.destroyed && (!(c is Behaviour b) || b.enabled)) { var s = d.Dump(); if (!string.IsNullOrEmpty(s)) sb.Append(" ").Append(s); }
            sb.Append('\n');
            foreach (var ch in go.transform.children) Write(sb, ch.gameObject, depth + 1);
        }
    }
}
