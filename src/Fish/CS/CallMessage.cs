/*
 * Script commands that bind a message name to a script function on the engine, or remove that
 * binding. Listen takes two expressions, the message and the function name. Ignore takes a single
 * expression naming the message.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish.CS
{
    public class CallListenMessage : Call
    {
        public CallListenMessage(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            string[] vs = Evaluator.SplitArguments(this.arguments);

            string msg = (string)Evaluator.Eval(engine, vs[0]);
            string func = (string)Evaluator.Eval(engine, vs[1]);

            engine.ListenMessage(msg, func);
            return null;
        }
    }

    public class CallIgnoreMessage : Call
    {
        public CallIgnoreMessage(Engine engine, string arguments) : base(engine, arguments)
        {
        }

        public override object Execute()
        {
            string msg = (string)Evaluator.Eval(engine, this.arguments);
            engine.IgnoreMessage(msg);
            return null;
        }
    }
}
