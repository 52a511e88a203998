/*
 * Reflection-based and scene-access commands for scripts. They read or write a public property or
 * field by name, invoke a public method by name, fetch a component under the engine's transform by
 * path, and log values. Member lookups try properties first, then fields. GetMember finally treats
 * the object itself as a type name and reads a public static field. InvokeMethod takes the method
 * name as raw text, while it evaluates every other argument.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Reflection;

namespace Fish.CS
{

    public class CallObjectGetMember : Call
    {
        public CallObjectGetMember(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            object obj = vs[0];
            string member = (string)vs[1];
            System.Type type = obj.GetType();

            // With no binding flags, GetProperty and GetField search public instance and static
            // members; non-public members are not found.
            PropertyInfo prop = type.GetProperty(member);
            if (prop != null)
            {
                // The null index array means this works only for non-indexed properties.
                return prop.GetValue(obj, null);
            }

            FieldInfo field = type.GetField(member);
            if (field != null)
            {
                return field.GetValue(obj);
            }

            // Reached only when obj has no public property or field with that name. obj is then
            // cast to string and resolved with Type.GetType. A non-string obj throws
            // InvalidCastException, and an unresolved name leaves type null. A member that
            // System.String has, such as "Length", is read from the string itself before this
            // point.
            type = System.Type.GetType((string)obj);
            field = type.GetField(member, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                // FieldInfo.GetValue ignores the instance argument for static fields.
                return field.GetValue(obj);
            }

            return null;
        }
    }

    public class CallObjectSetMember : Call
    {
        public CallObjectSetMember(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            object obj = vs[0];
            string member = (string)vs[1];
            object value = vs[2];
            System.Type type = obj.GetType();

            // A property match wins and returns at once, so a field with the same name is not set.
            // SetValue must be able to accept value as the member's type, or reflection throws.
            PropertyInfo prop = type.GetProperty(member);
            if (prop != null)
            {
                prop.SetValue(obj, value);
                return null;
            }

            // If neither a property nor a field matches, nothing is written and null is returned
            // without error.
            FieldInfo field = type.GetField(member);
            if (field != null)
            {
                field.SetValue(obj, value);
            }

            return null;
        }
    }

    public class CallObjectInvokeMethod : Call
    {
        public CallObjectInvokeMethod(Engine engine, string arguments) : base(engine, arguments)
        {
        }

        public override object Execute()
        {
            List<string> args = new List<string>();
            Evaluator.SplitArguments(this.arguments, args);

            object obj = Evaluator.Eval(engine, args[0]);
            // The method name is the raw split text, not an evaluated expression.
            string method = args[1];

            // Two RemoveAt(0) calls drop the object and the method name. The rest is rejoined and
            // evaluated as the call's arguments; for example, pieces obj, SetActive, true leave
            // "true".
            args.RemoveAt(0);
            args.RemoveAt(0);

            string argStr = string.Join(",", args);
            object[] array = Evaluator.EvalArguments(engine, argStr);

            // GetMethod looks up by name alone. An overloaded name throws AmbiguousMatchException,
            // and a missing name gives null, which makes Invoke throw. The evaluated arguments
            // must match the method's parameter count and types.
            return obj.GetType().GetMethod(method).Invoke(obj, array);
        }
    }

    public class CallPrefabGetChild : Call
    {
        public CallPrefabGetChild(Engine engine, string arguments) : base(engine, arguments)
        {
        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);
            string c = (string)vs[0];
            string path = (string)vs[1];

            // The path is relative to the engine's transform, as Transform.Find reads it (for
            // example "panel/title"). A missing child returns null before any type check.
            Transform transform = engine.transform.Find(path);
            if (transform == null)
            {
                return null;
            }

            GameObject go = transform.gameObject;
            // c names the wanted type. "Transform" and "GameObject" return the node itself, and
            // the listed names map to Unity UI components. Anything else is resolved with
            // Type.GetType, so it needs a type name that resolves from this assembly.
            switch (c)
            {
                case "Transform":
                    return transform;

                case "GameObject":
                    return go;

                case "Text":
                    return go.GetComponent<Text>();

                case "Image":
                    return go.GetComponent<Image>();

                case "Button":
                    return go.GetComponent<Button>();

                case "Toggle":
                    return go.GetComponent<Toggle>();

                case "ToggleGroup":
                    return go.GetComponent<ToggleGroup>();

                case "Slider":
                    return go.GetComponent<Slider>();

                case "Scrollbar":
                    return go.GetComponent<Scrollbar>();

                case "ScrollRect":
                    return go.GetComponent<ScrollRect>();

                case "Mask":
                    return go.GetComponent<Mask>();

                default:
                    System.Type type = System.Type.GetType(c);
                    if (type != null)
                    {
                        // An unresolvable type name, or a missing component, yields null.
                        return go.GetComponent(type);
                    }
                    break;
            }

            return null;
        }
    }

    public class CallLog : Call
    {
        public CallLog(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            // Values are joined with ", " and null entries print as "null". For example, arguments
            // 1, null, "a" log as "1, null, a".
            string argStr = "";
            object[] array = Evaluator.EvalArguments(engine, arguments);
            for (int i = 0, n = array.Length; i < n; i++)
            {
                if (argStr.Length > 0)
                {
                    argStr += ", ";
                }
                argStr += array[i] == null ? "null" : array[i].ToString();
            }
            Debug.Log(argStr);
            return null;
        }
    }
}
