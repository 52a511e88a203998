/*
 * Holds script variables in a chain of scopes linked through parent. Lookups walk from the current
 * scope outward, and writes go to the nearest scope that already holds the name, or else to the
 * current one.
 */
using System.Collections.Generic;

namespace Fish.CS
{
    // 变量作用域: 函数调用时压入一层, 找不到的变量向上层查找
    public class Scope
    {
        public Scope parent;
        private Dictionary<string, object> objects = new Dictionary<string, object>();

        public Scope()
        {
        }

        public Scope(Scope parent)
        {
            this.parent = parent;
        }

        // 赋值给已定义该变量的最近一层, 都没有则定义在当前层
        public void SetObject(string name, object obj)
        {
            Scope owner = Find(name);
            if (owner == null)
            {
                owner = this;
            }
            owner.objects[name] = obj;
        }

        public object GetObject(string name)
        {
            Scope owner = Find(name);
            // A missing name yields null, the same result as a variable set to null.
            return owner == null ? null : owner.objects[name];
        }

        private Scope Find(string name)
        {
            for (Scope s = this; s != null; s = s.parent)
            {
                if (s.objects.ContainsKey(name))
                {
                    return s;
                }
            }
            return null;
        }
    }
}
