/*
 * A shared instance holds the gift store package list, which stays null until other code assigns
 * it.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class ShopGiftData
    {
        public static ShopGiftData inst = new ShopGiftData();

        public List<MsgGiftStore.Package> packages;
    }
}
