/*
 * Maps a user info result into MsgUserInfo: game id, user id and loc at the top level, and a UData
 * object filled from udata, with nested VIP, member, weekly member and assistance records.
 * UserListData is a separate holder set from six constructor arguments and is not touched by the
 * parsing here.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class UserListData
    {
        public int id;
        public string userName;
        public string purl;
        public string mobile;
        public string userPwd;
        public string token;
        /// <summary>
        /// Parameter order differs from field order: token comes fifth and the password sixth, so
        /// callers must pass them in that order.
        /// </summary>
        public UserListData(int _id, string _userName, string _purl, string _mobile, string _token, string _userPwd)
        {
            id = _id;
            userName = _userName;
            purl = _purl;
            mobile = _mobile;
            userPwd = _userPwd;
            token = _token;
        }
    }
    public class MsgUserInfo : MsgBase
    {
        public int gameId;
        public int userId;
        public string loc;
        public UData udata;

        public MsgUserInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            loc = String(result, "loc");

            // udata is assigned before its fields are filled, so user and udata name the same
            // object throughout.
            JObject jOjb = (JObject)result.GetValue("udata");
            UData user = new UData();
            udata = user;

            user.email = String(jOjb, "email");
            user.pdevid = String(jOjb, "pdevid");
            user.mdevid = String(jOjb, "mdevid");
            user.isbind = Int(jOjb, "isbind");
            user.snsId = String(jOjb, "snsId");
            user.name = String(jOjb, "name");
            user.source = String(jOjb, "source");
            user.diamond = Long(jOjb, "diamond");
            user.address = String(jOjb, "address");
            user.sex = Int(jOjb, "sex");
            user.state = Int(jOjb, "state");
            user.payCount = Int(jOjb, "payCount");
            user.snsinfo = String(jOjb, "snsinfo");
            user.vip = Int(jOjb, "vip");
            // super_vip passes -1 as a third argument, matching the field's initializer of -1,
            // unlike every other Int read here.
            user.super_vip = Int(jOjb, "super_vip", -1);
            user.dayang = Int(jOjb, "dayang");
            user.idcardno = String(jOjb, "idcardno");
            user.phonenumber = String(jOjb, "phonenumber");
            user.truename = String(jOjb, "truename");
            user.detect_phonenumber = String(jOjb, "detect_phonenumber");
            user.lang = String(jOjb, "lang");
            user.country = String(jOjb, "country");
            user.signature = String(jOjb, "signature");
            user.set_name_sum = Int(jOjb, "set_name_sum");
            user.medal = Int(jOjb, "medal");
            user.coupon = Int(jOjb, "coupon");
            user.purl = String(jOjb, "purl");
            user.beauty = Int(jOjb, "beauty");
            user.charm = Int(jOjb, "charm");
            user.password = String(jOjb, "password");
            user.myRealName = String(jOjb, "myRealName");
            user.myCardNo = String(jOjb, "myCardNo");
            user.wxmpappid = String(jOjb, "wxmpappid");

            user.conch = Int(jOjb, "conch");
            user.coin = Long(jOjb, "coin");
            user.chip = Long(jOjb, "chip");
            user.isBeauty = Bool(jOjb, "isBeauty");

            // vipInfo, memberInfo and weekMemberInfo are read without a null check, so udata is
            // expected to hold all three objects.
            JObject vipJOjb = (JObject)jOjb.GetValue("vipInfo");
            UData.VipInfo userVipInfo = new UData.VipInfo();
            udata.vipInfo = userVipInfo;
            userVipInfo.level = Int(vipJOjb, "level");
            userVipInfo.name = String(vipJOjb, "name");
            userVipInfo.exp = Int(vipJOjb, "exp");
            userVipInfo.expCurrent = Int(vipJOjb, "expCurrent");
            userVipInfo.expNext = Int(vipJOjb, "expNext");

            JObject memberJObj = (JObject)jOjb.GetValue("memberInfo");
            var mdata = new UData.MemberInfo();
            udata.memberInfo = mdata;
            mdata.isMember = Bool(memberJObj, "isMember");
            mdata.remainDays = Int(memberJObj, "remainDays");
            mdata.canCheckin = Bool(memberJObj, "canCheckin");

            // The weekly record uses the same MemberInfo type but also reads isDiscount;
            // memberInfo never sets it, so its isDiscount stays false.
            JObject weekMemberJObj = (JObject)jOjb.GetValue("weekMemberInfo");
            var wmdata = new UData.MemberInfo();
            udata.weekMemberInfo = wmdata;
            wmdata.isMember = Bool(weekMemberJObj, "isMember");
            wmdata.remainDays = Int(weekMemberJObj, "remainDays");
            wmdata.canCheckin = Bool(weekMemberJObj, "canCheckin");
            wmdata.isDiscount = Bool(weekMemberJObj, "isDiscount");

            JObject assistanceJObj = (JObject)jOjb.GetValue("assistance");
            var adata = new UData.Assistance();
            udata.assistance = adata;
            // The Assistance object is attached before the check, so udata.assistance is never
            // null; without an assistance object count and limit stay 0.
            if (assistanceJObj != null)
            {
                adata.count = Int(assistanceJObj, "count");
                adata.limit = Int(assistanceJObj, "limit");
            }
        }

        /// <summary>
        /// Plain holder for the udata fields; all values come from the MsgUserInfo constructor,
        /// with coin, chip and diamond as long and the other numbers as int.
        /// </summary>
        public class UData
        {
            public string email;
            public string pdevid;
            public string mdevid;
            public int isbind;
            public string snsId;
            public string name;
            public string source;
            public long diamond;

            public string address;
            public int sex;
            public int state;

            public int payCount;
            public string snsinfo;
            public int vip;
            /// <summary>
            /// Starts at -1, the same value the constructor passes to Int for super_vip.
            /// </summary>
            public int super_vip = -1;
            public int dayang;
            public string idcardno;
            public string phonenumber;
            public string truename;
            public string detect_phonenumber;
            public string lang;
            public string country;
            public string signature;
            public int set_name_sum;
            public int medal;
            public int coupon;
            public string purl;
            public int beauty;
            public int charm;
            public string password;
            public string myRealName;
            public string myCardNo;
            public string wxmpappid;
            public int conch;
            public long coin;
            public long chip;
            public bool isBeauty;

            /// <summary>
            /// The constructor creates all four nested records, though only assistance tolerates a
            /// missing JSON object.
            /// </summary>
            public VipInfo vipInfo;
            public MemberInfo memberInfo;
            public MemberInfo weekMemberInfo;
            public Assistance assistance;
            /// <summary>
            /// VIP level, name and experience values copied from udata.vipInfo.
            /// </summary>
            public class VipInfo
            {
                public int level;
                public string name;
                public int exp;
                public int expCurrent;
                public int expNext;
            }

            /// <summary>
            /// Shared by the regular and weekly membership records; isDiscount is filled only for
            /// the weekly one.
            /// </summary>
            public class MemberInfo
            {
                public bool isMember;
                public int remainDays;
                public bool canCheckin;
                public bool isDiscount;
            }

            /// <summary>
            /// count and limit from udata.assistance, both 0 when that object is absent.
            /// </summary>
            public class Assistance
            {
                public int count;
                public int limit;
            }
        }
    }
}
