/*
 * Static record of the current and previous scene name and bundle lists, plus timing fields,
 * shared across scene loads.
 */
using System.Collections.Generic;

namespace Loader
{
    public class LoadingManager
    {
        public static string OldSceneName;
        public static string SceneName;
        public static List<string> OldBundleList = new List<string>();
        public static List<string> BundleList = new List<string>();
        // 记录资源加载时间，用于统计耗时
        public static System.DateTime BeginTime;
        public static System.DateTime EndTime;

        /// <summary>
        /// Empties SceneName and both lists but leaves OldSceneName and the two times untouched.
        /// </summary>
        public static void Reset()
        {
            SceneName = "";
            BundleList = new List<string>();
            OldBundleList = new List<string>();
        }

        public static void Set(string sceneName, List<string> bundleList)
        {
            // 保存次新加载的数据
            OldSceneName = SceneName;
            SceneName = sceneName;
            // The previous values move into the Old fields before the new ones are stored, so
            // after two calls Old holds the first load and the current fields the second. The list
            // is kept by reference, not copied.
            OldBundleList = BundleList;
            BundleList = bundleList;

            UnityEngine.Debug.Log("old : " + OldBundleList.Count);
            UnityEngine.Debug.Log("new : " + BundleList.Count);
        }
    }
}
