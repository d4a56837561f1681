/*
 * Builds animation timing tables from XML action files loaded out of asset bundles, then passes
 * them to AnimationManager. Weapon view animations go through CreateViewAnimationArray and
 * ReadWeaponActionData. Character animations go through GetCareerAnimation and ReadXmlActionData,
 * which split the file into legs clips, a shared torso clip and per-weapon torso tables. Each
 * entry point returns early if the data already exists or was started less than 3 seconds ago,
 * then parses inside Loom.RunAsync and marks the data as loaded in ResourceManager. Action names
 * become integer ids through MappedAnimationConstantString, and each duration is the frame count
 * times FrameTime.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using SSJJ.Utility;
using SSJJ.Manager;
using SSJJ.Battle;
using Loader;
using SSJJ.Model.Weapon;
using SSJJ.Model;

namespace SSJJ.Animation
{


    public class AnimationData
    {
        /// <summary>
        /// Holds the time of the last parse started for each weapon name or career. These are
        /// static and never cleared, and they are written before the parse is dispatched, so a
        /// second request within 3 seconds is dropped even if the first parse has not finished.
        /// </summary>
        private static Dictionary<string, DateTime> ViewAnimCreateRecord = new Dictionary<string, DateTime>();
        private static Dictionary<string, DateTime> CareerAnimCreateRecord = new Dictionary<string, DateTime>();

        //更换武器时创建动作
        public static void CreateViewAnimationArray(string weaponName)
        {
            // A non-null pool entry under the first animation data name means the view animations
            // were already built.
            if (AnimationManager.Instance.playerViewAnimationPool.Contains(WeaponConstant.getFirstWeaponAnimationDataName(weaponName))
                && AnimationManager.Instance.playerViewAnimationPool[WeaponConstant.getFirstWeaponAnimationDataName(weaponName)] != null)
                return;

            if (ViewAnimCreateRecord.ContainsKey(weaponName) && ((TimeSpan)(DateTime.Now - ViewAnimCreateRecord[weaponName])).TotalSeconds < 3)
                return;

            if (ResourceManager.Instance.HasLoadedWeaponData(weaponName))
                return;

            // When the bundle is missing, the method returns before writing the timestamp, so the
            // next call tries again straight away.
            AssetBundle weaponBundle = AssetManager.GetWeaponBundle(WeaponConstant.getWeaponAssetBundleName(weaponName));
            AnimationArray animationArray = new AnimationArray();
            if (weaponBundle == null)
            {
                return;
            }

            string weaponDataName = WeaponConstant.getFirstWeaponAnimationDataName(weaponName);
            // The path uses the lowercased bundle name. For example, a bundle name "Rifle" reads
            // asset "<dataName>_data" from "Weapons/weapon_rifle".
            TextAsset textAsset = BattleUtility.LoadAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName).ToLower(), weaponDataName + "_data") as TextAsset;
            // The text is pulled out here, so the async lambda captures only a string and no asset
            // object.
            string data = textAsset.text;

            ViewAnimCreateRecord[weaponName] = DateTime.Now;
            Loom.RunAsync(() =>
            {
                ReadWeaponActionData(data, animationArray, weaponName);
            });
        }

        /// <summary>
        /// The root must be &lt;actions&gt;, and every child of it must be an element carrying
        /// name, start, end, loop and reverse. foreach casts each child to XmlElement, so a comment
        /// or text node under actions throws InvalidCastException.
        /// </summary>
        private static void ReadWeaponActionData(string data, AnimationArray animationArray, string weaponName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, external DTDs and entities referenced by the XML are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(data);
            XmlNodeList nodeList = xmlDoc.SelectSingleNode("actions").ChildNodes;
            foreach (XmlElement xmlElement in nodeList)
            {
                // end and start count inclusively: start 0 and end 29 give 30 frames, times
                // FrameTime, for a total of 1000. A missing or non-numeric bound makes int.Parse
                // throw. An unrecognised name maps to -1, and each later unknown name overwrites
                // the one before it.
                animationArray.AddAnim(MappedAnimationConstantString(xmlElement.GetAttribute("name")),
                    new AnimationDesc(
                        (int.Parse(xmlElement.GetAttribute("end")) - int.Parse(xmlElement.GetAttribute("start")) + 1)
                        * FrameTime, MappedBoolString(xmlElement.GetAttribute("loop")),
                        MappedBoolString(xmlElement.GetAttribute("reverse"))));
            }

            // The manager gets the table before the weapon is marked preloaded. If parsing throws,
            // neither step happens, so HasLoadedWeaponData stays false and a call made after the
            // 3-second window retries.
            AnimationManager.Instance.SaveViewAnimation(weaponName, animationArray);
            ResourceManager.Instance.PreloadWeaponData(weaponName);
        }

        //玩家人物动作创建
        public static void GetCareerAnimation(string career, AnimationArray legsAnimationArray, Hashtable torsoAnimationHashtable)
        {
            // Applies the same 3-second throttle as the weapon path, keyed by career.
            if ((CareerAnimCreateRecord.ContainsKey(career) && ((TimeSpan)(DateTime.Now - CareerAnimCreateRecord[career])).TotalSeconds < 3))
                return;

            if (ResourceManager.Instance.HasLoadedBodyData(career))
                return;

            // Resolves which shared data file this career uses, for example "manCT" for several
            // male bodies.
            string animCareer = GetThirdPlayerAnimData(career);
            AssetBundle characterBundle = AssetManager.GetCharacterBundle("common");
            TextAsset textAsset = BattleUtility.LoadAsset("Characters/character_common", animCareer + "_data") as TextAsset;
            legsAnimationArray = null;
            torsoAnimationHashtable = null;

            // A missing data asset returns before the timestamp is written, so the next call can
            // retry at once.
            if (textAsset == null)
                return;
            string data = textAsset.text;
            // Fresh tables are created here, and the async parse fills them.
            legsAnimationArray = new AnimationArray();
            torsoAnimationHashtable = new Hashtable();

            CareerAnimCreateRecord[career] = DateTime.Now;
            Loom.RunAsync(() =>
             {
                 ReadXmlActionData(data, legsAnimationArray, torsoAnimationHashtable, career);
             });
        }


        //读取人物动作文件
        private static void ReadXmlActionData(string data, AnimationArray legsAnimationArray, Hashtable torsoAnimationHashtable, string career)
        {
            // Keeps the most recent torso_action seen. It has to appear in the file before
            // weapon_torso_actions, or every weapon table stores null at id 19.
            AnimationDesc torsoNormalDesc = null;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(data);
            XmlNodeList nodeList = xmlDoc.SelectSingleNode("actions").ChildNodes;
            foreach (XmlElement xmlElement in nodeList)
            {
                // Children are sorted by tag name. Any other tag is skipped.
                if (xmlElement.Name == "legs_action")
                {
                    legsAnimationArray.AddAnim(MappedAnimationConstantString(xmlElement.GetAttribute("name")),
                        new AnimationDesc(
                            (int.Parse(xmlElement.GetAttribute("end")) - int.Parse(xmlElement.GetAttribute("start")) + 1)
                            * FrameTime, MappedBoolString(xmlElement.GetAttribute("loop")),
                            MappedBoolString(xmlElement.GetAttribute("reverse"))));
                }
                else if (xmlElement.Name == "torso_action")
                {
                    // A later torso_action replaces an earlier one. Only the last one before each
                    // weapon block gets copied into it.
                    torsoNormalDesc = new AnimationDesc((int.Parse(xmlElement.GetAttribute("end"))
                        - int.Parse(xmlElement.GetAttribute("start")) + 1) * FrameTime,
                        MappedBoolString(xmlElement.GetAttribute("loop")),
                        MappedBoolString(xmlElement.GetAttribute("reverse")));
                }
                else if (xmlElement.Name == "weapon_torso_actions")
                {
                    foreach (XmlElement weaponElement in xmlElement.ChildNodes)
                    {
                        // The weapon's name attribute becomes the key in the torso hashtable.
                        string weaponType = weaponElement.GetAttribute("name");
                        AnimationArray anim = new AnimationArray();
                        // 19 is the id MappedAnimationConstantString gives "TORSO_DIE", so a
                        // weapon child named TORSO_DIE replaces this shared clip.
                        anim.AddAnim(19, torsoNormalDesc);
                        foreach (XmlElement torsoElement in weaponElement.ChildNodes)
                        {
                            anim.AddAnim(MappedAnimationConstantString(torsoElement.GetAttribute("name")),
                                new AnimationDesc(
                                    (int.Parse(torsoElement.GetAttribute("end")) - int.Parse(torsoElement.GetAttribute("start")) + 1)
                                    * FrameTime, MappedBoolString(torsoElement.GetAttribute("loop")),
                                    MappedBoolString(torsoElement.GetAttribute("reverse"))));
                        }
                        // Hashtable.Add throws ArgumentException on a duplicate key, so each
                        // weapon block needs a unique name.
                        torsoAnimationHashtable.Add(weaponType, anim);
                    }
                }
            }

            if (legsAnimationArray != null)
                AnimationManager.Instance.CreateLegsAnimation(career, legsAnimationArray);
            if (torsoAnimationHashtable != null)
                AnimationManager.Instance.CreateTorsoAnimation(career, torsoAnimationHashtable);

            // The body is marked loaded only after both tables are handed over.
            ResourceManager.Instance.PreloadBodyData(career);
        }

        //获取第三人称玩家动作文件的初始枚举类型
        public static string GetThirdPlayerAnimData(string career)
        {
            string bundleCareer = career;
            // A career with no bundle of its own falls back to its default body name before the
            // lookup.
            if (AssetManager.GetCharacterBundle(career) == null)
                bundleCareer = PlayerCareerConstant.GetDefaultPlayerBodyName(career);
            // Many bodies share one data file. For example, "sas" and "police" both give "manCT",
            // "luoli" gives "woman", and "boss02_1" gives "boss02". Any unlisted name returns an
            // empty string.
            switch (bundleCareer)
            {
                case "baofeng":
                case "huiselv":
                case "police":
                case "sanjiaozhou":
                case "sas":
                case "type2":
                case "ghost":
                case "meat":
                case "feihu":
                case "haiying":
                case "tezhongbing":
                case "type2_gold":
                    return "manCT";

                case "death":
                    return "death";

                case "doun":
                    return "doun";

                case "hero":
                    return "hero";

                case "howitzer":
                    return "howitzer";

                case "herowoman":
                    return "herowoman";

                case "howitzerwoman":
                    return "howitzerwoman";

                case "phantom":
                    return "phantom";

                case "twine":
                    return "twine";

                case "petrified":
                    return "petrified";

                case "queen":
                    return "queen";

                case "death_ray":
                    return "death_ray";

                case "saswoman":
                case "baofengwoman":
                case "haiyingwoman":
                case "feihuwoman":
                case "sanjiaozhouwoman":
                case "meatwoman":
                case "dajieda":
                case "luoli":
                case "lanbainvpu":
                case "heihongluoli":
                case "tongyun":
                case "aisha":
                case "schoolgirls":
                case "attendant":
                    return "woman";

                case "blast":
                    return "blast";

                case "boss01":
                    return "boss01";

                case "boss02":
                case "boss02_1":
                    return "boss02";

                case "mercenary":
                case "mercenary_1":
                case "mercenary_2":
                    return "mercenary";

                case "pvepetrified":
                    return "pvepetrified";

                case "researcher":
                case "researcher_1":
                    return "researcher";

                case "mechfar":
                    return "mechfar";

                case "mechnear":
                    return "mechnear";

                default:
                    return "";
            }
        }

        /// <summary>
        /// One thirtieth of 1000, so a 30-frame clip totals 1000.
        /// </summary>
        public const float FrameTime = 1000f / 30f;

        /// <summary>
        /// Turns an action name from XML into the integer key used in AnimationArray. Matching is
        /// exact and case-sensitive, and any unlisted name returns -1.
        /// </summary>
        public static int MappedAnimationConstantString(string animationConstantStr)
        {
            switch (animationConstantStr)
            {
                case "TORSO_START_RELOAD":
                    return 33;

                case "TORSO_RELOADING":
                    return 34;

                case "TORSO_END_RELOAD":
                    return 35;

                case "TORSO_READY":
                    return 24;

                case "TORSO_UNREADY":
                    return 26;

                case "TORSO_START_READY":
                    return 25;

                case "TORSO_STAND":
                    return 13;

                case "TORSO_CROUCH_STAND":
                    return 12;

                case "TORSO_WALK":
                    return 14;

                case "TORSO_SPECIAL_STAND":
                    return 39;

                case "TORSO_ATTACK":
                    return 15;

                case "TORSO_ATTACK2":
                    return 29;

                case "TORSO_DOUBLE_ATTACK":
                    return 32;

                case "TORSO_SPECIAL_ATTACK":
                    return 40;

                case "TORSO_DOUBLE_SPECIAL_ATTACK":
                    return 41;

                case "TORSO_NORMAL_TO_SPECIAL":
                    return 36;

                case "TORSO_SPECIAL_TO_NORMAL":
                    return 37;

                case "TORSO_RAISE":
                    return 16;

                case "TORSO_DIE":
                    return 19;

                case "TORSO_RELOAD":
                    return 17;

                case "TORSO_RELOAD2":
                    return 38;

                case "TORSO_PULL_CHARGER":
                    return 18;

                case "TORSO_GRENADE_START":
                    return 21;

                case "TORSO_GRENADE_READLY":
                    return 22;

                case "TORSO_GRENADE_ATTACK":
                    return 23;

                case "TORSO_SECONDARY_ATTACK":
                    return 20;

                case "LEGS_RUN":
                    return 1;

                case "LEGS_RUNB":
                    return 2;

                case "LEGS_WALK":
                    return 3;

                case "LEGS_WALKB":
                    return 4;

                case "LEGS_JUMP":
                    return 5;

                case "LEGS_LAND":
                    return 6;

                case "LEGS_CROUCH_IDLE":
                    return 8;

                case "LEGS_CROUCH_WALK":
                    return 9;

                case "LEGS_CROUCH_WALKB":
                    return 10;

                case "LEGS_DIE":
                    return 11;

                case "LEGS_SKILL":
                    return 27;

                case "LEGS_IDLE":
                    return 7;

                case "TORSO_KNIFE_ATTACK":
                    return 31;

                case "TORSO_ATTACK_RAISE":
                    return 30;

                case "HEADSHOT":
                    return 42;

                case "HEADSHOT_F":
                    return 43;

                case "LEGS_FLY":
                    return 67;

                case "TORSO_SPECIAL_WALK":
                    return 48;

                case "TORSO_SPECIAL_RELOAD":
                    return 46;

                case "TORSO_SPECIAL_RAISE":
                    return 47;
                case "TORSO_SHOWGUN":
                    return 44;
                case "TORSO_SKILL":
                    return 28;
                case "TORSO_CHANGE_ARROW":
                    return 66;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Only the exact string "true" returns true. "True", "1", an empty string or a missing
        /// attribute all return false.
        /// </summary>
        public static bool MappedBoolString(string boolStr)
        {
            switch (boolStr)
            {
                case "true":
                    return true;
                case "false":
                    return false;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Holds one clip's total duration, along with its loop and reverse flags.
    /// </summary>
    public class AnimationDesc
    {
        public bool IsLoop = false;
        public bool IsReverse = false;
        public float TotalTime = 0;

        public AnimationDesc(float time, bool loop = false, bool reverse = false)
        {
            TotalTime = time;
            // Reverse is kept only for looping clips. For example, (100, false, true) leaves
            // IsReverse false.
            if (loop)
            {
                IsLoop = loop;
                IsReverse = reverse;
            }
        }
    }
}
