/*
 * Holds the current game session as static state shared across the game. Init builds the table,
 * players, play, fish manager and bullet manager from a table message and sets playing last.
 * InitSingleMode builds a local session on seat 1 that uses the single-mode fish manager instead.
 * Release clears the session.
 */
namespace Fish
{
	public class Game
	{
		public static bool playing = false;
		public static int roomId = 0;
		public static long tableId = 0L;
		public static int seatId = 0;
		public static Table table;
		public static Players players;
		public static Play play;
		public static FishManager fishManager;
		public static FishManagerSingleMode fishManagerSingleMode;
		public static BulletManager bulletManager;
		public static bool isNewbiePlayer = false;
		public static int fireCount = 0;

		public static bool isFirstBullet = true;

		public static bool isSingleMode = false;

		public static void Init(MsgTableInfo tableInfo)
		{
			roomId = tableInfo.roomId;
			tableId = tableInfo.tableId;
			seatId = tableInfo.seatId;
			isNewbiePlayer = tableInfo.isNewbiePlayer;
			fireCount = tableInfo.fireCount;

			table = new Table(tableInfo);
			players = new Players(tableInfo);
			play = new Play(tableInfo);
			fishManager = new FishManager(tableInfo);
			bulletManager = new BulletManager();
			// Also refreshes the shared lottery figures from the same table message.
			Lottery.inst.UpdateDataFromTableInfo(tableInfo);
			playing = true;
            isFirstBullet = true;
		}

		public static void InitSingleMode()
        {
			isSingleMode = true;

			// The server clock is set to the current time divided by 1000, passed as both
			// arguments.
			var nowTime = Utils.GetServerNowTime() / 1000;
			Utils.SetServerTime(nowTime, nowTime);
			seatId = 1;

			GameSingleMode.Init();

			play = new Play();
			// Table and fishManager are not created in this mode.
			fishManagerSingleMode = GameSingleMode.InitFishManagerSingleMode();
			players = GameSingleMode.InitPlayer();
			bulletManager = new BulletManager();
			playing = true;
			isFirstBullet = true;
			EventCenter.Trigger("player_enter", players.me);
        }

		/// <summary>
		/// Resets the session fields. isSingleMode, fishManagerSingleMode, isNewbiePlayer and
		/// fireCount are left as they are.
		/// </summary>
		public static void Release()
		{
			playing = false;
			roomId = 0;
			tableId = 0;
			seatId = 0;
			table = null;
			players = null;
			play = null;
			fishManager = null;
			bulletManager = null;
			NewbieTaskModel.inst.Release();
		}
	}
}
