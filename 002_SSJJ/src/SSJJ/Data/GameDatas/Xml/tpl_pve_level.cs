/*
 * Describes one row of the level table, loaded through XmlData<tpl_pve_level>.dataMap, with its
 * table name in fileName. LevelId carries KeyValueData, and datamapWithLevelId re-indexes dataMap
 * by LevelId on first read. LevelName, LevelDescription and LevelTip carry LanguageData, so
 * HandleProperty turns their stored numeric text into localized strings. The other fields are
 * plain ints, a bool and lists of ints. Their getters return the stored objects directly.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Xml.Serialization;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Util;
namespace SSJJ.Data.GameDatas.Xml
{
    public class tpl_pve_level : XmlData<tpl_pve_level>
    {
        int _LevelId;
        [SSJJ.Util.KeyValueData]
        public int LevelId
        {
            get
            {
                return _LevelId;
            }
            set
            {
                _LevelId = value;
            }
        }
        static Dictionary<int, tpl_pve_level> _datamapWithLevelId;
        [SSJJ.Util.IgnoreData]
        public static Dictionary<int, tpl_pve_level> datamapWithLevelId
        {
            get
            {
                // Built once and then cached; rows added to dataMap afterwards are missing unless
                // this is reset.
                if(_datamapWithLevelId == null)
                {
                    _datamapWithLevelId = new Dictionary<int, tpl_pve_level>();
                    foreach(var dat in dataMap.Values)
                    {
                        // Add throws ArgumentException on a duplicate LevelId, which stops the
                        // build.
                        _datamapWithLevelId.Add(dat.LevelId, dat);
                    }
                }
                return _datamapWithLevelId;
            }
            set
            {
                _datamapWithLevelId = value;
            }
        }
        string _LevelName;
        [SSJJ.Util.LanguageData]
        public string LevelName
        {
            get
            {
                return _LevelName;
            }
            set
            {
                _LevelName = value;
            }
        }
        List<int> _GunList;
        /// <summary>
        /// Returns the stored list itself rather than a copy, so callers that change it change this
        /// row. The same holds for StarRequire1 to 3 and UsedMonster, and any of them is null if
        /// never set.
        /// </summary>
        public List<int> GunList
        {
            get
            {
                return _GunList;
            }
            set
            {
                _GunList = value;
            }
        }
        string _LevelDescription;
        [SSJJ.Util.LanguageData]
        public string LevelDescription
        {
            get
            {
                return _LevelDescription;
            }
            set
            {
                _LevelDescription = value;
            }
        }
        string _LevelTip;
        [SSJJ.Util.LanguageData]
        public string LevelTip
        {
            get
            {
                return _LevelTip;
            }
            set
            {
                _LevelTip = value;
            }
        }
        /// <summary>
        /// LimitTime and MapId are plain ints with no lookup here; nothing in this class resolves
        /// MapId to another table.
        /// </summary>
        int _LimitTime;
        public int LimitTime
        {
            get
            {
                return _LimitTime;
            }
            set
            {
                _LimitTime = value;
            }
        }
        int _MapId;
        public int MapId
        {
            get
            {
                return _MapId;
            }
            set
            {
                _MapId = value;
            }
        }
        /// <summary>
        /// The three StarRequire lists are separate fields read independently; this class does not
        /// check their lengths or contents.
        /// </summary>
        List<int> _StarRequire1;
        public List<int> StarRequire1
        {
            get
            {
                return _StarRequire1;
            }
            set
            {
                _StarRequire1 = value;
            }
        }
        List<int> _StarRequire2;
        public List<int> StarRequire2
        {
            get
            {
                return _StarRequire2;
            }
            set
            {
                _StarRequire2 = value;
            }
        }
        List<int> _StarRequire3;
        public List<int> StarRequire3
        {
            get
            {
                return _StarRequire3;
            }
            set
            {
                _StarRequire3 = value;
            }
        }
        List<int> _UsedMonster;
        public List<int> UsedMonster
        {
            get
            {
                return _UsedMonster;
            }
            set
            {
                _UsedMonster = value;
            }
        }
        bool _IsOpen;
        public bool IsOpen
        {
            get
            {
                return _IsOpen;
            }
            set
            {
                _IsOpen = value;
            }
        }
        public static string fileName = "tpl_pve_level";
    }
}
