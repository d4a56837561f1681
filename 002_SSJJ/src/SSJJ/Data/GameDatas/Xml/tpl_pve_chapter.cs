/*
 * Describes one row of the chapter table. Rows come from XmlData<tpl_pve_chapter>.dataMap, and the
 * table name is the public static fileName. ChapterId carries KeyValueData. ChapterName and
 * GunName carry LanguageData: when HandleProperty is applied, their stored text is read as an
 * integer id and replaced by the localized string. datamapWithChapterId is a second index keyed by
 * ChapterId, built once from dataMap.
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
    public class tpl_pve_chapter : XmlData<tpl_pve_chapter>
    {
        int _ChapterId;
        [SSJJ.Util.KeyValueData]
        public int ChapterId
        {
            get
            {
                return _ChapterId;
            }
            set
            {
                _ChapterId = value;
            }
        }
        static Dictionary<int, tpl_pve_chapter> _datamapWithChapterId;
        /// <summary>
        /// IgnoreData sits on this static index so it is not treated as a row field.
        /// </summary>
        [SSJJ.Util.IgnoreData]
        public static Dictionary<int, tpl_pve_chapter> datamapWithChapterId
        {
            get
            {
                // Built only once. Later changes to dataMap are not reflected unless this is set
                // to null or replaced.
                if(_datamapWithChapterId == null)
                {
                    _datamapWithChapterId = new Dictionary<int, tpl_pve_chapter>();
                    foreach(var dat in dataMap.Values)
                    {
                        // Dictionary.Add throws ArgumentException if two rows share a ChapterId,
                        // so IDs must be unique.
                        _datamapWithChapterId.Add(dat.ChapterId, dat);
                    }
                }
                return _datamapWithChapterId;
            }
            set
            {
                _datamapWithChapterId = value;
            }
        }
        string _ChapterName;
        [SSJJ.Util.LanguageData]
        public string ChapterName
        {
            get
            {
                return _ChapterName;
            }
            set
            {
                _ChapterName = value;
            }
        }
        string _GunName;
        [SSJJ.Util.LanguageData]
        public string GunName
        {
            get
            {
                return _GunName;
            }
            set
            {
                _GunName = value;
            }
        }
        Dictionary<int, int> _Reward;
        /// <summary>
        /// The getter returns the stored dictionary itself, so changes a caller makes affect this
        /// row. It is null if never set.
        /// </summary>
        public Dictionary<int, int> Reward
        {
            get
            {
                return _Reward;
            }
            set
            {
                _Reward = value;
            }
        }
        public static string fileName = "tpl_pve_chapter";
    }
}
