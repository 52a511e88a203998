/*
 * Reads an event's state from "result". The nested path is result.info, then info.info (Info2),
 * then the "task" array. That gives Info1's Id, the window times, the remaining purchase count,
 * and one Task per array element in order. Every level must be present, since each is dereferenced
 * without a null check.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgChristmasEggActInfo : MsgBase
    {
        public int userId;
        public int gameId;
        public Info1 info1;

        public MsgChristmasEggActInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result"); 
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");

            JObject info = (JObject)result.GetValue("info");
            this.info1 = new Info1();
            this.info1.Id = String(info, "Id");

            // The inner object is also keyed "info", nested inside the outer "info".
            JObject info2 = (JObject)info.GetValue("info");
            this.info1.info2 = new Info1.Info2();
            this.info1.info2.buyYubiLeftTimes = Int(info2, "buyYubiLeftTimes");
            this.info1.info2.endTime = Int(info2, "endTime");
            this.info1.info2.startTime = Int(info2, "startTime");

            JArray task = (JArray)info2.GetValue("task");
            // Tasks is always a new list, empty when the "task" array is empty.
            this.info1.info2.Tasks = new List<Info1.Info2.Task>();

            for (int i = 0; i < task.Count; i++)
            {
                Info1.Info2.Task pTask = new Info1.Info2.Task();
                JObject item = (JObject)task[i];
                pTask.activeTaskGunLevel = Int(item, "activeTaskGunLevel");
                pTask.finished = Int(item, "finished");
                pTask.hasReward = Int(item, "hasReward");
                // The JSON key is lowercase "id", while the field is Id.
                pTask.Id = Int(item, "id");
                this.info1.info2.Tasks.Add(pTask);
            } 
        }

        public class Info1
        {
            public string Id;
            public Info2 info2;
            public class Info2
            {
                public List<Task> Tasks;
                public int startTime;
                public int endTime;
                public int buyYubiLeftTimes;

                public class Task
                {
                    public int Id;
                    public int finished;
                    public int activeTaskGunLevel;
                    public int hasReward;
                }
            }
        }
    }
}
