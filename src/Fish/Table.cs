/*
 * Stores the table's minimum gun level and the gold cost of that level, read from Config.
 */
namespace Fish
{
    public class Table
	{
		public int minMultiple;
		public int minCostGold;

		public Table(MsgTableInfo tableInfo)
		{
			minMultiple = tableInfo.minGunLevel;
			minCostGold = Config.GetWeaponCost(minMultiple);
		}
	}
}
