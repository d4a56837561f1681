using System.Collections.Generic;

namespace SSJJ.Pve
{
    /// <summary>
    /// Random picks for the monster spawn rules: an item of a list or array, and a count from a
    /// rule string that is a number ("3") or an inclusive range ("2-4", also written "2,4" or
    /// "2~4"); an empty string gives 0.
    /// </summary>
    public static class RandomEx
    {
        public static T GetRandomItem<T>(this IList<T> items)
        {
            return items[UnityEngine.Random.Range(0, items.Count)];
        }

        public static int GetRandomInt(this string range)
        {
            if (string.IsNullOrEmpty(range))
                return 0;
            string[] parts = range.Split('-', ',', '~');
            int min = int.Parse(parts[0].Trim());
            if (parts.Length < 2)
                return min;
            int max = int.Parse(parts[1].Trim());
            return UnityEngine.Random.Range(min, max + 1);
        }
    }
}
