using UnityEngine;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Pairs a main race category with its sub-category, set at construction.
    /// </summary>
    public class allRaceType
    {
        public int raceType = 0;
        public int subRaceType = 0;
        public allRaceType(int rtpe,int subtype)
        {
            raceType = rtpe;
            subRaceType = subtype;
        }
    }
}
