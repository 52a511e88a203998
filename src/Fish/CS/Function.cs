/*
 * A named script function: its parameter text and the statements parsed from its braced body.
 * Create registers it with the engine, or logs the source and returns null when no '{' comes
 * before a '}'. Execute runs the statements in order and stops only on a Return exit, yielding its
 * value. A Break exit does not stop the function, and running off the end gives null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish.CS
{
    public class Function
    {
        public string parameters;
        private List<Code> codes = new List<Code>();

        public static Function Create(Engine engine, string funcName, string parameters, string source)
        {
            Function func = new Function();
            func.parameters = parameters;
            int index1 = source.IndexOf('{');
            int index2 = source.LastIndexOf('}');
            if (index1 == -1 || index2 == -1 || index1 >= index2)
            {
                Debug.LogWarning(source);
                return null;
            }
            source = source.Substring(index1 + 1, index2 - index1 - 1);
            func.codes = Parser.Parse(engine, source);
            engine.AddFunction(funcName, func);
            return func;
        }

        public object Execute()
        {
            for (int i = 0, len = codes.Count; i < len; i++)
            {
                Code code = codes[i];
                object rv = code.Execute();
                if (code.exit == Code.Exit.Return)
                {
                    return rv;
                }
            }
            return null;
        }
    }
}
