/*
 * Serializable data classes. A MonsterRule holds a levelId, an interval, two strings and a list of
 * MonsterPoint entries, each with an id and an int pool.
 */
namespace SSJJ.Pve
{
  

    [System.Serializable]
    public class MonsterRule
    {
        public int levelId;
        public double interval;
        public string startMonsterStr;
        public string refreshModeStr;
        public System.Collections.Generic.List<MonsterPoint> monsterPoints;
    }

    [System.Serializable]
    public class MonsterPoint
    {
        public int id;
        public int [] monsterPool;
    }

}
