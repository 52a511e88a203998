// Stand-in for Unity's Coroutine, yield instructions and AsyncOperation family: run by Engine on the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal System.Func<bool> ready;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>Something a coroutine can wait on until it is done.</summary>
    public class AsyncOperation
    {
        internal volatile bool done;
        readonly int startFrame = Time.frameCount; // as in Unity, never done in the frame it starts
        public bool isDone => done && Time.frameCount > startFrame;
        public float progress => done ? 1 : 0;
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
