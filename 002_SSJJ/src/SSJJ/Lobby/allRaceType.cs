/*
 * Holds a mode id pair, a race type and a sub race type, plus constants for mode ids that need
 * special handling.
 */
using UnityEngine;

namespace SSJJ.Lobby
{
    public class allRaceType
    {
        public int raceType = 0;
        public int subRaceType = 0;

        // Game mode ids (GameModeRuleVO.id / parentId) that the room screens treat specially.
        public const int race_type_bomb = 3;
        public const int race_type_autofire = 33;
        public const int race_type_survival = 1001;
        public const int race_type_single_survival = 1005;
        public const int race_type_multi_survival = 1006;
        /// <summary>
        /// Stores both ids as given, without checking them against the constants above.
        /// </summary>
        public allRaceType(int rtpe,int subtype)
        {
            raceType = rtpe;
            subRaceType = subtype;
        }
    }
}
