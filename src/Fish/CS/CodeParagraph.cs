/*
 * Implements the for, if/else and while block statements of the script interpreter, each built
 * from raw source text by cutting out the text between the outer parentheses and braces.
 * Conditions are kept as strings and passed to Evaluator.Eval on every test, so they see the
 * engine's current state each time. The for and while bodies are parsed into Code objects once, in
 * the constructor, while an if branch is parsed only when it is chosen. After each child statement
 * its exit is checked: the loops turn Break into a normal finish, and any other non-None exit is
 * copied up and returns at once.
 */
using System;
using System.Collections.Generic;

namespace Fish.CS
{
    public class CodeParagraphFor : Code
    {
        private List<Code> codes = new List<Code>();
        private string define;
        private string condition;
        private string after;

        public CodeParagraphFor(Engine engine, string head, string body) : base(engine)
        {
            int index1 = head.IndexOf('(');
            int index2 = head.LastIndexOf(')');
            // For "for (i = 0; i < 3; i++)" this keeps "i = 0; i < 3; i++", which the split below
            // turns into define "i = 0;", condition "i < 3" and after "i++;"; the semicolons are
            // added back so each part can be built as a statement.
            head = head.Substring(index1 + 1, index2 - index1 - 1);
            string[] sources = head.Split(';');
            define = sources[0].Trim() + ";";
            condition = sources[1].Trim();
            after = sources[2].Trim() + ";";

            index1 = body.IndexOf('{');
            index2 = body.LastIndexOf('}');
            body = body.Substring(index1 + 1, index2 - index1 - 1);
            codes = Parser.Parse(engine, body);
        }

        public override object Execute()
        {
            exit = Exit.None;

            // Both statements are rebuilt on every Execute, and the define runs once before the
            // first condition test.
            Code testDef = Parser.Build(engine, define);
            Code testAfter = Parser.Build(engine, after);
            testDef.Execute();
            while ((bool)Evaluator.Eval(engine, condition))
            {
                for (int i = 0, len = codes.Count; i < len; i++)
                {
                    Code code = codes[i];
                    object result = code.Execute();
                    if (code.exit != Exit.None)
                    {
                        // A break ends only this loop, so the for statement itself finishes
                        // normally while other exits reach the caller.
                        exit = code.exit == Exit.Break ? Exit.None : code.exit;
                        return result;
                    }
                }
                // The after statement runs only when the body finishes without an exit.
                testAfter.Execute();
            }
            return null;
        }
    }

    public class CodeParagraphIf : Code
    {
        private List<string> conditions = new List<string>();
        private List<string> sources = new List<string>();

        public CodeParagraphIf(Engine engine, string source) : base(engine)
        {
            List<string> list = new List<string>();
            // Each item holds one branch, with its head on the first line and its block on the
            // following lines.
            Parser.Split(source, list);
            foreach (string item in list)
            {
                int index = item.IndexOf('\n');
                string head = item.Substring(0, index);
                string body = item.Substring(index + 1, item.Length - index - 1);

                int index1 = head.IndexOf('(');
                int index2 = head.LastIndexOf(')');
                string condition;
                // A head without parentheses, such as a plain else, is given the condition "true",
                // so it matches whenever it is reached.
                if (index1 == -1 || index2 == -1)
                {
                    condition = "true";
                }
                else
                {
                    condition = head.Substring(index1 + 1, index2 - index1 - 1);
                }
                conditions.Add(condition);

                index1 = body.IndexOf('{');
                index2 = body.LastIndexOf('}');
                source = body.Substring(index1 + 1, index2 - index1 - 1);
                sources.Add(source);
            }
        }

        public override object Execute()
        {
            exit = Exit.None;
            for (int i = 0; i < conditions.Count; i++)
            {
                string condition = conditions[i];
                if ((bool)Evaluator.Eval(engine, condition))
                {
                    string source = sources[i];
                    // The branch is parsed here, on each execution, and only for the branch that
                    // was chosen.
                    List<Code> codes = Parser.Parse(engine, source);
                    for (int j = 0, len = codes.Count; j < len; j++)
                    {
                        Code code = codes[j];
                        object result = code.Execute();
                        if (code.exit != Exit.None)
                        {
                            exit = code.exit;
                            return result;
                        }
                    }
                    // Only the first branch whose condition is true runs; later branches are not
                    // tested.
                    break;
                }
            }
            return null;
        }
    }

    public class CodeParagraphWhile : Code
    {
        private string condition;
        private List<Code> codes = new List<Code>();

        public CodeParagraphWhile(Engine engine, string head, string body) : base(engine)
        {
            int index1 = head.IndexOf('(');
            int index2 = head.LastIndexOf(')');
            condition = head.Substring(index1 + 1, index2 - index1 - 1);

            index1 = body.IndexOf('{');
            index2 = body.LastIndexOf('}');
            body = body.Substring(index1 + 1, index2 - index1 - 1);
            codes = Parser.Parse(engine, body);
        }

        public override object Execute()
        {
            exit = Exit.None;
            // The condition is tested before the first pass, so a false condition runs the body
            // zero times.
            bool v = (bool)Evaluator.Eval(engine, condition);
            while (v)
            {
                for (int i = 0, len = codes.Count; i < len; i++)
                {
                    Code code = codes[i];
                    object result = code.Execute();
                    if (code.exit != Exit.None)
                    {
                        exit = code.exit == Exit.Break ? Exit.None : code.exit;
                        return result;
                    }
                }
                // The condition is tested again only after the whole body has run without an exit.
                v = (bool)Evaluator.Eval(engine, condition);
            }
            return null;
        }
    }
}
