/*
 * Pools GameObjects and components so they can be reused instead of destroyed and cloned again.
 * Objects cloned through the recording Instantiate overloads are keyed by their asset bundle name
 * and object name, and their instance ID is remembered. Destroy parks such an object inactive
 * under a shared "InstantiatePool" object and queues its ID under its key. A later Instantiate
 * with the same key reactivates the earliest parked object instead of cloning. Three dictionaries
 * must stay in step: key to free IDs, ID to key, and ID to parked object. Timed Destroy variants
 * wait in coroutines, and Clear destroys everything parked and resets the dictionaries.
 */
using Loader;
using SSJJ.Battle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SSJJ.Utility
{
    public class InstantiateHelper : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; any later helper destroys its own GameObject.
        /// </summary>
        public static InstantiateHelper Instance = null;

        #region Member vars

        // 记录 InstantiateKey 对应的 所有可用 instanceId 的 Dictionary
        Dictionary<InstantiateKey, List<int>> KeyInstanceIdPool = new Dictionary<InstantiateKey, List<int>>();

        // 记录 instanceId 对应的 InstantiateKey 的 Dictionary, 方便查询
        Dictionary<int, InstantiateKey> InstanceIdKeyPool = new Dictionary<int, InstantiateKey>();

        // 保存已经废弃了的 Object 以待复用
        Dictionary<int, Object> ObjectPool = new Dictionary<int, Object>();

        #endregion Member vars

        private InstantiateHelper() { }

        public static void Initialize()
        {
            // The lookup is by name, so an existing object called "InstantiateHelper" prevents
            // creating another.
            if (GameObject.Find("InstantiateHelper") == null)
            {
                GameObject singleton = new GameObject("InstantiateHelper");
                // The component type is resolved through AssemblyManager; its Awake then sets
                // Instance.
                singleton.AddComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Utility.InstantiateHelper"));
            }
        }

        #region Instantiate Family

        /// <summary>
        /// Static and searched linearly; it grows by one for each distinct name pair, and Clear
        /// does not empty it.
        /// </summary>
        private static System.Collections.Generic.List<InstantiateKey> Keys = new System.Collections.Generic.List<InstantiateKey>();
        /// <summary>
        /// Default struct equality compares both strings, so equal name pairs find the same
        /// dictionary entries.
        /// </summary>
        public struct InstantiateKey
        {
            public string assetBundleName;
            public string objectName;
            public InstantiateKey(string assetBundleName, string objectName)
            {
                this.assetBundleName = assetBundleName;
                this.objectName = objectName;
            }
        }

        /// <summary>
        /// Returns the stored key for an existing pair, else stores and returns a new one.
        /// </summary>
        public InstantiateKey CreateKey(string assetBundleName, string objectName)
        {
            for (int i = 0; i < Keys.Count; i++)
            {
                if (Keys[i].assetBundleName == assetBundleName && Keys[i].objectName == objectName)
                {
                    return Keys[i];
                }
            }

            InstantiateKey key = new InstantiateKey(assetBundleName, objectName);
            Keys.Add(key);
            return key;
        }

        // 放置废弃物的地方
        static GameObject instantiatePool = null;
        /// <summary>
        /// Created on first use and again whenever Unity reports it destroyed, for example after
        /// Clear or a scene load, since this object is not kept across loads.
        /// </summary>
        static GameObject InstantiatePool
        {
            get
            {
                if (instantiatePool == null)
                    instantiatePool = new GameObject("InstantiatePool");
                return instantiatePool;
            }
        }

        // 一般情况, 方便 Instantiate
        public GameObject Instantiate(Object original, string assetBundleName, string objName, bool needRecord)
        {
            // With needRecord false the clone is not registered, so Destroy on it later does
            // nothing.
            if (original == null) return null;
            else if (needRecord)
            {
                return Instantiate(original, assetBundleName, objName);
            }
            else
            {
                return Object.Instantiate(original) as GameObject;
            }
        }

        public GameObject Instantiate(Object original, Vector3 position, Quaternion rotation, string assetBundleName, string objName, bool needRecord)
        {
            if (needRecord)
            {
                return Instantiate(original, position, rotation, assetBundleName, objName);
            }
            else
            {
                return Object.Instantiate(original, position, rotation) as GameObject;
            }
        }

        // (A)第一位强援, 考虑到效率, instantiator 自己负责命名
        public GameObject Instantiate(Object original, string assetBundleName, string objName)
        {
            #region 合法性判断

            if (original == null) return null;

            #endregion 合法性判断

            InstantiateKey key = CreateKey(assetBundleName, objName);

            #region Update Data Structure

            // The first use of a key gets an empty free list.
            if (!KeyInstanceIdPool.ContainsKey(key))
            {
                KeyInstanceIdPool.Add(key, new List<int>());
            }

            #endregion Update Data Structure

            // Parked IDs are taken from the front, earliest first. For example, with [7, 9],
            // object 7 is reused and [9] remains.
            while (KeyInstanceIdPool[key].Count != 0)
            {
                // Find

                int index = KeyInstanceIdPool[key][0];
                KeyInstanceIdPool[key].RemoveAt(0);

                GameObject _go = ObjectPool[index] as GameObject;
                // The pool can still hold an entry that Unity has since destroyed, for example
                // through a scene change. Such an entry is dropped and the next one is tried.
                ObjectPool.Remove(index);
                // A reused object keeps the InstantiatePool parent and whatever state it had when
                // parked; callers must reparent and reset it.
                if (_go != null)
                {
                    _go.SetActive(true);
                    return _go;
                }
            }
            {
                // Not Find
                GameObject _go = Object.Instantiate(original) as GameObject;
                // Only new clones are registered; reused objects already have their ID-to-key
                // entry.
                if (_go != null) InstanceIdKeyPool.Add(_go.GetInstanceID(), key);
                return _go;
            }
        }

        // (B)去掉第一个参数, 直接通过 assetBundleName 和 objName 去 instantiate
        public GameObject Instantiate(string assetBundleName, string objName)
        {
            // Loads the asset on every call, even when a parked copy ends up reused.
            return Instantiate(BattleUtility.LoadAsset(assetBundleName, objName), assetBundleName, objName);
        }

        // (C)为第一位强援的函数添加位置和旋转
        public GameObject Instantiate(Vector3 position, Quaternion rotation, string assetBundleName, string objName)
        {
            return Instantiate(BattleUtility.LoadAsset(assetBundleName, objName), position, rotation, assetBundleName, objName);
        }

        // (D)为(A)添加位置和选择
        public GameObject Instantiate(Object original, Vector3 position, Quaternion rotation, string assetBundleName, string objName)
        {
            if (original == null) return null;

            // Position and rotation are set after retrieval, so a reused object is moved as well.
            GameObject go = Instantiate(original, assetBundleName, objName);
            go.transform.position = position;
            go.transform.rotation = rotation;
            return go;
        }

        /// <summary>
        /// Calls that leave out the names share the key built from the literal "null" strings.
        /// </summary>
        public T InstantiateT<T>(T original,
            string assetBundleName = "null",
            string objName = "null")
            where T : Component
        {
            if (original == null) return null;

            InstantiateKey key = CreateKey(assetBundleName, objName);
            if (!KeyInstanceIdPool.ContainsKey(key))
            {
                KeyInstanceIdPool.Add(key, new List<int>());
            }

            while (KeyInstanceIdPool[key].Count != 0)
            {
                int index = KeyInstanceIdPool[key][0];
                KeyInstanceIdPool[key].RemoveAt(0);
                // The pooled entry is the component passed to Destroy<T>, or the GameObject when
                // the object was parked through the GameObject overload.
                T _go = ObjectPool[index] as T;
                GameObject _pooledGo = ObjectPool[index] as GameObject;
                if (_go == null && _pooledGo != null) _go = _pooledGo.GetComponent<T>();
                ObjectPool.Remove(index);
                if (_go != null)
                {
                    _go.gameObject.SetActive(true);
                    return _go;
                }
            }
            {
                T _go = Object.Instantiate(original);
                // Registered under the GameObject's ID, which is the ID Destroy<T> looks up.
                InstanceIdKeyPool.Add(_go.gameObject.GetInstanceID(), key);
                return _go;
            }
        }

        #endregion Instantiate Family

        #region Destroy Family

        public void Destroy(GameObject go)
        {
            #region 合法性判断

            if (go == null) return;

            // Objects the helper did not clone with recording are ignored: they are neither pooled
            // nor destroyed.
            if (!InstanceIdKeyPool.ContainsKey(go.GetInstanceID())) return;

            #endregion 合法性判断

            InstantiateKey key = InstanceIdKeyPool[go.GetInstanceID()];

            #region Update Data Structure

            if (!KeyInstanceIdPool.ContainsKey(key))
            {
                KeyInstanceIdPool.Add(key, new List<int>());
            }

            #endregion Update Data Structure

            // Guards against parking twice, so a second Destroy leaves no duplicate ID in the free
            // list.
            if (KeyInstanceIdPool[key].Contains(go.GetInstanceID())) return;
            if (ObjectPool.ContainsKey(go.GetInstanceID())) return;

            KeyInstanceIdPool[key].Add(go.GetInstanceID());
            ObjectPool.Add(go.GetInstanceID(), go);
            go.transform.SetParent(InstantiatePool.transform);
            go.SetActive(false);
        }

        public void Destroy<T>(T go) where T : Component
        {
            if (go == null)
            {
                return;
            }

            if (!InstanceIdKeyPool.ContainsKey(go.gameObject.GetInstanceID()))
            {
                return;
            }

            InstantiateKey key = InstanceIdKeyPool[go.gameObject.GetInstanceID()];

            if (!KeyInstanceIdPool.ContainsKey(key))
            {
                KeyInstanceIdPool.Add(key, new List<int>());
            }

            if (KeyInstanceIdPool[key].Contains(go.gameObject.GetInstanceID()))
            {
                return;
            }

            if (ObjectPool.ContainsKey(go.gameObject.GetInstanceID()))
            {
                return;
            }

            KeyInstanceIdPool[key].Add(go.gameObject.GetInstanceID());
            // The component itself is stored rather than its GameObject; InstantiateT handles both
            // kinds of entry.
            ObjectPool.Add(go.gameObject.GetInstanceID(), go);
            go.transform.SetParent(InstantiatePool.transform);
            go.gameObject.SetActive(false);
        }

        public void Destroy(GameObject go, float time)
        {
            if (go == null) return;
            // The coroutine runs on this helper, so Clear's StopAllCoroutines cancels pending
            // timed destroys.
            StartCoroutine(destroy(go, time));
        }

        public void Destroy<T>(T go, float time)
            where T : Component
        {
            if (go == null) return;
            StartCoroutine(destroy<T>(go, time));
        }

        public void Destroy<T>(T go, float time, UnityAction action)
            where T : Component
        {
            if (go == null) return;
            StartCoroutine(destroy<T>(go, time, action));
        }

        public void Destroy(GameObject go, float time, UnityAction action)
        {
            if (go == null) return;
            StartCoroutine(destroy(go, time, action));
        }

        IEnumerator destroy(GameObject go, float time, UnityAction action)
        {
            if (go != null)
            {
                yield return new WaitForSeconds(time);
                // Inside this class, Destroy binds to the pooling overload, not Object.Destroy;
                // the action then runs whatever that call did.
                Destroy(go);
                action();
            }
            yield break;
        }

        IEnumerator destroy<T>(T go, float time, UnityAction action = null) where T : Component
        {
            if (go != null)
            {
                yield return new WaitForSeconds(time);
                // Binds to Destroy<T>, so the object is pooled; the action is called only when one
                // was given.
                Destroy(go);
                if(action != null)
                    action();
            }
            yield break;
        }

        IEnumerator destroy(GameObject go, float time)
        {
            if (go != null)
            {
                yield return new WaitForSeconds(time);
                Destroy(go);
            }
            yield break;
        }

        #endregion Destroy Family

        #region Common

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                // The helper survives scene loads, but the pool root object is not marked to
                // survive them.
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Object.Destroy(gameObject);
            }
        }

        public void Clear()
        {
            // Cancels timed destroys before the pool they would write to is emptied.
            StopAllCoroutines();

            foreach (Object obj in ObjectPool.Values)
            {
                Object.Destroy(obj);
            }
            KeyInstanceIdPool.Clear();
            // Registrations of live objects are dropped too, so a later Destroy ignores those
            // objects.
            InstanceIdKeyPool.Clear();
            ObjectPool.Clear();
            // The next pooling call recreates the root through the InstantiatePool getter.
            Object.Destroy(InstantiatePool);
        }

        #endregion Common
    }
}
