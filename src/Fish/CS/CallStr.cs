/*
 * Converts the first evaluated script argument to text with ToString and returns that string.
 */
namespace Fish.CS
{
    public class CallStr : Call
    {
        public CallStr(Engine engine, string arguments) : base(engine, arguments) { }

        public override object Execute()
        {
            object[] args = Evaluator.EvalArguments(engine, arguments);
            return args[0].ToString();
        }
    }
}
