/*
 * Shared constants for the overhead UI above players: offsets for the life bar, name and title,
 * stacked at heights 170, 200 and 250, a far-off LIMITPOS vector, and the names of the matching
 * child objects.
 */
using SSJJ.Model.Entity;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Map;
using SSJJ.Sound;

namespace SSJJ.Battle
{
    public class TopUIConstant
    {
        public static Vector3 LIFEBARPOS = new Vector3(0.0f, 170.0f, 0.0f);
        public static Vector3 NAMEPOS = new Vector3(0.0f, 200.0f, 0.0f);
        public static Vector3 TITLEPOS = new Vector3(0.0f, 250.0f, 0.0f);
        public static Vector3 LIMITPOS = new Vector3(10000000.0f, 10000000.0f, 10000000.0f);
        public const string NAME = "PlayerName";
        public const string LIFEBAR = "LifeBar";
        public const string TITLE = "Title";
    }
}
