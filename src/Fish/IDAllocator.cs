/*
 * Hands out unused ids from a closed range, using a wrapping cursor next and a set of taken ids;
 * Free and Reset return ids to the pool.
 */
using System.Collections.Generic;

namespace Fish
{
    // 在 [min, max] 内分配不重复的 id，用完可回收；依次轮转分配，刚回收的 id 不会马上再用
    public class IDAllocator
    {
        int min, max, next;
        HashSet<int> used = new HashSet<int>();

        public IDAllocator(int min, int max)
        {
            this.min = min;
            this.max = max;
            next = min;
        }

        // 全部占用时返回 -1
        public int Alloc()
        {
            // The loop checks each id in range once, starting at next. For example, in 1..3, after
            // Alloc gives 1 and 2 and Free(1), the next Alloc returns 3, not 1. If min is greater
            // than max, -1 is returned at once.
            for (int i = min; i <= max; i++)
            {
                int id = next;
                next = next >= max ? min : next + 1;
                if (used.Add(id))
                    return id;
            }
            return -1;
        }

        public void Free(int id)
        {
            used.Remove(id);
        }

        public void Reset()
        {
            used.Clear();
            next = min;
        }
    }
}
