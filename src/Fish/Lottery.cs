///内容简述：幸运玩家相关

namespace Fish
{
    /// <summary>
    /// Shared lottery state: the lucky-fish count and the pool value, filled from game data or a
    /// table message. It also has helpers that map a gold amount to a grade and a grade to config.
    /// </summary>
    public class Lottery
    {
        /// <summary>
        /// inst is created at load, so this null check only acts if inst has been set to null.
        /// </summary>
        public static Lottery Inst
        {
            get
            {
                if (inst == null)
                {
                    inst = new Lottery();
                }
                return inst;

            }
        }
        public static Lottery inst = new Lottery();

        public static int lotteryNeedFish = 5;
        public int lotteryFishNum;
        public long lotteryPool = 0;

        /// <summary>
        /// 处理幸运玩家达到几条的广播
        /// </summary>
        public void SetLotteryData(MsgGameData gameData)
        {
            // Only game data with gameId 28 sets these values; other game ids leave them
            // unchanged.
            if (gameData.gameId == 28)
            {
                lotteryFishNum = gameData.gdata.lotteryFishNum;
                lotteryPool = gameData.gdata.lotteryPool;
            }
        }

        public void UpdateDataFromTableInfo(MsgTableInfo tableInfo)
        {
            lotteryFishNum = tableInfo.lotteryFishNum;
            lotteryPool = tableInfo.lotteryPool;
        }

        /// <summary>
        /// 获得当前阈值
        /// </summary>
        public int GetCurGradeThreshold(int grade)
        {
            // Grades above 7 reuse grade 7's threshold, e.g. grade 9 gives the same value as 7.
            // Grade 0 or below gives 0.
            if (grade >= 1 && grade <= 7)
            {
                return Config.GetLotteryThreshold(grade);
            }
            else if (grade > 7)
            {
                return Config.GetLotteryThreshold(7);
            }
            return 0;
        }

        /// <summary>
        /// 获得各档位战奖池数据
        /// </summary>
        public Config.LotteryUnion GetUnionConfigInfoByGrade(int grade)
        {
            // Only grades 1 to 6 have union config; any other grade returns null.
            if (grade >= 1 && grade <= 6)
            {
                return Config.GetLotteryUnion(grade);
            }
            return null;
        }

        /// <summary>
        /// 获得当前奖池配置
        /// </summary>
        public Config.Lottery GetConfigByGrade(int grade)
        {
            return Config.GetLottery(grade);
        }

        /// <summary>
        /// 获得当前等级联奖池档位
        /// </summary>
        public int GetCurUnionLotteryGrade(float gold)
        {
            // Thresholds are checked from the top, so the first one met wins. E.g. 3e6 gold gives
            // grade 3, and anything below 1e6 gives 1.
            if (gold >= 2.5e7f)
            {
                return 6;
            }
            else if (gold >= 1.2e7f)
            {
                return 5;
            }
            else if (gold >= 4e6f)
            {
                return 4;
            }
            else if (gold >= 2e6f)
            {
                return 3;
            }
            else if (gold >= 1e6f)
            {
                return 2;
            }

            return 1;
        }

        /// <summary>
        /// 获得当前等级奖池档位
        /// </summary>
        public int GetCurLotteryGrade(float gold)
        {
            // Same ladder as the union grade but shifted up by one, with an extra step at 1e5.
            // E.g. 5e5 gold gives 2, 3e6 gives 4, and 2.5e7 or more gives 7.
            int grade = 1;

            if (gold >= 2.5e7f)
            {
                return 7;
            }
            else if (gold >= 1.2e7f)
            {
                grade = 6;
            }
            else if (gold >= 4e6f)
            {
                grade = 5;
            }
            else if (gold >= 2e6f)
            {
                grade = 4;
            }
            else if (gold >= 1e6f)
            {
                grade = 3;
            }
            else if (gold >= 1e5f)
            {
                grade = 2;
            }
            else
            {
                return 1;
            }

            return grade;
        }
    }
}
