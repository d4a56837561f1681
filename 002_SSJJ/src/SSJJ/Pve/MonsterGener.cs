/*
 * Spawns PVE monsters for one level and recycles them through per-type object pools. The
 * constructor loads the level's rule from pveMonsterRule.json, the level template and the current
 * scene's spawn coordinates, then registers the instance's event handlers. On "StartPVE" it places
 * the starting monsters and starts a timed loop that tops up the population by count bands.
 * "MonsterKilled" hands a body back to its pool, and "EndPVEGame" stops the loop, destroys the
 * pools and unregisters. Spawns are announced through the "GenNewMonster" event, and spacing
 * checks read PveManager.Entities.
 */
using System;
using System.Collections.Generic;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Event;
using SSJJ.Login;
using SSJJ.Util;
using LitJson;
using SSJJ.Data;
using SSJJ.Battle;
using UnityEngine;

namespace SSJJ.Pve
{
    public class MonsterGener
    {
        /// <summary>
        /// Spawn coordinates parsed from the scene's '|'-separated pvePoint string; MonsterPoint.id
        /// indexes this list, so every id in the rule must be in range.
        /// </summary>
        List<Vector3> pointList;

        /// <summary>
        /// Scratch buffer behind availablePoints, cleared on every read.
        /// </summary>
        private List<MonsterPoint> AvailablePoints;

        /// <summary>
        /// One pool per monster CodeName, created lazily by GetPool.
        /// </summary>
        Dictionary<string, UniversalPool<GameObject>> mosterPoolGroup;
        List<string> loadedBundleName;
        private CoroutineTaskManager.CoroutineTask task;

        private tpl_pve_level _pveLevelData;
        public tpl_pve_level pveLevelData {
            get {
                return _pveLevelData;
            }
            private set {
                _pveLevelData = value;
            }
        }

        public int currentMonsterNum {
            get {
                return PveManager.Entities.Count;
            }
        }

        /// <summary>
        /// Rebuilt on every access. A point is added once for each entity farther than 100 units
        /// from it, so with two monsters at 50 and 150 units it is still added once. GenMonster
        /// therefore repeats the distance check against all entities.
        /// </summary>
        private List<MonsterPoint> availablePoints {
            get {
                AvailablePoints.Clear();
                foreach (var point in this.rule.monsterPoints) {
                    if (PveManager.Entities.Count > 0) {
                        foreach (var monster in PveManager.Entities) {
                            Vector3 refPoint = pointList[point.id];
                            if (Vector3.Distance(monster.transform.position, refPoint) > 100)
                                AvailablePoints.Add(point);
                        }
                    } else {
                        AvailablePoints.Add(point);
                    }
                }
                return AvailablePoints;
            }
        }

        private MonsterRule _rule;
        public MonsterRule rule {
            get {
                return _rule;
            }
            private set {
                _rule = value;
            }
        }

        public MonsterGener(int id)
        {
            pointList = new List<Vector3>();
            AvailablePoints = new List<MonsterPoint>();
            loadedBundleName = new List<string>();

            // The rules file is an object keyed by level id as text; the chosen entry is
            // re-serialised so LitJson can map it onto MonsterRule.
            JsonData jd = JsonMapper.ToObject(DataUtil.LoadFile("pveMonsterRule.json"));
            this.rule = JsonMapper.ToObject<MonsterRule>(jd[id.ToString()].ToJson());

            this.pveLevelData = XmlData<tpl_pve_level>.Select(l => l.LevelId == id);

            var pvepointstrs = tpl_pve_map.datamapWithmapid[LoginManager.SceneID].pvePoint.Split('|');
            foreach (var pointstr in pvepointstrs) {
                pointList.Add(pointstr.GetValue<Vector3>());
            }

            mosterPoolGroup = new Dictionary<string, UniversalPool<GameObject>>();

            // Registering here means the handlers are live as soon as the object exists.
            StartRefresh();
        }

        public void StartRefresh()
        {
            EventBehavior.GenEvent(this);
        }

        [GenEventable("StartPVE")]
        public void GenStartMonster()
        {
            // Keys index rule.monsterPoints and values are counts. A negative key requests that
            // many spawns at random available points instead, each skipped when no point is
            // available.
            var mv = rule.startMonsterStr.GetValue<Dictionary<int, int>>();

            foreach (var mp in mv) {
                for (int i = 0; i < mp.Value; i++) {
                    if (mp.Key < 0)
                    {
                        if (availablePoints.Count > 0)
                            GenMonster(availablePoints.GetRandomItem());
                        continue;
                    }
                    GenMonster(rule.monsterPoints[mp.Key]);
                }
            }
            // Kept so EndRefresh can stop the repeating refresh, which runs every rule.interval
            // seconds.
            task = MonoSingleton<CoroutineTaskManager>.Instance.LoopTodoByTime(()=>
                {
                    RefreshMonster();
                }, (float)rule.interval);
        }

        [GenEventable("MonsterKilled")]
        public void MonsterKilled(object _killedMonsterName,object _killedMonster)
        {
            // The casts assume the event carries the CodeName string first and the GameObject
            // second; GetPool creates a pool for that name if none exists yet.
            string killedMonsterName = (string)_killedMonsterName;
            GameObject killedMonster = (GameObject)_killedMonster;
            var p = GetPool(killedMonsterName);
            p.Return(killedMonster);
        }

        void RefreshMonster()
        {
            // Keys are population thresholds sorted ascending, and values are random-count
            // strings. With keys 5 and 10, a population of 7 falls in [5,10) and spawns
            // mode[10].GetRandomInt() monsters. A population of 3 is below the smallest key and
            // uses mode[5]. A population of 12 spawns nothing.
            var mode = rule.refreshModeStr.GetValue<Dictionary<int, string>>();
            List<int> monsterKeys = new List<int>(mode.Keys);
            monsterKeys.Sort();

            for (int i = monsterKeys.Count - 1; i >= 0; i--) {
                if (i == 0) {
                    if (currentMonsterNum < monsterKeys[i]) {
                        int refreshNum = mode[monsterKeys[i]].GetRandomInt();
                        for (int j = 0; j < refreshNum; j++) {
                            if (availablePoints.Count > 0)
                                GenMonster(availablePoints.GetRandomItem());
                        }
                    }
                } else {
                    if (currentMonsterNum < monsterKeys[i] && currentMonsterNum >= monsterKeys[i - 1]) {
                        int refreshNum = mode[monsterKeys[i]].GetRandomInt();
                        for (int j = 0; j < refreshNum; j++) {
                            if (availablePoints.Count > 0)
                                GenMonster(availablePoints.GetRandomItem());
                        }
                    }
                }
            }
        }

        [GenEventable("EndPVEGame")]
        public void EndRefresh()
        {
            // The loop is stopped first so no refresh can draw from pools while they are being
            // destroyed.
            task.Stop();

            foreach (var pool in mosterPoolGroup.Values) {
                pool.Destroy();
            }
            mosterPoolGroup.Clear();
            foreach (var b in loadedBundleName) {
                Loader.AssetManager.UnloadBundle(b, true);
            }
            EventBehavior.ClearEvent(this);
        }

        void GenMonster(MonsterPoint point)
        {
            bool avaliable = true;
            // Any entity within 100 units of the point cancels this spawn.
            foreach (var monster in PveManager.Entities) {
                Vector3 refPoint = pointList[point.id];
                avaliable = Vector3.Distance(monster.transform.position, refPoint) > 100;
                if (!avaliable)
                    return;
            }

            if (avaliable) {
                // The monster type is picked at random from the point's pool of template ids.
                var data = tpl_pve_monster.datamapWithMonsterId[point.monsterPool.GetRandomItem()];
                string codeName = data.CodeName;

                var Res = GetPool(codeName).Get();

                GameObject go;
                // Models with an Animator are parented under a new GameObject named after the type
                // and placed at the spawn point; that wrapper, not the model, is what gets
                // dispatched.
                if (Res.GetComponent<Animator>() != null) {
                    GameObject go1 = new GameObject(codeName);
                    go1.transform.position = pointList[point.id];
                    Res.transform.SetParent(go1.transform);
                    go = Res.transform.parent.gameObject;
                } else {
                    Res.transform.position = pointList[point.id];
                    go = Res;
                }

                EventDispatcher.TriggerEvent<tpl_pve_monster, GameObject>("GenNewMonster", data, go);
            }
        }

        UniversalPool<GameObject> GetPool(string monsterType)
        {
            UniversalPool<GameObject> pool;
            if (!mosterPoolGroup.TryGetValue(monsterType, out pool)) {
                // The factory takes the BundleName of the first template whose CodeName matches,
                // loads "<CodeName>_t" from "Characters/<bundle>" and instantiates it. The
                // remaining delegates destroy, activate and deactivate instances.
                pool = UniversalPool<GameObject>.Create(delegate {
                    string bundleName = "";
                    foreach (tpl_pve_monster monster in XmlData<tpl_pve_monster>.dataMap.Values) {
                        if (monster.CodeName == monsterType) {
                            bundleName = monster.BundleName;
                            break;
                        }
                    }
                    GameObject asset = BattleUtility.LoadAsset("Characters/" + bundleName, monsterType + "_t") as GameObject;
                    return GameObject.Instantiate(asset);
                }, delegate(GameObject go) {
                    GameObject.Destroy(go);
                }, delegate(GameObject go) {
                    go.SetActive(true);
                }, delegate(GameObject go) {
                    go.SetActive(false);
                });

                mosterPoolGroup.Add(monsterType, pool);
            }
            return pool;
        }
    }
}
