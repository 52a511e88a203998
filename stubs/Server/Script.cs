// Stand-in servers' script: the plain text file the person running the stand-in writes (see StandInServer.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public class Script
    {
        public class Step { public double delay; public bool close; public string payload; }

        public readonly Dictionary<string, List<Step>> on = new Dictionary<string, List<Step>>();
        public readonly Dictionary<string, string> http = new Dictionary<string, string>();
        public string dir = ".";

        public static Script Load(string path) => Parse(File.ReadAllText(path), Path.GetDirectoryName(Path.GetFullPath(path)));

        public static Script Parse(string text, string dir = ".")
        {
            var s = new Script { dir = dir };
            int n = 0;
            foreach (var raw in text.Split('\n'))
            {
                n++;
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                int colon = line.IndexOf(": ");
                if (colon < 0) throw new FormatException($"script line {n}: no ': ' in '{line}'");
                string head = line.Substring(0, colon).Trim(), rest = line.Substring(colon + 1).Trim();
                var step = new Step();
                if (head.StartsWith("http "))
                {
                    s.http[head.Substring(5).Trim().TrimStart('/')] = rest;
                    continue;
                }
                string key;
                if (head.StartsWith("on ")) key = head.Substring(3).Trim();
                else if (head.StartsWith("after ")) { key = "connect"; step.delay = Seconds(head.Substring(6), n); }
                else throw new FormatException($"script line {n}: expected 'on', 'after' or 'http' in '{line}'");
                if (rest.StartsWith("after "))
                {
                    int sp = rest.IndexOf(' ', 6);
                    step.delay += Seconds(sp < 0 ? rest.Substring(6) : rest.Substring(6, sp - 6), n);
                    rest = sp < 0 ? "" : rest.Substring(sp + 1).Trim();
                }
                if (rest == "close") step.close = true;
                else if (rest.StartsWith("send ")) step.payload = rest.Substring(5).Trim();
                else throw new FormatException($"script line {n}: expected 'send ...' or 'close' in '{line}'");
                if (!s.on.TryGetValue(key, out var list)) s.on[key] = list = new List<Step>();
                list.Add(step);
            }
            return s;
        }

        static double Seconds(string t, int n)
        {
            t = t.Trim();
            if (t.EndsWith("ms")) return double.Parse(t.Substring(0, t.Length - 2), CultureInfo.InvariantCulture) / 1000;
            if (double.TryParse(t.TrimEnd('s'), NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) return v;
            throw new FormatException($"script line {n}: bad time '{t}'");
        }

        // The payload text (inline, or @file relative to the script) with ${path} taken from the request.
        public string Text(string payload, JObject request)
        {
            string t = payload.StartsWith("@") ? File.ReadAllText(Path.Combine(dir, payload.Substring(1))) : payload;
            return Regex.Replace(t, @"\$\{([^}]+)\}", m =>
            {
                var tok = request?.SelectToken(m.Groups[1].Value);
                if (tok == null) return "";
                return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Newtonsoft.Json.Formatting.None);
            });
        }
    }
}
