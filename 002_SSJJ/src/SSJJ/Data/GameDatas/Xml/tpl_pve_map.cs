/*
 * Describes one row of the map table, loaded through XmlData<tpl_pve_map>.dataMap, with its table
 * name in fileName. mapid carries KeyValueData, and datamapWithmapid re-indexes dataMap by it
 * once, on first read. No field carries LanguageData, so pvePoint and bornPoint stay as stored
 * text. This class does not parse them.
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
    public class tpl_pve_map : XmlData<tpl_pve_map>
    {
        int _mapid;
        [SSJJ.Util.KeyValueData]
        public int mapid
        {
            get
            {
                return _mapid;
            }
            set
            {
                _mapid = value;
            }
        }
        static Dictionary<int, tpl_pve_map> _datamapWithmapid;
        [SSJJ.Util.IgnoreData]
        public static Dictionary<int, tpl_pve_map> datamapWithmapid
        {
            get
            {
                if(_datamapWithmapid == null)
                {
                    // Add throws ArgumentException if two rows share a mapid, so each map id must
                    // be unique.
                    _datamapWithmapid = new Dictionary<int, tpl_pve_map>();
                    foreach(var dat in dataMap.Values)
                    {
                        _datamapWithmapid.Add(dat.mapid, dat);
                    }
                }
                return _datamapWithmapid;
            }
            set
            {
                _datamapWithmapid = value;
            }
        }
        string _pvePoint;
        public string pvePoint
        {
            get
            {
                return _pvePoint;
            }
            set
            {
                _pvePoint = value;
            }
        }
        int _bornYaw;
        public int bornYaw
        {
            get
            {
                return _bornYaw;
            }
            set
            {
                _bornYaw = value;
            }
        }
        /// <summary>
        /// Kept as raw text. Any parsing into a position happens in the callers, not here.
        /// </summary>
        string _bornPoint;
        public string bornPoint
        {
            get
            {
                return _bornPoint;
            }
            set
            {
                _bornPoint = value;
            }
        }
        public static string fileName = "tpl_pve_map";
    }
}
