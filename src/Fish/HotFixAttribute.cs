using System;

namespace Fish
{
    // 标记可热更（导出给 Lua）的类型，运行时不做任何事
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
    public class HotFixAttribute : Attribute
    {
    }
}
