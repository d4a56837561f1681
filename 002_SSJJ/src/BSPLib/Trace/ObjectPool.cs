/*
 * Keeps a free-object list per key. The pools are created on demand in a static dictionary, and a
 * separate registry maps names to keys. Callers get a pool with getPool, take an object with
 * borrowObject, which returns null when the list is empty so the caller must create one, and give
 * it back with returnObject. CleanPool empties every list and both dictionaries, then also cleans
 * the PlayerEntity and Snapshot pools.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model.Entity;
using SSJJ.Model;

using UnityEngine;

namespace BSPLib.Trace {
	public class ObjectPool<T> {
		//用以优化内存分配。
		public T Key = default(T);
		public static Hashtable pool = new Hashtable();
		public ArrayList List = new ArrayList();
		public ObjectPool(T key) {
			Key = key;
		}
		public object borrowObject() {
			if (List.Count > 0) {
				// Takes from the front. RemoveAt(0) shifts the remaining items, so each borrow
				// costs time proportional to the list size.
				object result = List[0];
				List.RemoveAt(0);
			return result;
          }else
				return null;          
        }
        
        public void returnObject(object value) {
            // Contains is a linear scan. Returning the same object twice is logged and not added
            // again, so the list never holds an object twice.
            if (!List.Contains(value))
                List.Add(value);
            else
                Debug.LogError("Wrong In ObjectPool !!!!!!!");
				
        }
        /// <summary>
        /// Static fields of a generic class exist once per type argument, so each T has its own
        /// dictionaries.
        /// </summary>
        public static Dictionary<T,ObjectPool<T>> poolDic = new Dictionary<T, ObjectPool<T>>();
        public static Dictionary<string, T> keyDic = new Dictionary<string, T>();
        public static ObjectPool<T> getPool(T key) {
            if (!poolDic.ContainsKey(key))
                poolDic.Add(key, new ObjectPool<T>(key));
            return poolDic[key];
        }

        public static void SaveKeyWithName(string name,T t)
        {
            T key;
            // The first key saved under a name wins, and later saves under that name are ignored.
            if(! keyDic.TryGetValue(name,out key))
            {
                keyDic.Add(name, t);
            }
        }

        public static T GetKeyWithName(string name)
        {
            T key;
            // An unknown name yields default(T).
            keyDic.TryGetValue(name, out key);
            return key;
        }

        public static void CleanPool()
        {
            foreach(var pair in poolDic)
            {
                if (pair.Value == null)
                    continue;
                if (pair.Value.List == null)
                    continue;
				 
                pair.Value.List.Clear();
            }
            keyDic.Clear();
            poolDic.Clear();
            PlayerEntity.Pool.CleanPool();
            Snapshot.Pool.CleanPool();
        }
    }
}
