/*
 * Script commands for building and reading Json.NET objects used as messages. GetValue walks a
 * slash-separated key path through nested JObjects and evaluates the final token. The three Msg
 * commands wrap a command and a key into a hall, fish or table message and return its underlying
 * JObject. SetParam adds a typed entry to an object's "params" child.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish.CS
{
    public class CallJObjectGetValue : Call
    {
        public CallJObjectGetValue(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            JObject jobj = (JObject)vs[0];
            string key = (string)vs[1];

            // For key "a/b/c" the loop steps into a, then b, and c is read from the last object; a
            // key with no slash skips the loop. A missing intermediate gives null and throws on
            // the next GetValue, and a non-object intermediate fails the JObject cast.
            string[] keys = key.Split('/');
            for (int i = 0, n = keys.Length; i < n - 1; i++)
            {
                jobj = (JObject)jobj.GetValue(keys[i]);
            }

            JToken token = jobj.GetValue(keys[keys.Length - 1]);
            // A missing final key returns null rather than throwing. A found token is converted by
            // the evaluator.
            if (token != null)
            {
                return Evaluator.Eval(engine, token);
            }

            return null;
        }
    }

    public class CallJObjectHallMsg : Call
    {
        public CallJObjectHallMsg(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            string cmd = (string)vs[0];
            string key = (string)vs[1];
            return NetSender.WrapHallMsg(cmd, key).jobj;
        }
    }

    public class CallJObjectFishMsg : Call
    {
        public CallJObjectFishMsg(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            string cmd = (string)vs[0];
            string key = (string)vs[1];
            return NetSender.WrapFishMsg(cmd, key).jobj;
        }
    }

    public class CallJObjectTableMsg : Call
    {
        public CallJObjectTableMsg(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            string cmd = (string)vs[0];
            string key = (string)vs[1];
            // Table messages get -1 as a third argument, while hall and fish messages take only
            // the command and the key.
            return NetSender.WrapTableMsg(cmd, key, -1).jobj;
        }
    }

    public class CallJObjectSetParam : Call
    {
        public CallJObjectSetParam(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] array = Evaluator.EvalArguments(engine, arguments);
            JObject jobj = (JObject)array[0];
            string key = (string)array[1];
            Value val = new Value(array[2]);
            // The object must already hold a "params" JObject. Without one, paramsObj is null and
            // Add throws.
            JObject paramsObj = (JObject)jobj.GetValue("params");
            // Only the four listed value types are written; any other type leaves params
            // unchanged. JObject.Add throws if the key already exists, so setting the same key
            // twice fails.
            switch (val.type)
            {
                case Value.Type.Boolean:
                    paramsObj.Add(key, (bool)val);
                    break;

                case Value.Type.Integer:
                    paramsObj.Add(key, (int)val);
                    break;

                case Value.Type.Float:
                    paramsObj.Add(key, (float)val);
                    break;

                case Value.Type.String:
                    paramsObj.Add(key, (string)val);
                    break;
            }
            return null;
        }
    }
}
