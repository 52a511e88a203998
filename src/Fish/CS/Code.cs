/*
 * Base node for parsed script code: Execute runs the node (returning null here), and exit tells
 * the enclosing block whether to stop.
 */
namespace Fish.CS
{
    public class Code
    {
        public Exit exit;
        protected Engine engine;

        public Code(Engine engine)
        {
            this.engine = engine;
        }

        public virtual object Execute()
        {
            return null;
        }

        public enum Exit
        {
            None,
            Break,
            Return
        }
    }
}
