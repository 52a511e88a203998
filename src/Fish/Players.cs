/*
 * Indexes the players at a table. Each player is stored twice in one dictionary, under its userId
 * and under its seatId, so Get accepts either key. Entering and leaving update both keys together.
 */
using System.Collections.Generic;

namespace Fish
{
    public class Players
	{
		private Dictionary<long, PlayerInfo> players = new Dictionary<long, PlayerInfo>();

		public Players(MsgTableInfo tableInfo)
		{
			for (int i = 0; i < tableInfo.players.Count; ++i)
			{
				var playInfo = new PlayerInfo(tableInfo.players[i]);
				// A repeated userId replaces the earlier entry; the removal uses the seatId of the
				// new entry.
				if (players.ContainsKey(playInfo.userId))
				{
					players.Remove(playInfo.userId);
					players.Remove(playInfo.seatId);
				}
				players.Add(playInfo.userId, playInfo);
				players.Add(playInfo.seatId, playInfo);
			}
		}


		public Players(PlayerInfo[] _players)
        {
			for (int i = 0; i < _players.Length; ++i)
			{
				var playInfo = _players[i];
				if (this.players.ContainsKey(playInfo.userId))
				{
					this.players.Remove(playInfo.userId);
					this.players.Remove(playInfo.seatId);
				}
				this.players.Add(playInfo.userId, playInfo);
				this.players.Add(playInfo.seatId, playInfo);
			}
		}

		/// <summary>
		/// Null when the logged-in user is not at the table.
		/// </summary>
		public PlayerInfo me
		{
			get
			{
				if (players.ContainsKey(Me.userId))
				{
					return players[Me.userId];
				}
				return null;
			}
		}

		public PlayerInfo Get(long playerIdOrSeatId)
		{
			if (players.ContainsKey(playerIdOrSeatId))
			{
				return players[playerIdOrSeatId];
			}
			return null;
		}

		public PlayerInfo PlayerEnter(MsgSit msg)
		{
			var playerInfo = new PlayerInfo(msg.player);
			if (players.ContainsKey(playerInfo.userId))
			{
				// The old seat key is removed first, so a player who changes seat is no longer
				// found under the old seat.
				players.Remove(players[playerInfo.userId].seatId);
				players.Remove(playerInfo.userId);
				players.Remove(playerInfo.seatId);
			}
			players.Add(playerInfo.userId, playerInfo);
			players.Add(playerInfo.seatId, playerInfo);
			return playerInfo;
		}

		public PlayerInfo PlayerEnter(PlayerInfo playerInfo)
        {
			if (players.ContainsKey(playerInfo.userId))
            {
				players.Remove(playerInfo.userId);
				players.Remove(playerInfo.seatId);
            }
			players.Add(playerInfo.userId, playerInfo);
			players.Add(playerInfo.seatId, playerInfo);
			return playerInfo;
        }

		/// <summary>
		/// Unknown user ids are ignored; otherwise both keys of the player are removed.
		/// </summary>
		public void PlayerLeave(MsgLeave msg)
		{
			if (!players.ContainsKey(msg.userId))
			{
				return;
			}
			var players_leave = players[msg.userId];
			players.Remove(msg.userId);
			players.Remove(players_leave.seatId);
		}
	}
}
