/*
 * Opens a popup by evaluating two string arguments, a package name and then a resource name, and
 * handing them to UIPopup.Load; returns null.
 */
namespace Fish.CS
{
    public class CallPopup : Call
    {
        public CallPopup(Engine engine, string arguments) : base(engine, arguments) { }

        public override object Execute()
        {
            object[] args = Evaluator.EvalArguments(engine, arguments);
            string pkgName = (string)args[0];
            string resName = (string)args[1];
            UIPopup.Load(pkgName, resName);
            return null;
        }
    }
}
