/*
 * Builds the per-level PVE state from the level template chosen by PveManager.level.
 * GameDataMgr.InitData reads the time limit and turns the level's gun IDs into WeaponInfo entries.
 * It then builds a PlayerInfo from the lobby career and name with the first weapon, and parses up
 * to three star requirements into GoalInfo entries. GameGoalMgr.Init wraps each GoalInfo in a
 * GoalData that tracks whether it is achieved, so it must run after InitData. GetGoalResult joins
 * the achieved flags with '|' for the end report.
 */
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Data.GameDatas.Xml;
using GameDatas = SSJJ.Data.GameDatas;
using SSJJ.Model;
using SSJJ.Util;
using UnityEngine;

namespace SSJJ.Pve
{
    public class GameDataMgr
    {
        public static GameDataMgr Ins = new GameDataMgr();

        public int LimitTime;
        public PlayerInfo PlayerInfo;
        public List<WeaponInfo> Weapons = new List<WeaponInfo>();
        public List<GoalInfo> GoalInfos = new List<GoalInfo>();

        public void InitData()
        {
            // Reads the time limit from the template entry for PveManager.level, so that field
            // must be set before this runs.
            LimitTime = GameDatas.Xml.tpl_pve_level.datamapWithLevelId[PveManager.level].LimitTime;
            // InitWeapon has to run first because the player's weapon is taken from the list it
            // fills.
            InitWeapon();
            string career = LobbyToBattle.Ins.Career;
            string playerName = LobbyToBattle.Ins.PlayerName;
            string weapon = "";
            // With no guns configured, an error is logged and the player is still built, with an
            // empty weapon name.
            if (Weapons.Count > 0)
            {
                weapon = Weapons[0].Weapon;
            }
            else
            {
                Debug.LogError("Level Weapon is Null");
            }
            PlayerInfo = new PlayerInfo(playerName, career, weapon);
            InitGoal();
        }

        /// <summary>
        /// Appends one WeaponInfo per gun ID in template order without clearing Weapons, so Clear
        /// must run before InitData is called for another level.
        /// </summary>
        private void InitWeapon()
        {
            List<int> gunList = GameDatas.Xml.tpl_pve_level.datamapWithLevelId[PveManager.level].GunList;
            for (int i = 0, iLen = gunList.Count; i < iLen; i++)
            {
                // The gun ID is mapped through the weapon resource table to its code name.
                string weaponName = TplManager.Instance.getWeaponResourceInfoMap()[gunList[i]].codeName;
                Weapons.Add(new WeaponInfo(weaponName));
            }
        }

        /// <summary>
        /// Each of the three star requirements gives at most one goal, kept in star order.
        /// </summary>
        private void InitGoal()
        {
            InitGoalList(GameDatas.Xml.tpl_pve_level.datamapWithLevelId[PveManager.level].StarRequire1);
            InitGoalList(GameDatas.Xml.tpl_pve_level.datamapWithLevelId[PveManager.level].StarRequire2);
            InitGoalList(GameDatas.Xml.tpl_pve_level.datamapWithLevelId[PveManager.level].StarRequire3);
        }

        /// <summary>
        /// The first element is read as the goal type and the second as the target; elements after
        /// the second are ignored. A null or shorter list is skipped, so a level may end up with
        /// fewer than three goals. Example: [2, 30] gives a GoalInfo of type (GoalType)2 with Goal
        /// 30.
        /// </summary>
        private void InitGoalList(List<int> list)
        {
            if (list != null && list.Count > 1)
            {
                GoalType type = (GoalType) list[0];
                int goalInt = list[1];
                GoalInfo info = new GoalInfo(goalInt, type);
                GoalInfos.Add(info);
            }
        }

        /// <summary>
        /// LimitTime keeps its old value until the next InitData.
        /// </summary>
        public void Clear()
        {
            PlayerInfo = null;
            Weapons.Clear();
            GoalInfos.Clear();
        }
    }

    public class PlayerInfo
    {
        public int MaxHp = 100;
        public string Career;
        public string PlayerName;
        public string UseWeapon;

        public PlayerInfo(string name, string career, string weapon)
        {
            PlayerName = name;
            Career = career;
            UseWeapon = weapon;
        }
    }

    public class WeaponInfo
    {
        public string Weapon;
        public WeaponInfo(string weapon){
            Weapon = weapon;
        }
    }

    /// <summary>
    /// Init clears any earlier goals and then reads GameDataMgr.Ins.GoalInfos, so InitData must
    /// already have filled that list.
    /// </summary>
    public class GameGoalMgr
    {
        public static GameGoalMgr Ins = new GameGoalMgr();

        public List<GoalData> GoalDatas = new List<GoalData>();

        public void Init()
        {
            Clear();
            List<GoalInfo> infos = GameDataMgr.Ins.GoalInfos;
            for (int i = 0, iLen = infos.Count; i < iLen; i++)
            {
                GoalDatas.Add(new GoalData(infos[i]));
            }
        }

        /// <summary>
        /// Marks every goal unachieved without removing it; the setter only counts upward, so
        /// StarCount is not lowered.
        /// </summary>
        public void Reset()
        {
            for (int i = 0, iLen = GoalDatas.Count; i < iLen; i++)
            {
                GoalDatas[i].SetAchieve(false);
            }
        }

        public void Clear()
        {
            GoalDatas.Clear();
        }

        /// <summary>
        /// Each flag is appended through bool's string form, with '|' between entries and none at
        /// the end. For three goals where only the first is achieved, the result is
        /// "True|False|False"; with no goals it is empty.
        /// </summary>
        public string GetGoalResult()
        {
            string result = "";
            for (int i = 0, iLen = GoalDatas.Count; i < iLen; i++)
            {
                result += GoalDatas[i].IsAchieve;
                if(i < iLen - 1){
					result += "|";
				}
            }
            return result;
        }
    }

    public class GoalData
    {
        private bool _isAchieve = false;
        /// <summary>
        /// The setter acts only on a change, and only a false-to-true change adds one to
        /// Statistics.Ins.StarCount, so marking the same goal achieved twice counts once.
        /// </summary>
        public bool IsAchieve
        {
            get { return _isAchieve; }
            private set
            {
                if (_isAchieve != value)
                {
                    _isAchieve = value;
                    if (value)
                    {
                        Statistics.Ins.StarCount += 1;
                    }
                }
            }
        }
        public GoalInfo Info;

        public GoalData(GoalInfo info)
        {
            Info = info;
        }

        public void SetAchieve(bool achieve)
        {
            IsAchieve = achieve;
        }
    }

    public class GoalInfo
    {
        public int Goal;
        public GoalType GoalType;
        public float DefValue = 0;

        public GoalInfo(int goal, GoalType type)
        {
            this.Goal = goal;
            this.GoalType = type;
        }
    }
}
