/*
 * Implements a script format call: the first evaluated argument is the composite format string and
 * the rest fill its placeholders.
 */
using System.Collections.Generic;

namespace Fish.CS
{
    public class CallFormat : Call
    {
        public CallFormat(Engine engine, string arguments) : base(engine, arguments) { }

        public override object Execute()
        {
            List<object> list = new List<object>();
            Evaluator.EvalArguments(engine, arguments, list);
            string format = (string)list[0];
            // Once the format is removed, index 0 of the array lines up with {0}.
            list.RemoveAt(0);
            return string.Format(format, list.ToArray());
        }
    }
}
