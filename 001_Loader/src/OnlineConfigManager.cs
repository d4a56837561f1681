/*
 * Reads online configuration entries from AppManager.Status.online_configs by name and optional
 * group, with typed getters that parse the string result. Contains and GetString match the same
 * way: with no group given, only entries whose group is null or empty match, otherwise the groups
 * must be equal. The first match in array order wins. A missing status, a null or empty array, or
 * no match gives false or null.
 */
using System;
using Loader.Model;
using UnityEngine;

namespace Loader
{
    public class OnlineConfigManager
    {
        public static bool Contains(string name, string group=null)
        {
            if (AppManager.Status == null || AppManager.Status.online_configs == null || AppManager.Status.online_configs.Length == 0) return false;
            foreach (OnlineConfig it in AppManager.Status.online_configs)
            {
                // Names compare case-sensitively, and the entry's name is dereferenced, so each
                // entry needs a non-null name.
                if (it.name.Equals(name)) {
                    if (string.IsNullOrEmpty(group))
                    {
                        if (string.IsNullOrEmpty(it.group)) return true;
                    }
                    else
                    {
                        if (group.Equals(it.group)) return true;
                    }
                }
            }
            return false;
        }

        public static string GetString(string name, string group=null)
        {
            if (AppManager.Status == null || AppManager.Status.online_configs == null || AppManager.Status.online_configs.Length == 0) return null;
            foreach (OnlineConfig it in AppManager.Status.online_configs)
            {
                if (it.name.Equals(name))
                {
                    if (string.IsNullOrEmpty(group))
                    {
                        if (string.IsNullOrEmpty(it.group)) return it.value;
                    }
                    else
                    {
                        if (group.Equals(it.group)) return it.value;
                    }
                }
            }
            return null;
        }

        public static int GetInt(string name, string group = null) {
            var v = GetString(name, group);
            var r = 0;
            // TryParse leaves r at 0 for null or malformed text, so a missing key reads the same
            // as "0"; e.g. "12" gives 12, "1.5" gives 0.
            int.TryParse(v, out r);
            return r;
        }

        public static bool GetBool(string name, string group = null)
        {
            var v = GetString(name, group);
            var r = false;
            // bool.TryParse accepts only "true" or "false" in any case; "1" or "yes" give false.
            bool.TryParse(v, out r);
            return r;
        }

        public static float GetFloat(string name, string group = null)
        {
            var v = GetString(name, group);
            var r = 0f;
            float.TryParse(v, out r);
            return r;
        }
    }
}
