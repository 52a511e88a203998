/*
 * The constructor ignores msgObj, so the object carries no data.
 */
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionDismissed : MsgBase
    {
        public MsgUnionDismissed(JObject msgObj)
        {
        }
    }
}
