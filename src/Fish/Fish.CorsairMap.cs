/*
 * Turns server JSON replies for the corsair map feature into message objects. Each constructor
 * reads the top-level "result" object, then its nested "res" object, and copies values with the
 * MsgBase helpers Int, Bool and String. Reward entries, given as a name and a count, become
 * MsgCommonItem entries whose itemId comes from Config.GetItemId. Replies that carry a "code" stop
 * reading after a non-zero code, so later fields keep their defaults. Pirate sections fill the
 * same group of fields in each class: health, hurt, hits, type, round, timer and kill rewards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgCorsairMap : MsgBase
	{
		public int gameId;
		public int userId;
		public int level;
		public int mission;
		public int pos;
		public float score;
		public int totalGain;
		public int leftSeconds;
		/// <summary>
		/// Filled in index order from the "map" array, so a map longer than 35 entries throws
		/// IndexOutOfRangeException in the constructor.
		/// </summary>
		public int[] nodes = new int[35];
		/// <summary>
		/// Filled from the "chips" array, so at most 6 entries fit.
		/// </summary>
		public int[] levelGains = new int[6];
		public bool isPirate = false;
		/// <summary>
		/// Starts true, so a reply with no "pirate" object leaves the map reporting isOver as true.
		/// </summary>
		public bool isOver = true;
		public int totalBlood;
		public int startTs;
		public int hurt;
		public int huntingLeftSeconds;
		public int hitTimes;
		public int type;
		public int round;
		public List<MsgCommonItem> pirateItems = new List<MsgCommonItem>();

		public MsgCorsairMap(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			this.gameId = this.Int(result, "gameId");
			this.userId = this.Int(result, "userId");
			JObject res = (JObject)result.GetValue("res");
			this.level = this.Int(res, "level");
			this.mission = this.Int(res, "mission");
			this.pos = this.Int(res, "pos");
			this.score = this.Int(res, "score");
			// The JSON key is "totalChip" although the field is totalGain.
			this.totalGain = this.Int(res, "totalChip");
			this.leftSeconds = this.Int(res, "leftSeconds");
			JArray chips = (JArray)res.GetValue("chips");
			for (int i = 0; i < chips.Count; i++)
			{
				this.levelGains[i] = (int)chips[i];
			}
			JArray map = (JArray)res.GetValue("map");
			for (int i = 0; i < map.Count; i++)
			{
				this.nodes[i] = (int)map[i];
			}
			// Needs the chips and map loops to run first and pos to be 0..34. For example, pos 3
			// with nodes[3] equal to 5 sets isPirate, even if "pirate" is absent.
			if (this.nodes[this.pos] == 5)
			{
				this.isPirate = true;
			}
			JObject pirate = (JObject)res.GetValue("pirate");
			if (pirate != null)
			{
				this.isOver = false;
				this.isOver = this.Bool(pirate, "isOver");
				this.totalBlood = this.Int(pirate, "totalBlood");
				this.startTs = this.Int(pirate, "startTs");
				this.hurt = this.Int(pirate, "hurt");
				this.hitTimes = this.Int(pirate, "hitTimes");
				this.type = this.Int(pirate, "type");
				this.round = this.Int(pirate, "round");
				// The pirate timer goes into huntingLeftSeconds so it does not overwrite the map's
				// own leftSeconds read from "res".
				this.huntingLeftSeconds = this.Int(pirate, "leftSeconds");
				// killRewards is optional. Each entry is read as an object with "name" and "count"
				// keys.
				JArray killRewards = (JArray)pirate.GetValue("killRewards");
				if (killRewards != null)
				{
					for (int i = 0; i < killRewards.Count; i++)
					{
						JObject item = (JObject)killRewards[i];
						int itemId = Config.GetItemId(this.String(item, "name"));
						int itemCount = this.Int(item, "count");
						MsgCommonItem v = new MsgCommonItem();
						v.itemId = itemId;
						v.itemCount = itemCount;
						this.pirateItems.Add(v);
					}
				}
			}
		}
	}
	public class MsgCorsairMove : MsgBase
	{
		public int gameId;
		public int userId;
		public int nextPos;
		public int dirX;
		public int dirY;
		public int moveType;
		public int code;
		public List<MsgCommonItem> items = new List<MsgCommonItem>();
		public bool isPirate;
		public bool isOver;
		public List<MsgCommonItem> pirateItems = new List<MsgCommonItem>();
		public int totalBlood;
		public int startTs;
		public int hurt;
		public int leftSeconds;
		public int hitTimes;
		public int type;
		public int round;

		public MsgCorsairMove(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			this.gameId = this.Int(result, "gameId");
			this.userId = this.Int(result, "userId");
			this.code = this.Int(result, "code");
			// On a non-zero code only gameId, userId and code are set. nextPos, the direction and
			// all reward lists stay at their defaults.
			if (this.code != 0)
			{
				return;
			}
			JObject res = (JObject)result.GetValue("res");
			this.nextPos = this.Int(res, "nextPos");
			this.moveType = this.Int(res, "moveType");
			JArray dir = (JArray)res.GetValue("dir");
			// An empty "dir" leaves dirX and dirY at 0. A non-empty array must hold at least two
			// entries, or reading dir[1] throws.
			if (dir.Count != 0)
			{
				this.dirX = (int)dir[0];
				this.dirY = (int)dir[1];
			}
			JArray rewards = (JArray)res.GetValue("rewards");
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					JObject item = (JObject)rewards[i];
					int itemId = Config.GetItemId(this.String(item, "name"));
					int itemCount = this.Int(item, "count");
					MsgCommonItem v = new MsgCommonItem();
					v.itemId = itemId;
					v.itemCount = itemCount;
					this.items.Add(v);
				}
			}
			JObject pirate = (JObject)res.GetValue("pirate");
			// Here isPirate depends on whether a "pirate" object is present, not on a node value
			// as in MsgCorsairMap. Without one, isOver stays false, which differs from that
			// class's true default.
			if (pirate == null)
			{
				Debug.Log("_pirate == null");
				this.isPirate = false;
				return;
			}
			Debug.Log("_pirate != null");
			this.isPirate = true;
			this.isOver = this.Bool(pirate, "isOver");
			this.totalBlood = this.Int(pirate, "totalBlood");
			this.startTs = this.Int(pirate, "startTs");
			this.hurt = this.Int(pirate, "hurt");
			this.hitTimes = this.Int(pirate, "hitTimes");
			this.type = this.Int(pirate, "type");
			this.round = this.Int(pirate, "round");
			// In this class the pirate timer is stored in leftSeconds, because this message has no
			// other timer.
			this.leftSeconds = this.Int(pirate, "leftSeconds");
			JArray killRewards = (JArray)pirate.GetValue("killRewards");
			if (killRewards != null)
			{
				for (int i = 0; i < killRewards.Count; i++)
				{
					JObject item = (JObject)killRewards[i];
					int itemId = Config.GetItemId(this.String(item, "name"));
					int itemCount = this.Int(item, "count");
					MsgCommonItem v = new MsgCommonItem();
					v.itemId = itemId;
					v.itemCount = itemCount;
					this.pirateItems.Add(v);
				}
			}
		}
	}
	public class MsgCorsairNotifyDailyReward : MsgBase
	{
		public int gameId;
		public int userId;
		public List<MsgCommonItem> items = new List<MsgCommonItem>();
		public int totalCount;
		public int dayUseCount;
		public bool recvFlag;
		public int leftSeconds;

		public MsgCorsairNotifyDailyReward(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			this.gameId = this.Int(result, "gameId");
			this.userId = this.Int(result, "userId");
			JObject res = (JObject)result.GetValue("res");
			this.totalCount = this.Int(res, "totalCount");
			this.dayUseCount = this.Int(res, "dayUseCount");
			// Reads "dayLeftSeconds" into leftSeconds. recvFlag is a separate flag read as a bool.
			this.leftSeconds = this.Int(res, "dayLeftSeconds");
			this.recvFlag = this.Bool(res, "recvFlag");
			JArray rewards = (JArray)res.GetValue("rewards");
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					JObject item = (JObject)rewards[i];
					int itemId = Config.GetItemId(this.String(item, "name"));
					int itemCount = this.Int(item, "count");
					MsgCommonItem v = new MsgCommonItem();
					v.itemId = itemId;
					v.itemCount = itemCount;
					this.items.Add(v);
				}
			}
		}
	}
	public class MsgCorsairGetDailyReward : MsgBase
	{
		public int gameId;
		public int userId;
		public int code;
		public List<MsgCommonItem> items = new List<MsgCommonItem>();

		public MsgCorsairGetDailyReward(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			// This constructor reads only code and rewards, so gameId and userId keep the value 0
			// here.
			this.code = this.Int(result, "code");
			if (this.code != 0)
			{
				return;
			}
			JObject res = (JObject)result.GetValue("res");
			JArray rewards = (JArray)res.GetValue("rewards");
			if (rewards != null)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					JObject item = (JObject)rewards[i];
					int itemId = Config.GetItemId(this.String(item, "name"));
					int itemCount = this.Int(item, "count");
					MsgCommonItem v = new MsgCommonItem();
					v.itemId = itemId;
					v.itemCount = itemCount;
					this.items.Add(v);
				}
			}
		}
	}
	public class MsgCorsairNotifyItem : MsgBase
	{
		public int gameId;
		public int userId;
		public bool isGetReward;
		public int itemCount;
		public int itemTotalCount;
		public bool isShowTip;
		public int fishId;

		public MsgCorsairNotifyItem(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			this.gameId = this.Int(result, "gameId");
			this.userId = this.Int(result, "userId");
			JObject res = (JObject)result.GetValue("res");
			this.fishId = this.Int(res, "fishId");
			// Reads "compassCount" into itemTotalCount, and "fishId" from the same "res" object.
			this.itemTotalCount = this.Int(res, "compassCount");
			this.isShowTip = this.Bool(res, "isShowTip");
			JArray rewards = (JArray)res.GetValue("rewards");
			if (rewards != null)
			{
				// Only the first reward is read. An empty "rewards" array throws here, and any
				// entries after the first are ignored.
				JObject item = (JObject)rewards[0];
				this.itemCount = this.Int(item, "count");
				// isGetReward is true only for a non-zero count. A count of 0 leaves it false,
				// while a count of 2 sets it true.
				if (this.itemCount != 0)
				{
					this.isGetReward = true;
				}
			}
		}
	}
}
