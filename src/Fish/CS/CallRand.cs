/*
 * Returns a random number between two evaluated script arguments.
 */
using UnityEngine;

namespace Fish.CS
{
    public class CallRand : Call
    {
        public CallRand(Engine engine, string arguments) : base(engine, arguments) { }

        public override object Execute()
        {
            object[] args = Evaluator.EvalArguments(engine, arguments);
            Value v1 = new Value(args[0]);
            Value v2 = new Value(args[1]);
            // When both are integers, Unity's integer Random.Range is used, whose upper bound is
            // exclusive (Rand(1, 3) gives 1 or 2); any float operand switches to the float
            // overload, whose bound is inclusive.
            if (v1.type == Value.Type.Integer && v2.type == Value.Type.Integer)
            {
                return Random.Range((int)v1, (int)v2);
            }
            return Random.Range((float)v1, (float)v2);
        }
    }
}
