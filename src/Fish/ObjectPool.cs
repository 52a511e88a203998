/*
 * A lazily created singleton keeps inactive GameObjects in per-name queues. GetPrefab dequeues and
 * reactivates a pooled object under the given parent, or loads a fresh one through
 * Asset.LoadPrefab when that name's queue is empty. RecyclePrefab deactivates an object and
 * enqueues it under its name. Callers must pass the same prefabName to both calls so objects
 * return to the queue they are later taken from.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 对象池类：用于重复使用对象
    /// </summary>
    public class ObjectPool
    {
        //对象池类没有继承mono,因为声明一个全局变量实例并且在对象池里我们不需要继承生命周期方法
        //单例模式
        private static ObjectPool instance;

        //队列存储GameObject对象
        private Dictionary<string, Queue<GameObject>> pools;

        private ObjectPool()
        {
            pools = new Dictionary<string, Queue<GameObject>>();
        }

        //获取引用
        public static ObjectPool GetInstance()
        {
            // The instance is created on first request and reused afterwards.
            if (instance == null)
            {
                instance = new ObjectPool();
            }
            return instance;
        }

        /// <summary>
        /// 获取对应的GameObject，有则从对象池里拿，没有则加载
        /// </summary>
        /// <param name="prefabName">目标的名字</param>
        /// <param name="bundleName">bundle 名字</param>
        /// <param name="assetName">资源名</param>
        /// <param name="tran">父节点</param>
        /// <returns></returns>
        public GameObject GetPrefab(string prefabName, string bundleName, string assetName, Transform tran)
        {
            GameObject prefab;
            Queue<GameObject> queue;
            if (pools.ContainsKey(prefabName))
            {
                queue = pools[prefabName];
            }
            else
            {
                // This new empty queue is not stored in pools; its only effect is to send control
                // to the fresh-load branch below.
                queue = new Queue<GameObject>();
            }
            if (queue.Count > 0)
            {
                prefab = queue.Dequeue();
                // A pooled object destroyed elsewhere compares equal to null through Unity's
                // overloaded equality, so it is replaced by a fresh load.
                if (prefab == null)
                {
                    prefab = Asset.LoadPrefab(tran, bundleName, assetName);
                }
                prefab.SetActive(true); //重新设置为激活的对象
                // The one-argument SetParent keeps the object's world position; fresh loads
                // instead receive the parent through the loader.
                prefab.transform.SetParent(tran);
            }
            else
            {
                prefab = Asset.LoadPrefab(tran, bundleName, assetName);
            }
            return prefab;
        }

        /// <summary>
        /// Goes through the non-generic GetPrefab, then adds T when the object lacks it, so the
        /// caller always gets a component.
        /// </summary>
        public T GetPrefab<T>(string prefabName, string bundleName, string assetName, Transform tran) where T : Component
        {
            GameObject prefab = GetPrefab(prefabName, bundleName, assetName, tran);
            T t = prefab.GetComponent<T>();
            if (t == null)
            {
                t = prefab.AddComponent<T>();
            }
            return t;
        }

        /// <summary>
        /// 回收对应的GameObject，放到队列里重复使用
        /// </summary>
        /// <param name="prefabName"> 预设体的名字 </param>
        /// <param name="prefab"> 需要回收的预设体对象 </param>
        public void RecyclePrefab(string prefabName, GameObject prefab)
        {
            //首先无效化需要回收的对象 把对象隐藏
            prefab.SetActive(false);

            // The first recycle of a name creates its queue; later ones append, so objects come
            // back out in first-in, first-out order.
            if (pools.ContainsKey(prefabName))
            {
                pools[prefabName].Enqueue(prefab);
            }
            else
            {
                Queue<GameObject> queue = new Queue<GameObject>();
                queue.Enqueue(prefab);
                pools.Add(prefabName, queue);
            }
        }
    }
}
