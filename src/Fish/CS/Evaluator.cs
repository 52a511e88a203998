/*
 * Evaluates expression text for the script language. Eval tries, in order: the literals this, true
 * and false, a single quoted string, a variable lookup, a numeric literal, and a whole-text
 * function call dispatched through Call.Create. It then falls back to arithmetic and logic through
 * Calc; if that also yields null, the source text itself is returned. Calc tokenizes with Split
 * and GetNext and converts to reverse Polish with a two-stack shunting-yard (Build, PushOperators,
 * PopOperators). It then evaluates on a value stack, re-entering Eval for each operand token, so
 * variables and calls inside expressions resolve recursively. Arithmetic and comparisons go
 * through the Value type.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish.CS
{
    public class Evaluator : MonoBehaviour
    {
        public static object Eval(Engine engine, string source)
        {
            // Null or empty text evaluates to null.
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }
            if (source == "this")
            {
                return engine;
            }
            if (source == "true")
            {
                return true;
            }
            if (source == "false")
            {
                return false;
            }
            // Text counts as one quoted literal only when its only inner quote is the last
            // character, so '"a" + "b"' falls through to Calc.
            if (source[0] == '"' && source[source.Length - 1] == '"' && source.IndexOf('"', 1) == source.Length - 1)
            {
                return source.Substring(1, source.Length - 2);
            }
            // Variables take precedence over numbers and calls; a variable holding null looks the
            // same as an unknown name and falls through.
            object v = engine.GetObject(source);
            if (v != null)
            {
                return v;
            }
            // Numeric literal: only digits, '.' and '-', with '-' at most at position 0. Without
            // '.', it parses as an int ('-12' gives -12), otherwise as a float ('3.5' gives 3.5f).
            // '5-3' has '-' at index 1, so it goes on to Calc.
            if (!Regex.IsMatch(source, @"[^\-0-9\.]") && source.IndexOf('-') <= 0)
            {
                if (source.IndexOf('.') == -1)
                {
                    return int.Parse(source);
                }
                return float.Parse(source);
            }
            // Whole-text call such as 'Rand(1, 10)' or 'Foo(a);'. IsBalanced rejects 'f(a) +
            // g(b)', whose captured arguments 'a) + g(b' close a parenthesis they never opened, so
            // that text goes to Calc instead.
            string funcPattern = "^(\\w+)\\s*\\((.*)\\);?$";
            Match match = Regex.Match(source, funcPattern);
            if (match.Success && IsBalanced(match.Groups[2].Value))
            {
                string funcName = match.Groups[1].Value;
                string args = match.Groups[2].Value;
                v = Call.Create(engine, funcName, args).Execute();
                return v;
            }
            v = Calc(engine, source);
            if (v != null)
            {
                return v;
            }
            return source;
        }

        /// <summary>
        /// Scans left to right outside quotes and returns false as soon as a ')' has no matching
        /// '('. An unclosed '(' at the end is still accepted.
        /// </summary>
        private static bool IsBalanced(string s)
        {
            int depth = 0;
            bool quoted = false;
            foreach (char c in s)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '(')
                {
                    depth++;
                }
                else if (!quoted && c == ')' && --depth < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Converts a JSON scalar to its CLR value; arrays, objects and JSON null become null.
        /// </summary>
        public static object Eval(Engine engine, JToken jtoken)
        {
            switch (jtoken.Type)
            {
                case JTokenType.Boolean:
                    return (bool)jtoken;
                case JTokenType.Integer:
                    return (int)jtoken;
                case JTokenType.Float:
                    return (float)jtoken;
                case JTokenType.String:
                    return (string)jtoken;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Splits a call's argument text on top-level commas, ignoring commas inside quotes or
        /// parentheses. 'a, f(b, c), "x,y"' gives a, f(b, c) and "x,y", each trimmed. A supplied
        /// list is appended to and also returned as an array.
        /// </summary>
        public static string[] SplitArguments(string arguments, List<string> list = null)
        {
            if(list == null)
            {
                list = new List<string>();
            }

            int next = 0;
            int pos = 0;
            int count = 0;
            bool quoted = false;

            while (pos < arguments.Length)
            {
                char c = arguments[pos++];
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == '(')
                {
                    count++;
                }
                else if (c == ')')
                {
                    count--;
                }

                if (count == 0)
                {
                    // Reaching the end flushes the final argument, including the current
                    // character.
                    if(pos == arguments.Length)
                    {
                        string str = arguments.Substring(next, pos - next).Trim();
                        list.Add(str);
                    }
                    else if(c == ',' && !quoted)
                    {
                        string str = arguments.Substring(next, pos - next - 1).Trim();
                        list.Add(str);
                        next = pos;
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Blank argument text yields null, not an empty array, so callers that take no arguments
        /// get null. A supplied list keeps its existing items and the returned array includes them.
        /// </summary>
        public static object[] EvalArguments(Engine engine, string arguments, List<object> list = null)
        {
            if (string.IsNullOrWhiteSpace(arguments))
            {
                return null;
            }
            if(list == null)
            {
                list = new List<object>();
            }
            
            string[] args = SplitArguments(arguments);
            for (int i = 0, len = args.Length; i < len; i++)
            {
                object v = Eval(engine, args[i]);
                list.Add(v);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Runs the reverse-Polish list. Operands are pushed as raw text and resolved by Eval only
        /// when an operator consumes them, so a lone operand comes back as text. Example: 'a + 2 *
        /// 3' gives [a, 2, 3, *, +]; '*' pops 3 and 2 and pushes 6, then '+' pops 6 and a.
        /// </summary>
        private static object Calc(Engine engine, string source)
        {
            List<string> reversePolish = Build(source);
            Stack<object> stack = new Stack<object>();
            for (int i = 0, len = reversePolish.Count; i < len; i++)
            {
                string e = reversePolish[i];
                if (OperatorPriority(e) == 0)
                {
                    stack.Push(e);
                }
                else
                {
                    Calc(engine, stack, e);
                }
            }
            return stack.Pop();
        }

        /// <summary>
        /// Shunting-yard conversion. poss holds pending operators on top of a '#' sentinel, whose
        /// priority -1 keeps it from being popped. rpns collects the output. Enumerating a Stack
        /// yields the newest item first, so inserting each item at index 0 restores left-to-right
        /// order.
        /// </summary>
        private static List<string> Build(string source)
        {
            List<string> list = Split(source);
            Stack<string> poss = new Stack<string>();
            Stack<string> rpns = new Stack<string>();
            poss.Push("#");
            for (int i = 0, len = list.Count; i < len; i++)
            {
                string str = list[i];
                if (OperatorPriority(str) == 0)
                {
                    rpns.Push(str);
                }
                else if (str == "(")
                {
                    poss.Push(str);
                }
                else if (str == ")")
                {
                    PopOperators(poss, rpns);
                }
                else if (poss.Peek() == "(")
                {
                    poss.Push(str);
                }
                else
                {
                    PushOperators(poss, rpns, str);
                }
            }

            // Flushes the remaining operators down to the sentinel.
            while (poss.Count != 0 && poss.Peek() != "#")
            {
                rpns.Push(poss.Pop());
            }

            List<string> rv = new List<string>();
            foreach (string str in rpns)
            {
                rv.Insert(0, str);
            }
            return rv;
        }

        /// <summary>
        /// A higher number binds tighter: '!' 7, '*' '/' '%' 6, '+' '-' 5, comparisons 4, equality
        /// 3, '&amp;&amp;' 2, '||' 1. Parentheses and the '#' sentinel are -1, and any other token
        /// is 0, which means operand.
        /// </summary>
        private static int OperatorPriority(string o)
        {
            switch (o)
            {
                case "!":
                    return 7;
                case "*":
                case "/":
                case "%":
                    return 6;
                case "+":
                case "-":
                    return 5;
                case ">":
                case ">=":
                case "<":
                case "<=":
                    return 4;
                case "==":
                case "!=":
                    return 3;
                case "&&":
                    return 2;
                case "||":
                    return 1;
                case "(":
                case ")":
                case "#":
                    return -1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Tokenizes an expression by calling GetNext repeatedly, trimming each token and skipping
        /// empty ones. 'x &gt;= 2 &amp;&amp; f(y, 1)' gives x, &gt;=, 2, &amp;&amp;, f(y, 1).
        /// </summary>
        private static List<string> Split(string source)
        {
            List<string> list = new List<string>();
            StringBuilder sb = new StringBuilder(256);
            int next = 0;
            int len = source.Length;
            while(next < len)
            {
                next = GetNext(sb, source, next);
                if (sb.Length > 0)
                {
                    list.Add(sb.ToString().Trim());
                    sb.Clear();
                }
            }
            return list;
        }

        /// <summary>
        /// Reads one token starting at index into sb and returns where the next one begins. Leading
        /// blanks are skipped. A word directly followed by '(' is read through the matching ')' as
        /// one call token, while a '(' that starts a token stands alone as a grouping mark. A token
        /// starting with a quote runs to the next quote. Otherwise a token ends before an operator
        /// character, and &gt;=, &lt;=, ==, !=, &amp;&amp; and || are read as one token.
        /// </summary>
        private static int GetNext(StringBuilder sb, string source, int index)
        {
            int count1 = 0;
            int count2 = 0;
            for (int i = index, len = source.Length; i < len; i++)
            {
                char c = source[i];
                if((c == ' ' || c == '\t') && sb.Length == 0)
                {
                    continue;
                }
                sb.Append(c);
                if (sb.Length > 1 && c == '(')
                {
                    count1++;
                    continue;
                }
                if(count1 > 0)
                {
                    if(c == ')')
                    {
                        count1--;
                        if (count1 == 0)
                        {
                            return i + 1;
                        }
                    }
                    continue;
                }
                if(sb.Length == 1 && c == '"')
                {
                    count2++;
                    continue;
                }
                if (count2 > 0)
                {
                    if (c == '"')
                    {
                        count2--;
                        return i + 1;
                    }
                    continue;
                }
                char next = (i < source.Length - 1) ? source[i + 1] : '\0';
                // Ends the current operand when the next character starts an operator. The
                // exceptions keep pairs like '==', '&&' and '<=' from being cut after their first
                // character.
                if (sb.Length > 0 && c != next && !(next == '=' && (c == '<' || c == '>' || c == '!')))
                {
                    switch (next)
                    {
                        case ')':
                        case '+':
                        case '-':
                        case '*':
                        case '/':
                        case '%':
                        case '!':
                        case '<':
                        case '>':
                        case '=':
                        case '&':
                        case '|':
                        return i + 1;
                    }
                }
                switch (c)
                {
                    case '(':
                    case ')':
                    case '+':
                    case '-':
                    case '*':
                    case '/':
                    case '%':
                        return i + 1;
                    case '!':
                    case '<':
                    case '>':
                    case '=':
                        if (next == '=')
                        {
                            sb.Append('=');
                            return i + 2;
                        }
                        return i + 1;
                    case '&':
                        if (next == '&')
                        {
                            sb.Append('&');
                            return i + 2;
                        }
                        return i + 1;
                    case '|':
                        if (next == '|')
                        {
                            sb.Append('|');
                            return i + 2;
                        }
                        return i + 1;
                }
            }
            return source.Length;
        }

        /// <summary>
        /// Moves operators of equal or higher priority to the output before pushing o, so equal
        /// priorities associate left: 'a - b - c' becomes [a, b, -, c, -].
        /// </summary>
        private static void PushOperators(Stack<string> operators, Stack<string> values, string o)
        {
            while (operators.Count > 0)
            {
                if (OperatorPriority(o) > OperatorPriority(operators.Peek()))
                {
                    break;
                }
                values.Push(operators.Pop());
            }
            operators.Push(o);
        }

        /// <summary>
        /// On ')', moves operators to the output until the matching '(', which is discarded.
        /// </summary>
        private static void PopOperators(Stack<string> operators, Stack<string> values)
        {
            while (operators.Count > 0)
            {
                string o = operators.Pop();
                if (o == "(")
                {
                    break;
                }
                values.Push(o);
            }
        }

        /// <summary>
        /// Applies one operator to the value stack. Operands still in text form are resolved with
        /// Eval first, so names, literals and call tokens evaluate here. The right operand is
        /// popped first. '!' takes one operand and needs a bool. Both sides of '&amp;&amp;' and
        /// '||' are evaluated before they are combined, so a call on the right runs even when the
        /// left side decides the result.
        /// </summary>
        private static void Calc(Engine engine, Stack<object> stack, string o)
        {
            if(o == "!")
            {
                object operand = stack.Pop();
                if(operand is string)
                {
                    operand = (bool)Evaluator.Eval(engine, (string)operand);
                }
                stack.Push(!(bool)operand);
                return;
            }

            object v2 = stack.Pop();
            object v1 = stack.Pop();
            if (v1 is string)
            {
                v1 = Eval(engine, (string)v1);
            }
            if (v2 is string)
            {
                v2 = Eval(engine, (string)v2);
            }
            Value a = new Value(v1);
            Value b = new Value(v2);
            object c = null;
            switch (o)
            {
                case "+":
                    c = a + b;
                    break;
                case "-":
                    c = a - b;
                    break;
                case "*":
                    c = a * b;
                    break;
                case "/":
                    c = a / b;
                    break;
                case "%":
                    c = a % b;
                    break;
                case "==":
                    c = (a == b);
                    break;
                case "!=":
                    c = (a != b);
                    break;
                case ">":
                    c = (a > b);
                    break;
                case ">=":
                    c = (a >= b);
                    break;
                case "<":
                    c = (a < b);
                    break;
                case "<=":
                    c = (a <= b);
                    break;
                case "&&":
                    c = ((bool)a && (bool)b);
                    break;
                case "||":
                    c = ((bool)a || (bool)b);
                    break;
            }
            stack.Push(c);
        }
    }
}
