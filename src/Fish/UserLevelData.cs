/*
 * A shared instance exposes SetLevelData, which reads nothing from the game data it receives.
 */
namespace Fish
{
    //不要删除作用在Excel配置表里
    public class UserLevel
    {
        public static UserLevel inst = new UserLevel();

        //--------------------------------------------------
        public void SetLevelData(MsgGameData gameData)
        {
        }
    }
}
