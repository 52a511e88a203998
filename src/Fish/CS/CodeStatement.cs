/*
 * Single-line statement node. The constructor sorts the source into break, return with an optional
 * expression, assignment, or a bare expression. It stores the target name and the expression text.
 * Execute evaluates the expression with Evaluator and then returns the value, stores it through
 * engine.SetObject, or discards it.
 */
using System.Text.RegularExpressions;

namespace Fish.CS
{
    public class CodeStatement : Code
    {
        private string leftValue;
        private string rightValue;

        public CodeStatement(Engine engine, string source) : base(engine)
        {
            // A statement starting with break is marked Break and keeps no expression, so Execute
            // returns null at once.
            if (source.StartsWith("break"))
            {
                exit = Exit.Break;
                return;
            }
            string regStr = "^\\s*return\\b\\s*(.*);";
            Match match = Regex.Match(source, regStr);
            if (match.Success)
            {
                exit = Exit.Return;
                rightValue = match.Groups[1].Value;
                return;
            }
            // An assignment is a word, optional spaces, '=' and a right side containing no further
            // '=' before the ';'. 'x = y + 1;' gives x and 'y + 1', while 'a == b;' does not
            // match.
            regStr = "(\\w+) *=([^=]+);";
            match = Regex.Match(source, regStr);
            if (match.Success)
            {
                exit = Exit.None;
                leftValue = match.Groups[1].Value.Trim();
                rightValue = match.Groups[2].Value.Trim();

                if (leftValue.IndexOf(' ') != -1)
                {
                    regStr = ".+\\s+(.+)";
                    match = Regex.Match(leftValue, regStr);
                    leftValue = match.Groups[1].Value;
                }
                return;
            }
            // Anything else, such as 'Foo(1);', is kept whole and evaluated only for its effect;
            // Evaluator's call pattern accepts the trailing ';'.
            exit = Exit.None;
            rightValue = source;
        }

        public override object Execute()
        {
            if (exit == Exit.Break)
            {
                return null;
            }

            object rv = Evaluator.Eval(engine, rightValue);
            if (exit == Exit.Return)
            {
                return rv;
            }
            if (leftValue != null)
            {
                engine.SetObject(leftValue, rv);
            }
            return null;
        }
    }
}
