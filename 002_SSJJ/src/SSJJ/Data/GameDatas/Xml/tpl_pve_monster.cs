/*
 * Describes one row of the monster table, loaded through XmlData<tpl_pve_monster>.dataMap, with
 * its table name in fileName. MonsterId carries KeyValueData, and datamapWithMonsterId re-indexes
 * dataMap by it once, on first read. Only MonsterName carries LanguageData, so only it has its
 * stored numeric text swapped for localized text. CodeName, BundleName and comment stay exactly as
 * stored. ATK is the only float. The other numeric fields are ints, and this class does not check
 * their ranges.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Xml.Serialization;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Util;
namespace SSJJ.Data.GameDatas.Xml
{
    public class tpl_pve_monster : XmlData<tpl_pve_monster>
    {
        int _MonsterId;
        [SSJJ.Util.KeyValueData]
        public int MonsterId
        {
            get
            {
                return _MonsterId;
            }
            set
            {
                _MonsterId = value;
            }
        }
        static Dictionary<int, tpl_pve_monster> _datamapWithMonsterId;
        [SSJJ.Util.IgnoreData]
        public static Dictionary<int, tpl_pve_monster> datamapWithMonsterId
        {
            get
            {
                // Built only once. Assigning the setter, or null, is the only way to make it
                // rebuild from dataMap.
                if(_datamapWithMonsterId == null)
                {
                    _datamapWithMonsterId = new Dictionary<int, tpl_pve_monster>();
                    foreach(var dat in dataMap.Values)
                    {
                        // Dictionary.Add throws ArgumentException on a repeated MonsterId.
                        _datamapWithMonsterId.Add(dat.MonsterId, dat);
                    }
                }
                return _datamapWithMonsterId;
            }
            set
            {
                _datamapWithMonsterId = value;
            }
        }
        string _CodeName;
        public string CodeName
        {
            get
            {
                return _CodeName;
            }
            set
            {
                _CodeName = value;
            }
        }
        /// <summary>
        /// LanguageData: the stored value must be numeric text that HandleProperty can turn into an
        /// id.
        /// </summary>
        string _MonsterName;
        [SSJJ.Util.LanguageData]
        public string MonsterName
        {
            get
            {
                return _MonsterName;
            }
            set
            {
                _MonsterName = value;
            }
        }
        int _HP;
        public int HP
        {
            get
            {
                return _HP;
            }
            set
            {
                _HP = value;
            }
        }
        int _MoveSpeed;
        public int MoveSpeed
        {
            get
            {
                return _MoveSpeed;
            }
            set
            {
                _MoveSpeed = value;
            }
        }
        float _ATK;
        public float ATK
        {
            get
            {
                return _ATK;
            }
            set
            {
                _ATK = value;
            }
        }
        int _Range;
        public int Range
        {
            get
            {
                return _Range;
            }
            set
            {
                _Range = value;
            }
        }
        /// <summary>
        /// Plain string with no LanguageData, so it is not localized.
        /// </summary>
        string _BundleName;
        public string BundleName
        {
            get
            {
                return _BundleName;
            }
            set
            {
                _BundleName = value;
            }
        }
        int _TurnSpeed;
        public int TurnSpeed
        {
            get
            {
                return _TurnSpeed;
            }
            set
            {
                _TurnSpeed = value;
            }
        }
        string _comment;
        public string comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }
        int _AttackInterval;
        public int AttackInterval
        {
            get
            {
                return _AttackInterval;
            }
            set
            {
                _AttackInterval = value;
            }
        }
        public static string fileName = "tpl_pve_monster";
    }
}
