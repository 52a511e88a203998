/*
 * Fallback command that forwards a function name and its raw, unevaluated argument text to the
 * engine and returns the engine's result.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish.CS
{
    public class CallDefault : Call
    {
        private string funcName;

        public CallDefault(Engine engine, string funcName, string arguments) : base(engine, arguments)
        {
            this.funcName = funcName;
        }

        public override object Execute()
        {
            return engine.CallFunction(funcName, arguments);
        }
    }

}
