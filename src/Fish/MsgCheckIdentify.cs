/*
 * Reads an identity-check reply into flags, limit messages, time and payment figures, and a tips
 * dictionary. Unlike the other messages, every field is read straight from the object passed in,
 * not from a nested "result".
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgCheckIdentify : MsgBase
    {
        public bool verified;
        public bool is_adult;
        public bool is_holiday;
        public bool is_limited;
        public bool allow_charge;
        public string citizen_id;
        public string sex;
        public string login_limited_msg;
        public string charge_limited_msg;
        public int age;
        public int birthday;
        public int limit_time;
        public int remaining_time;
        public int online_time;
        public int nextCheckTime;
        public int pay_limit;
        public long month_pay_limit;
        public int day_amount;
        public int month_amount;
        public long remaining_charge;
        public int expires_in;
        public int login_limited_code;
        public int charge_limited_code;
        public Dictionary<string, string> tips = new Dictionary<string, string>();

        /// <summary>
        /// The caller must pass the payload object itself, because no "result" lookup happens here.
        /// </summary>
        public MsgCheckIdentify(JObject obj)
        {
            this.verified = Bool(obj, "verified");
            this.is_adult = Bool(obj, "is_adult");
            this.is_holiday = Bool(obj, "is_holiday");
            this.is_limited = Bool(obj, "is_limited");
            this.allow_charge = Bool(obj, "allow_charge");
            this.citizen_id = String(obj, "citizen_id");
            this.sex = String(obj, "sex");
            this.login_limited_msg = String(obj, "login_limited_msg");
            this.charge_limited_msg = String(obj, "charge_limited_msg");
            this.age = Int(obj, "age");
            this.birthday = Int(obj, "birthday");
            this.limit_time = Int(obj, "limit_time");
            this.remaining_time = Int(obj, "remaining_time");
            this.online_time = Int(obj, "online_time");
            this.nextCheckTime = Int(obj, "nextCheckTime");
            this.pay_limit = Int(obj, "pay_limit");
            // month_pay_limit and remaining_charge are read as long, while the other amounts are
            // read as int.
            this.month_pay_limit = Long(obj, "month_pay_limit");
            this.day_amount = Int(obj, "day_amount");
            this.month_amount = Int(obj, "month_amount");
            this.remaining_charge = Long(obj, "remaining_charge");
            this.expires_in = Int(obj, "expires_in");
            this.login_limited_code = Int(obj, "login_limited_code");
            this.charge_limited_code = Int(obj, "charge_limited_code");

            // tips is filled only when the key exists, so it stays empty rather than null when the
            // key is missing. GetValue's result is cast to JObject, so a "tips" value that is not
            // an object throws InvalidCastException.
            if (obj["tips"] != null)
            {
                var dic = (JObject)obj.GetValue("tips");

                foreach (var t in dic)
                {
                    // ToString keeps a string value's text. A nested object or array becomes its
                    // JSON text.
                    this.tips.Add(t.Key, t.Value.ToString());
                }
            }
        }
    }
}
