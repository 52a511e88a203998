/*
 * Destroys the Unity object given as the first script argument, optionally after a delay in
 * seconds taken from the second argument.
 */
using UnityEngine;

namespace Fish.CS
{
    public class CallDestroy : Call
    {
        public CallDestroy(Engine engine, string arguments) : base(engine, arguments) { }

        public override object Execute()
        {
            object[] args = Evaluator.EvalArguments(engine, arguments);
            // Only one or two arguments do anything; with three or more, nothing is destroyed.
            if (args.Length == 1)
            {
                Object.Destroy((Object)args[0]);
            }
            else if (args.Length == 2)
            {
                Object.Destroy((Object)args[0], (float)new Value(args[1]));
            }
            return null;
        }
    }
}
