/*
 * Turns script source into Code objects. Split first normalizes the text with Normal, which drops
 * // comments and puts each statement, brace and block head on its own line. It then groups the
 * lines so that a braced block and its head form one multi-line element, while plain statements
 * stay single lines. MergeParagraphIf joins consecutive if and else elements into one chain. Build
 * sends single-line elements to CodeStatement and multi-line ones to the if, for and while nodes.
 * Other blocks are registered on the engine as functions or button handlers and yield null, which
 * Parse drops.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Fish.CS
{
    public class Parser : MonoBehaviour
    {
        public static List<Code> Parse(Engine engine, string source)
        {
            List<string> list = new List<string>();
            Split(source, list);
            MergeParagraphIf(list);
            List<Code> codes = new List<Code>();
            for (int i = 0, len = list.Count; i < len; i++)
            {
                string str = list[i];
                Code code = Build(engine, str);
                if (code != null)
                {
                    codes.Add(code);
                }
            }
            return codes;
        }

        /// <summary>
        /// Split leaves single statements without a newline, while block elements always contain
        /// one.
        /// </summary>
        public static Code Build(Engine engine, string source)
        {
            if (source.IndexOf('\n') == -1)
            {
                return BuildStatement(engine, source);
            }
            else
            {
                return BuildParagraph(engine, source);
            }
        }

        /// <summary>
        /// Brace lines are counted to find the outermost blocks. When a top-level '{' appears, the
        /// pending lines before its head line are emitted one by one, and the head stays with the
        /// block. At the matching '}', the head, braces and body are joined into one element. Lines
        /// after the last block are emitted individually. The last entry of lines is the empty text
        /// after Normal's final newline, and stopping before index2 skips it.
        /// </summary>
        public static void Split(string source, List<string> list)
        {
            source = Normal(source);
            StringBuilder sb = new StringBuilder(source.Length);
            int index1 = 0;
            int index2 = 0;
            int bigCount = 0;
            string[] lines = source.Split('\n');
            for (int i = 0, len = lines.Length; i < len; i++)
            {
                string line = lines[i];
                if(line == "{")
                {
                    bigCount++;
                    if(bigCount == 1)
                    {
                        for (int j = index1; j < index2; j++)
                        {
                            list.Add(lines[j]);
                        }
                        index1 = index2;
                    }
                }
                else if(line == "}")
                {
                    bigCount--;
                    if(bigCount == 0)
                    {
                        Add(list, sb, lines, index1, i + 1);
                        index1 = i + 1;
                    }
                }
                index2 = i;
            }
            for (int i = index1; i < index2; i++)
            {
                list.Add(lines[i]);
            }
        }

        /// <summary>
        /// Rewrites the source as one item per line. Text outside strings is buffered in sb1 and
        /// flushed at ';', '{', '}', a newline or the end. Statements keep their ';', and each
        /// brace gets a line of its own. '//' starts a comment that lasts to the newline, and
        /// quoted text is copied as is, including ';' and braces. Blank items are dropped. 'void
        /// F() { x = 1; }' becomes 'void F()', '{', 'x = 1;' and '}'.
        /// </summary>
        private static string Normal(string source)
        {
            StringBuilder sb1 = new StringBuilder(source.Length);
            StringBuilder sb2 = new StringBuilder(source.Length);
            bool str = false;
            bool annotation = false;
            int index = 0;
            while(index < source.Length)
            {
                char c = source[index++];
                if (!str && c == '/' && index < source.Length && source[index] == '/')
                {
                    annotation = true;
                    continue;
                }
                if (!annotation && !str && c == '"')
                {
                    sb1.Append(c);
                    str = true;
                    continue;
                }
                if (str)
                {
                    sb1.Append(c);
                    if (c == '"')
                    {
                        str = false;
                    }
                    continue;
                }

                bool add = false;
                // last forces a flush at the final character, so trailing text without ';' or a
                // newline is kept.
                bool last = (index == source.Length);
                if (c == '\n')
                {
                    annotation = false;
                    add = true;
                }
                else if(!annotation)
                {
                    if(c == '{' || c == '}')
                    {
                        add = true;
                    }
                    else if(c == ';')
                    {
                        // Inside a for head, the ';' separators stay in the buffer so the whole
                        // head remains one line.
                        if(IsFor(sb1))
                        {
                            sb1.Append(c);
                        }
                        else
                        {
                            add = true;
                        }
                    }
                    else
                    {
                        sb1.Append(c);
                    }
                }
                if(add || last)
                {
                    string str2 = sb1.ToString().Trim();
                    if(c == '\n' || c == ';')
                    {
                        if(!string.IsNullOrEmpty(str2))
                        {
                            sb2.Append(str2);
                            if (c == ';')
                            {
                                sb2.Append(';');
                            }
                            sb2.Append('\n');
                        }
                    }
                    else if(c == '{' || c == '}')
                    {
                        if(!string.IsNullOrEmpty(str2))
                        {
                            sb2.Append(str2);
                            sb2.Append('\n');
                        }
                        sb2.Append(c);
                        sb2.Append('\n');
                    }
                    else
                    {
                        if (last && !string.IsNullOrEmpty(str2))
                        {
                            sb2.Append(str2);
                            sb2.Append('\n');
                        }
                    }
                    sb1.Clear();
                }
            }
            return sb2.ToString();
        }

        /// <summary>
        /// True when the buffer, after leading spaces only, starts with the letters 'for'.
        /// </summary>
        private static bool IsFor(StringBuilder sb)
        {
            int i = 0;
            for (; i < sb.Length; i++)
            {
                if (sb[i] != ' ')
                {
                    break;
                }
            }
            return (i < sb.Length - 2 && sb[i] == 'f' && sb[i + 1] == 'o' && sb[i + 2] == 'r');
        }

        /// <summary>
        /// Joins lines from index1 up to but not including index2 into one newline-terminated
        /// string, reusing sb.
        /// </summary>
        private static void Add(List<string> list, StringBuilder sb, string[] lines, int index1, int index2)
        {
            sb.Clear();
            for (int i = index1; i < index2 && i < lines.Length; i++)
            {
                sb.Append(lines[i]);
                sb.Append('\n');
            }
            list.Add(sb.ToString());
        }

        /// <summary>
        /// Replaces each run of an 'if' element followed by 'else' elements with their
        /// concatenation, inserted where the run began. A new 'if' closes the previous run, so two
        /// back-to-back ifs stay separate chains. The index advances only past kept elements,
        /// because removing the current one shifts the next into place. Block elements end with a
        /// newline, so the joined text is valid input for Split again in CodeParagraphIf.
        /// </summary>
        private static void MergeParagraphIf(List<string> list)
        {
            StringBuilder sb = new StringBuilder();
            int index = 0;
            while (index < list.Count)
            {
                string str = list[index];
                bool isIf = StartsWithWord(str, "if");
                if (isIf && sb.Length > 0)
                {
                    list.Insert(index, sb.ToString());
                    sb.Clear();
                    index++;
                    continue;
                }
                if (isIf || StartsWithWord(str, "else"))
                {
                    sb.Append(str);
                    list.RemoveAt(index);
                    continue;
                }
                if (sb.Length > 0)
                {
                    list.Insert(index, sb.ToString());
                    sb.Clear();
                }
                index++;
            }
            if (sb.Length > 0)
            {
                list.Add(sb.ToString());
            }
        }

        /// <summary>
        /// Matches word at the start only when the next character is not a letter, digit or '_', so
        /// 'if (' and 'if(' match but 'iffy' does not.
        /// </summary>
        private static bool StartsWithWord(string str, string word)
        {
            return str.StartsWith(word) && (str.Length == word.Length || !(char.IsLetterOrDigit(str[word.Length]) || str[word.Length] == '_'));
        }

        /// <summary>
        /// The head is the first line of the block element and the body is the rest, braces
        /// included. Checks run in the order if, for, while. After that, a head containing
        /// '.onClick' is a button block, and anything else is taken as a function definition such
        /// as 'void Start()'. Both of these register on the engine and return null.
        /// </summary>
        private static Code BuildParagraph(Engine engine, string source)
        {
            int index = source.IndexOf('\n');
            string head = source.Substring(0, index);
            string body = source.Substring(index + 1, source.Length - index - 1);
            if (StartsWithWord(source, "if"))
            {
                return new CodeParagraphIf(engine, source);
            }
            if (source.StartsWith("for"))
            {
                return new CodeParagraphFor(engine, head, body);
            }
            if (source.StartsWith("while"))
            {
                return new CodeParagraphWhile(engine, head, body);
            }
            if (head.Contains(".onClick"))
            {
                RigisterButton(engine, head, body);
            }
            else
            {
                RigisterFunctoin(engine, head, body);
            }
            return null;
        }

        /// <summary>
        /// A one-line 'btn.onClick = Handler;' binds an existing function to the button and yields
        /// no Code; any other line becomes a CodeStatement.
        /// </summary>
        private static Code BuildStatement(Engine engine, string source)
        {
            if(source.Contains(".onClick = "))
            {
                RigisterButton(engine, source, null);
            }
            else
            {
                return new CodeStatement(engine, source);
            }
            return null;
        }

        /// <summary>
        /// Takes the first 'name(params)' in the head, so 'void Add(int a, int b)' gives the name
        /// Add and the parameters 'int a, int b'.
        /// </summary>
        private static void RigisterFunctoin(Engine engine, string head, string body)
        {
            string regStr = "(\\w+)\\s*\\((.*)\\)";
            Match match = Regex.Match(head, regStr);
            if (!match.Success)
            {
                Debug.LogWarning(head);
                return;
            }
            string funcName = match.Groups[1].Value;
            string parameters = match.Groups[2].Value;
            Function.Create(engine, funcName, parameters, body);
        }

        /// <summary>
        /// Takes a path of word characters and '/' before '.onClick' and an optional handler name
        /// after '='. 'Panel/Ok.onClick = OnOk;' gives the button Panel/Ok and the function OnOk.
        /// When there is no name, the whole head text becomes the function name, and the inline
        /// body is registered and bound under that text.
        /// </summary>
        private static void RigisterButton(Engine engine, string head, string body)
        {
            string regStr = "([/\\w]+)\\.onClick[\\s=]*(\\w*)";
            Match match = Regex.Match(head, regStr);
            if (!match.Success)
            {
                Debug.LogWarning(head);
                return;
            }
            string btnName = match.Groups[1].Value;
            string funcName = match.Groups[2].Value;
            if (string.IsNullOrEmpty(funcName))
            {
                funcName = head;
            }
            if (body != null)
            {
                Function.Create(engine, funcName, null, body);
            }
            engine.ListenButton(btnName, funcName);
        }
    }
}
