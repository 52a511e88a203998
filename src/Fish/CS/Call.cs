/*
 * Maps a script-side function name to a command object that runs one host-side action against an
 * engine. Create picks the subclass by exact name match, and any name not listed falls to
 * CallDefault, which hands the call back to the engine. Each command stores the engine and the
 * unparsed argument text when it is built. Subclasses parse that text inside Execute, so the
 * arguments are evaluated each time Execute runs, not at creation.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish.CS
{
    public class Call
    {
        /// <summary>
        /// Engine used to evaluate argument expressions and to dispatch calls that no subclass
        /// handles itself.
        /// </summary>
        protected Engine engine;
        /// <summary>
        /// Raw, unevaluated argument text. A null here reaches the evaluator unchanged.
        /// </summary>
        protected string arguments;

        /// <summary>
        /// Matching is case-sensitive, so "cs_log" does not hit the CallLog case and goes to
        /// CallDefault under that name.
        /// </summary>
        public static Call Create(Engine engine, string funcName, string arguments = null, string retType = null)
        {
            switch (funcName)
            {
                case "CS_AssetLoadSprite":
                    return new CallAssetLoadSprite(engine, arguments);

                case "CS_ObjectGetMember":
                    return new CallObjectGetMember(engine, arguments);

                case "CS_ObjectSetMember":
                    return new CallObjectSetMember(engine, arguments);

                case "CS_ObjectInvokeMethod":
                    return new CallObjectInvokeMethod(engine, arguments);

                case "CS_JObjectGetValue":
                    return new CallJObjectGetValue(engine, arguments);

                case "CS_JObjectHallMsg":
                    return new CallJObjectHallMsg(engine, arguments);

                case "CS_JObjectFishMsg":
                    return new CallJObjectFishMsg(engine, arguments);

                case "CS_JObjectTableMsg":
                    return new CallJObjectTableMsg(engine, arguments);

                case "CS_JObjectSetParam":
                    return new CallJObjectSetParam(engine, arguments);

                case "CS_PrefabGetChild":
                    return new CallPrefabGetChild(engine, arguments);

                case "CS_Log":
                    return new CallLog(engine, arguments);

                case "CS_Str":
                    return new CallStr(engine, arguments);

                case "CS_Format":
                    return new CallFormat(engine, arguments);

                case "CS_Destroy":
                    return new CallDestroy(engine, arguments);

                case "CS_Rand":
                    return new CallRand(engine, arguments);

                case "CS_NetSendMsg":
                    return new CallNetSendMsg(engine, arguments);

                case "CS_Popup":
                    return new CallPopup(engine, arguments);

                case "CS_SetColorGray":
                    return new CallSetColorGray(engine, arguments);

                case "CS_SetColorNormal":
                    return new CallSetColorNormal(engine, arguments);

                case "CS_ListenEvent":
                    return new CallListenEvent(engine, arguments);

                case "CS_IgnoreEvent":
                    return new CallIgnoreEvent(engine, arguments);

                case "CS_TriggerEvent":
                    return new CallTriggerEvent(engine, arguments);

                case "CS_PostEvent":
                    return new CallPostEvent(engine, arguments);

                case "CS_ListenMessage":
                    return new CallListenMessage(engine, arguments);

                case "CS_IgnoreMessage":
                    return new CallIgnoreMessage(engine, arguments);

                case "CS_FormatDate":
                    return new CallFormatDate(engine, arguments);

                case "CS_ShowReward":
                    return new CallShowReward(engine, arguments);

                case "CS_CopyScrollViewItem":
                    return new CallCopyScrollViewItem(engine, arguments);

                // Unknown names keep funcName so the engine can resolve them when Execute runs;
                // nothing fails at creation time.
                default:
                    return new CallDefault(engine, funcName, arguments);
            }
        }

        public Call(Engine engine, string arguments)
        {
            this.engine = engine;
            this.arguments = arguments;
        }

        /// <summary>
        /// The base result is null. Subclasses that only cause side effects also return null.
        /// </summary>
        public virtual object Execute()
        {
            return null;
        }
    }

}
