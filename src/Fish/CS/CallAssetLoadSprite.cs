/*
 * Evaluates two arguments, a bundle name and a sprite name, and returns the sprite that
 * Asset.LoadSprite gives for them.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish.CS
{
    public class CallAssetLoadSprite : Call
    {
        public CallAssetLoadSprite(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            // Both values are cast to string, so an argument that evaluates to anything else
            // throws InvalidCastException.
            string bundleName = (string)vs[0];
            string name = (string)vs[1];
            return Asset.LoadSprite(bundleName, name);
        }
    }

}
