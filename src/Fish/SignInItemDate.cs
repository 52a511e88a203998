/*
 * Holds one sign-in reward's display data. The constructor takes item id, icon, count, special,
 * double value, received flag and scale in that order and stores each unchanged.
 */
namespace Fish
{
    public class SignInItemDate
    {
        public int itemId;
        public string icon;
        public int count;
        public int special;
        public int double_value;
        public bool received;
        public float scale;

        public SignInItemDate(int id,string ic , int ct ,int sl , int db , bool rd,float s){
            this.itemId = id;
            this.icon = ic;
            this.count = ct;
            this.special = sl;
            this.double_value = db;
            this.received = rd;
            this.scale = s;
        }

    }
}
