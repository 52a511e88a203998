/*
 * Holds an item count and a name, both set by the constructor.
 */
namespace Fish
{
    public class MsgGreetGoods
    {
        public int count;
        public string name = "";

        public MsgGreetGoods(int ct, string ne)
        {
            this.count = ct;
            this.name = ne;
        }
    }
}
