/*
 * Evaluates one argument, casts it to a UI Graphic and passes it to Utils.SetGray; anything that
 * is not a Graphic fails the cast. Returns null.
 */
using UnityEngine.UI;

namespace Fish.CS
{
    public class CallSetColorGray : Call
    {
        public CallSetColorGray(Engine engine, string arguments) : base(engine, arguments) { }

        public override object Execute()
        {
            object[] args = Evaluator.EvalArguments(engine, arguments);
            Graphic graphic = (Graphic)args[0];
            Utils.SetGray(graphic);
            return null;
        }
    }
}
