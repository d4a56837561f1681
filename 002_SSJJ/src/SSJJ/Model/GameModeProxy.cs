/*
 * Supplies game-mode data to the lobby through one shared instance, created when the class is
 * first touched. The private constructor fills the room-name patterns and the option lists once,
 * so callers read them through Instance. getRaceTypeName, isPve and getPveName turn race-type
 * numbers into localized labels. Every label comes from LanguageManager by numeric string ID.
 * parseXML reads gamemode.xml from the lobby data bundle and stores one GameModeRuleVO per mode
 * into a table the caller passes in.
 */
using System;
using System.Text;
using BSPLib.Trace;
using System.Collections;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Weapon;
using Loader;
using UnityEngine;

namespace SSJJ.Model
{
    public class GameModeProxy
    {
        public static GameModeProxy Instance { get { return instance; } }

        /// <summary>The two rules of the ladder races: a normal (ranked) race and a warm-up race.</summary>
        public enum RaceTypeDefine
        {
            RaceRule_Normal = 1,
            RaceRule_WarmUp = 2,
        }
        /// <summary>
        /// Keys 1 to 3 map to localized room-name patterns. Entries 2 and 3 carry a {0} placeholder
        /// that is filled in later.
        /// </summary>
        public Hashtable roomIdMap = new Hashtable();
        /// <summary>
        /// The static initializer builds this instance, so the constructor's LanguageManager
        /// lookups run on first use of the class and need the language strings to be available by
        /// then.
        /// </summary>
        private static GameModeProxy instance = new GameModeProxy();
        /// <summary>
        /// Option lists, each filled in ascending order by the constructor; for example, timeDp
        /// holds 5, 8, 10 and 12.
        /// </summary>
        public ArrayList timeDp = new ArrayList();
        public ArrayList killNumDp = new ArrayList();
        public ArrayList roundNumDp = new ArrayList();
        public ArrayList bigHeadRoundNumDp =new ArrayList();
        public ArrayList personFightKillNumDp = new ArrayList();
        public bool isPve(int RaceType)
        {
            // True only for 1001 through 1004. Both bounds are exclusive, so 1000 and 1005 are not
            // PVE.
            if (RaceType > 1000 && RaceType < 1005)
                return true;
            else
                return false;
        }
        public string getPveName(int raceType) {
            // Only 1001 has a localized name. Any other value, including the other PVE types 1002
            // to 1004, gets a fixed fallback text.
            if (raceType == 1001)
                return getStr(420);
            else
                return "PVE模式名称异常";
        }

        private GameModeProxy()
        {
            roomIdMap.Add(1, LanguageManager.GetString(1752));
            roomIdMap.Add(2, LanguageManager.GetString(1751) + "{0}" + LanguageManager.GetString(125));
            roomIdMap.Add(3,"{0}"+LanguageManager.GetString(91));
            timeDp.Add(5);
            timeDp.Add(8);
            timeDp.Add(10);
            timeDp.Add(12);
            killNumDp.Add(40);
            killNumDp.Add(60);
            personFightKillNumDp.Add(20);
            personFightKillNumDp.Add(30);
            roundNumDp.Add(3);
            roundNumDp.Add(5);
            roundNumDp.Add(7);
            bigHeadRoundNumDp.Add(3);
            bigHeadRoundNumDp.Add(5);
            bigHeadRoundNumDp.Add(7);
        }

        public string getRaceTypeName(int RaceType)
        {
            string retStr = "";

            // Race types 3 and 32 share one label. Any type not listed here, including every PVE
            // type above 1000, falls through to string ID 2672.
            switch (RaceType)
            {
                case 3:
                    retStr = getStr(2066);
                    break;
                case 32:
                    retStr = getStr(2066);
                    break;
                case 2:
                    retStr = getStr(1536);
                    break;
                case 23:
                    retStr = getStr(134);
                    break;
                case 4:
                    retStr = getStr(1537);
                    break;
                case 5:
                    retStr = getStr(1539);
                    break;
                case 1:
                    retStr = getStr(1740);
                    break;
                case 6:
                    retStr = getStr(89);
                    break;
                case 7:
                    retStr = getStr(1744);
                    break;
                case 8:
                    retStr = getStr(1738);
                    break;
                case 9:
                    retStr = getStr(141);
                    break;
                case 10:
                    // This is the same lookup that getStr does, called directly.
                    retStr = LanguageManager.GetString(130);
                    break;
                case 11:
                    retStr = getStr(1745);
                    break;
                case 12:
                    retStr = getStr(129);
                    break;
                case 34:
                    retStr = getStr(3547);
                    break;
                default:
                    retStr = getStr(2672);
                    break;
            }

            return retStr;
        }

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Fills hashlist keyed by mode id, and a later node with the same id replaces an earlier
        /// one. Nothing is read when the bundle has no gamemode.xml.
        /// </summary>
        public void parseXML(Hashtable hashlist)
        {
            //读取静态的配置表，持久存在的数据加载API不建议使用

            AssetBundle assetBundle = AssetManager.GetBundle("Scenes/scene_lobby_data");
            string defFileName = "gamemode.xml";
            TextAsset defTextAsset = assetBundle.LoadAsset<TextAsset>(defFileName);
            ArrayList reader = new ArrayList();
            if (defTextAsset != null) {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(defTextAsset.text);

                System.Xml.XmlNodeList nodeList=xmlDoc.SelectSingleNode("root").ChildNodes;
                foreach (System.Xml.XmlNode node in nodeList)
                {

                    // Comment nodes under root are skipped. Any other non-element node would fail
                    // the cast below.
                    if (node.LocalName == "#comment")
                        continue;
                    System.Xml.XmlElement element = (System.Xml.XmlElement)node;
                    GameModeRuleVO mode = new GameModeRuleVO();
                    // GetAttribute returns an empty string for a missing attribute, and
                    // Convert.ToInt16 throws FormatException on it. So id, parentId and sortIndex
                    // must be present and fit in 16 bits.
                    mode.id = Convert.ToInt16(element.GetAttribute("id"));
                    mode.nameCode = element.GetAttribute("nameid");
                    mode.name = Convert.ToString(element.GetAttribute("name"));
                    mode.parentId = Convert.ToInt16(element.GetAttribute("parentId"));
                    // Only the exact text "true" sets the flag; "True" or "1" leave it false.
                    mode.Virtual = element.GetAttribute("virtual") == "true" ? true : false;
                    mode.sortIndex = Convert.ToInt16(element.GetAttribute("sortIndex"));
                    Hashtable t = new Hashtable();
                    // Stores each child's text by tag name, and on repeated tags the last one
                    // wins. Every rule child also adds its id and target pair to mode.rules. Every
                    // child must be an element, or the loop's cast throws.
                    foreach (System.Xml.XmlElement el in node.ChildNodes)
                    {
                        t[el.Name] = el.InnerText;
                        if (el.Name == "rule")
                            mode.rules.Add(Convert.ToInt16(el.GetAttribute("id")), Convert.ToInt16(el.GetAttribute("target")));
                       
                    }
                    mode.roomName = t["roomName"] as string;
                    // A missing child gives null here, which Convert.ToInt16 turns into 0. So
                    // newMode defaults to 0, and the mode stays closed unless isOpen is exactly 1.
                    mode.newMode = Convert.ToInt16(t["newMode"]);
                    int isOpen = Convert.ToInt16(t["isOpen"]);
                    mode.IsOpen = isOpen == 1 ? true : false;
                    // The mode is stored before the optional codes are set. This still works
                    // because the table holds the same object.
                    hashlist[mode.id] = mode;
                    if(t.ContainsKey("description"))
                     mode.descriptionCode =  t["description"] as string;
                    if (t.ContainsKey("modelExplan"))
                        mode.modelExplanCode = t["modelExplan"] as string;
                }
            }
        }
    }
}
