/*
 * Script commands for two UI helpers: showing a reward popup built from an item dictionary, and
 * copying an item inside a UIScrollView.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Fish.CS
{

    public class CallShowReward : Call
    {
        public CallShowReward(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            // The first argument must evaluate to a Dictionary<int, int>. Each key/value pair
            // becomes one gift item, with -1 passed as the third field. An empty dictionary still
            // calls ShowReward, with an empty list.
            Dictionary<int, int> itemDict = (Dictionary<int, int>)Evaluator.EvalArguments(engine, arguments)[0];

            List<MsgGiftItem> msgGiftItems = new List<MsgGiftItem>();
            foreach (KeyValuePair<int, int> dict in itemDict)
            {
                MsgGiftItem item = new MsgGiftItem(dict.Key, dict.Value, -1);
                msgGiftItems.Add(item);
            }
            GameReward.Inst.ShowReward(msgGiftItems, (MsgArtifactAddition)null);
            return null;
        }
    }

    public class CallCopyScrollViewItem : Call
    {
        public CallCopyScrollViewItem(Engine engine, string arguments) : base(engine, arguments)
        {

        }

        public override object Execute()
        {
            object[] vs = Evaluator.EvalArguments(engine, arguments);

            Transform transform = (Transform)vs[0];
            int child = (int)vs[1];
            // The orientation is optional. With two arguments, horizontal stays false; a third
            // boolean argument overrides it. The flag is written onto the scroll view itself, so
            // it persists after this call.
            bool isHorizontal = false;
            if (vs.Length > 2)
            {
                isHorizontal = (bool)vs[2];
            }

            // A transform without a UIScrollView makes the next line throw.
            UIScrollView scrollView = transform.GetComponent<UIScrollView>();
            scrollView.horizontal = isHorizontal;
            return scrollView.Copy(child);
        }
    }
}
