/*
 * Holds the one shared Config instance and rebuilds it from text and JSON assets. Init swaps in a
 * new empty instance and calls every table loader on it in a fixed sequence, and each static
 * getter elsewhere reads from inst. LoadRawTable turns a tab-separated asset into row dictionaries
 * keyed by the first column, and LoadJsonFile parses a JSON asset. Until Init runs, inst is an
 * empty Config and every getter returns its not-found value.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public partial class Config
    {
        private static Config inst = new Config();

        public static void Reset()
        {
            Init();

            FishType.Init();
            Path.Init();
            Track.Init();
        }

        public static void Init()
        {
            // inst is replaced before loading begins. If any loader throws, inst stays a partly
            // filled instance, and every table after the failing one is empty.
            inst = new Config();

            inst.LoadLanguage();
            inst.LoadFish();
            inst.LoadFishFrame();

            inst.LoadItem();

            inst.LoadWeapon();
            inst.LoadWeaponUnlock();
            inst.LoadWeaponForge();

            inst.LoadLottery();
            inst.LoadLotteryUnion();

            inst.LoadUserLvel();

            inst.LoadSkill();

            inst.LoadUserName();
            inst.LoadCompetitionReward();
            inst.LoadScene();
            inst.LoadCompetition();
            inst.LoadMiniGame1();
            inst.LoadMiniGame2();
            inst.LoadMatchTask();
            inst.LoadTurnTable();
            inst.LoadExperssion();

            inst.LoadDuanWuTask();
            inst.LoadDailyQuest();
            inst.LoadDailyQuestLucky();
            inst.LoadDailyQuestReward();
            inst.LoadNewShare();
            inst.LoadRebateTask();
            inst.LoadMerryChristmas();
            inst.LoadMerryChristmasRanking();
            inst.LoadMerryChristmasTask();
            inst.LoadMerryChristmasTips();
            inst.LoadBigMonsterReward();
            inst.LoadStoreConfig();
            inst.LoadProducts();
            inst.LoadPublicConfigs();
            inst.LoadNewbieTask();
            inst.LoadMoneyTree();
            inst.LoadCardSys();
            inst.LoadCardSysInfo();
            inst.LoadConfigBossEffect();
            inst.LoadConfigWing();
            inst.LoadCannon();

            inst.LoadForge();
            inst.LoadConfigMonopoly();
            inst.LoadConfigGuideInfo();
        }

        public static void Reload()
        {
        	Init();
        }

        protected Dictionary<string, Dictionary<string, string>> LoadRawTable(string tableName)
        {
            // Carriage returns are removed so that CRLF line endings split cleanly. The first line
            // supplies the tab-separated column names.
            string[] lines = Asset.LoadText(tableName, "config").Replace("\r", "").Split('\n');
            string[] fields = lines[0].Split('\t');

            Dictionary<string, Dictionary<string, string>> ret = new Dictionary<string, Dictionary<string, string>>();

            for (int i = 1; i < lines.Length; i++)
            {
                string[] tokens = lines[i].Split('\t');
                // Rows whose cell count differs from the header count are skipped silently. In a
                // table with more than one column, this drops blank lines, such as the one after a
                // trailing newline.
                if (tokens.Length == fields.Length)
                {
                    Dictionary<string, string> d = new Dictionary<string, string>();

                    for (int j = 0; j < fields.Length; j++)
                    {
                        d[fields[j]] = tokens[j];
                    }

                    // Rows are keyed by their first cell. A later row with the same first cell
                    // replaces the earlier one, so the typed loaders only ever see the last such
                    // row.
                    ret[tokens[0]] = d;
                }
            }

            return ret;
        }

        protected JObject LoadJsonFile(string tableName)
        {
            return JObject.Parse(Asset.LoadText(tableName, "config"));
        }
    }
}
