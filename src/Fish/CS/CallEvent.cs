/*
 * Script commands that register or drop an engine event handler, and commands that raise events
 * through EventCenter. Listen takes two expressions, an identifier and a handler name, and Ignore
 * takes one identifier. Trigger and Post evaluate the first split piece as the event name. They
 * then rejoin the remaining pieces with commas and evaluate them as the event's argument list.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish.CS
{

    public class CallListenEvent : Call
    {
        public CallListenEvent(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            // Each piece is split out first and evaluated on its own, keeping the two values
            // apart. Fewer than two pieces makes vs[1] throw.
            string[] vs = Evaluator.SplitArguments(this.arguments);

            string uuid = (string)Evaluator.Eval(engine, vs[0]);
            string func = (string)Evaluator.Eval(engine, vs[1]);

            engine.ListenEvent(uuid, func);
            return null;
        }
    }

    public class CallIgnoreEvent : Call
    {
        public CallIgnoreEvent(Engine engine, string arguments) : base(engine, arguments)
        {
        }

        public override object Execute()
        {
            string uuid = (string)Evaluator.Eval(engine, this.arguments);
            engine.IgnoreEvent(uuid);
            return null;
        }
    }

    public class CallTriggerEvent : Call
    {
        public CallTriggerEvent(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            List<string> args = new List<string>();
            Evaluator.SplitArguments(this.arguments, args);

            // With pieces A, B and C, A becomes the event name and "B,C" is evaluated into the
            // payload array. With only a name, an empty string is evaluated.
            string eventStr = (string)Evaluator.Eval(engine, args[0]);
            args.RemoveAt(0);

            string argStr = string.Join(",", args);
            object[] array = Evaluator.EvalArguments(engine, argStr);
            EventCenter.Trigger(eventStr, array);
            return null;
        }
    }

    public class CallPostEvent : Call
    {
        public CallPostEvent(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            List<string> args = new List<string>();
            Evaluator.SplitArguments(this.arguments, args);

            // Parsing is the same as in CallTriggerEvent; only the EventCenter entry point differs
            // (Post instead of Trigger).
            string eventStr = (string)Evaluator.Eval(engine, args[0]);
            args.RemoveAt(0);

            string argStr = string.Join(",", args);
            object[] array = Evaluator.EvalArguments(engine, argStr);
            EventCenter.Post(eventStr, array);
            return null;
        }
    }
}
