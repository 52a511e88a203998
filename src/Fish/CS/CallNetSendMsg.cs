/*
 * Evaluates one script argument, casts it to a JObject and passes it to NetCenter.Send; the call
 * itself yields null.
 */
using Newtonsoft.Json.Linq;

namespace Fish.CS
{
    public class CallNetSendMsg : Call
    {
        public CallNetSendMsg(Engine engine, string arguments) : base(engine, arguments) { }

        public override object Execute()
        {
            object[] args = Evaluator.EvalArguments(engine, arguments);
            NetCenter.Send((JObject)args[0]);
            return null;
        }
    }
}
