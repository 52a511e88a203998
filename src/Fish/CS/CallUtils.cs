/*
 * Evaluates a date string and a format string and returns the text that Utils.FormatDate produces
 * from them. Both arguments must evaluate to strings.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish.CS
{
    public class CallFormatDate : Call
    {
        public CallFormatDate(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, this.arguments);
            string date = (string)vs[0];
            string format = (string)vs[1];
            return Utils.FormatDate(date, format);
        }
    }
}
