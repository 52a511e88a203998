// Stand-in for Unity's inspector attributes and AOT.MonoPInvokeCallback: markers only.
using System;

namespace UnityEngine
{
    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The header text is dropped here; Unity keeps it in a header field.
    /// </summary>
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace AOT
{
    public sealed class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type type) { } }
}
