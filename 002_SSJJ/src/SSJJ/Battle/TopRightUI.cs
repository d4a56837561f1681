/*
 * Shows the latest kills as up to three rows in a top-right panel. Kill events reach handlers
 * registered through EventBehavior.GenEvent in Awake. Each kill is stored in killInfos under the
 * real time it arrived, and the oldest entry is evicted once the cap is reached. Every change
 * re-sorts the timestamps and starts a coroutine that redraws the rows oldest-first, one row per
 * frame, then hides the unused rows. Check, looped through CoroutineTaskManager, drops entries
 * older than killInfoShowTime seconds and redraws; the nested KillInfoText class owns one row's
 * widgets and turns a KillPlayerInfoData into names, tag icons, a kill badge and a weapon icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Model;
using SSJJ.Util;
using Loader;
using SSJJ.Manager;
using LitJson;
using DG.Tweening;
using SSJJ.Data;
using SSJJ.Event;

namespace SSJJ.Battle
{
    public partial class TopRightUI : MonoBehaviour
    {
        /// <summary>
        /// Whatever is assigned here is replaced in Awake by a scene lookup of the object named
        /// "topRigthPanel".
        /// </summary>
        public GameObject topRigthPanel;
        /// <summary>
        /// Seconds a kill stays listed, compared against differences of Time.realtimeSinceStartup
        /// in Check.
        /// </summary>
        private int killInfoShowTime = 30;
        /// <summary>
        /// One entry per display row, index 0 being the top row; Awake always fills exactly three.
        /// </summary>
        private List<KillInfoText> killInfoText = new List<KillInfoText>();
        /// <summary>
        /// Compares DateTime values down to the millisecond; see DataTimeEqualityComparer below.
        /// </summary>
        private IEqualityComparer<DateTime> comparer = new DataTimeEqualityComparer();

        /// <summary>
        /// Kills keyed by the realtimeSinceStartup value at arrival, so sorting the keys ascending
        /// gives the display order and lets Check measure each kill's age.
        /// </summary>
        private Dictionary<float, KillPlayerInfoData> killInfos;

        public void Awake()
        {
            topRigthPanel = ObjectUtility.FindObject("topRigthPanel");
            if (ClientEntityManager.Instance.isObserver)
            {
                // Observers get a different panel position and right-aligned rows; the loop
                // expects the panel's first three children to carry a HorizontalLayoutGroup.
                topRigthPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(1173,350);
                for (int i = 0; i < 3; i++)
                {
                    topRigthPanel.transform.GetChild(i).GetComponent<HorizontalLayoutGroup>().childAlignment =
                        TextAnchor.MiddleRight;
                } 
            }

            killInfos = new Dictionary<float, KillPlayerInfoData>();
            for (int i = 0; i < 3; i++)
            {
                KillInfoText killText = new KillInfoText();
                // Widget names are built from the 1-based row number, so row 0 looks up
                // "KillInfoText1a", "KillCountry1", "KillInfoText1b" and so on.
                killText.KillInfoText1 = ObjectUtility.FindComponent<Text>("KillInfoText" + (i + 1) + "a");
                killText.KillCountry = ObjectUtility.FindComponent<Image>("KillCountry" + (i + 1));
                killText.BeKillCountry = ObjectUtility.FindComponent<Image>("BeKillCountry" + (i + 1));
                killText.KillInfoText2 = ObjectUtility.FindComponent<Text>("KillInfoText" + (i + 1) + "b");
                killText.killSpecial = ObjectUtility.FindComponent<Image>("killSpecial" + (i + 1));
                killText.KillImage = ObjectUtility.FindComponent<Image>("KillImage" + (i + 1));
                killText.Permanent = ObjectUtility.FindComponent<Text>("Permanent" + (i + 1));
                // The permanent label starts transparent and only becomes visible when Show sets
                // it to white for a permanent weapon.
                killText.Permanent.color = Color.clear;
                killText.Hide();
                killInfoText.Add(killText);
            }

            // Registers the GenEventable handlers below; OnDestroy undoes this with ClearEvent.
            EventBehavior.GenEvent(this);
            // Check is handed to the coroutine manager tied to this GameObject, and it is what
            // expires old kills.
            CoroutineTaskManager.Instance.LoopTodoByTime(Check, 1, -1, gameObject);
        }


        [GenEventable("KillPlayerInfo")]
        public void KillPlayerInfo(object args)
        {
            // PVE races list at most two kills, other races three.
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
                AddKillInfo(args as KillPlayerInfoData, true);
            else
                AddKillInfo(args as KillPlayerInfoData);
        }


        [GenEventable("StartNewSection")]
        public void StartNewSection(object args)
        {
            // Clears the stored kills and hides every row at once instead of waiting for Check to
            // expire them.
            killInfos.Clear();
            for (int i = 0; i < 3; i++)
            {
                killInfoText[i].Hide();
            }
        }

        [GenEventable("ShowTopRigthPanel")]
        public void ShowTopRigthPanel(object args)
        {
            ShowTopRigthPanel();
        }

        [GenEventable("HideTopRigthPanel")]
        public void HideTopRigthPanel(object args)
        {
            HideTopRigthPanel();
        }

        void AddKillInfo(KillPlayerInfoData killData, bool isPve = false)
        {
            // With the cap at 3 and keys {10.2, 12.5, 14.0}, the count 3 exceeds 2, so the
            // smallest key 10.2 is removed before the new kill is added.
            int count = isPve ? 2 : 3;
            if (killInfos.Count > count - 1)
            {
                var list = new List<float>(killInfos.Keys);
                list.Sort();
                if (killInfos.ContainsKey(list[0]))
                {
                    killInfos.Remove(list[0]);
                }
            }
            float time = Time.realtimeSinceStartup;
            KillPlayerInfoData data;
            // A kill is added only when no entry already sits under the current timestamp, since
            // dictionary keys must be unique.
            if (!killInfos.TryGetValue(time, out data))
            {
                killInfos.Add(Time.realtimeSinceStartup, killData);
                KillInfoChange();
            }
        }

        void KillInfoChange()
        {
            // Ascending keys put the oldest kill in row 0 and the newest in the last filled row.
            var list = new List<float>(killInfos.Keys);
            list.Sort();
            StartCoroutine(DOShow(list));
        }

        IEnumerator DOShow(List<float> keys)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                // Entries can be removed while the coroutine waits between frames, so each key is
                // checked again before its row is drawn.
                if (killInfoText[i] != null)
                {
                    if (killInfos.ContainsKey(keys[i]))
                    {
                        killInfoText[i].Show(killInfos[keys[i]]);
                    }
                }
                yield return 0;
            }

            // Rows beyond the current kill count are hidden, again one per frame; with two kills
            // only row 2 is hidden.
            for (int i = keys.Count; i < 3; i++)
            {
                killInfoText[i].Hide();
                yield return 0;
            }
        }

        private void Check()
        {
            if (killInfos == null || killInfos.Count <= 0)
                return;

            // The keys are copied first so entries can be removed while looping.
            var list = new List<float>(killInfos.Keys);
            foreach (var item in list)
            {
                var time = (float)item;
                // At realtime 45.0, a kill stored at 14.0 is 31 seconds old, which is over 30, so
                // it is removed.
                if (Time.realtimeSinceStartup - time > killInfoShowTime)
                {
                    if (killInfos.ContainsKey(time))
                    {
                        killInfos.Remove(time);
                    }
                    // Runs once per expired entry, so several redraw coroutines can start in one
                    // Check.
                    KillInfoChange();
                }
            }
        }

        private IEnumerator Delay(float dt, int delay, System.Action ondone = null)
        {
            // Waits frame by frame until delay seconds have passed since dt; with dt 10 and delay
            // 3 it finishes on the first frame at or after realtime 13, then calls ondone if one
            // was given.
            while (Time.realtimeSinceStartup - dt < delay)
            {
                yield return 0;
            }
            if (ondone != null)
            {
                ondone();
            }
        }

        void ShowTopRigthPanel()
        {
            topRigthPanel.gameObject.setActiveByMove(true);
        }

        void HideTopRigthPanel()
        {
            topRigthPanel.gameObject.setActiveByMove(false);
        }

        public void OnDestroy()
        {
            // Removes the handlers registered in Awake so events stop reaching this destroyed
            // component.
            EventBehavior.ClearEvent(this);
        }

        /// <summary>
        /// Holds the widgets of one kill row; Show fills them from a kill record and Hide blanks
        /// them.
        /// </summary>
        class KillInfoText
        {
            public Text KillInfoText1;
            public Image KillCountry;
            public Image BeKillCountry;
            public Image KillImage;
            public Image killSpecial;
            public Text KillInfoText2;
            public Text Permanent;

            public void Show(KillPlayerInfoData data)
            {
                // Names are split on both brackets, so a name such as "[T]Ann" becomes "", "T",
                // "Ann": index 1 is the tag and index 2 the bare name.
                string[] killInfoText1 = SplitName(data.KillPlayerName);
                string[] killInfoText2 = SplitName(data.BeKillPlayerName);

                // Team 1 is drawn red; every other team value is drawn blue.
                KillInfoText1.color = data.KillTeam == 1 ? colorRed : colorBlue;
                KillInfoText2.color = data.BekillTeam == 1 ? colorRed : colorBlue;

                KillInfoText1.enabled = true;
                KillInfoText2.enabled = true;

                // Only the killer's name decides whether flags are used. The victim's parts are
                // read at index 2 only when the victim's name carries a tag.
                if (killInfoText1.Length > 2)
                {
                    bool isCountry = false;
                    for (int i = 0; i < Constant.COUNTRY_LOGIN.Length; i++)
                    {
                        if (Constant.COUNTRY_LOGIN[i] == killInfoText1[1])
                            isCountry = true;
                    }

                    if (killInfoText1[1].Length > 0)
                    {
                        if (isCountry)
                        {
                            KillInfoText1.text = killInfoText1[2];
                            KillCountry.sprite = AssetManager.GetSprite("Scenes/scene_common_asset",
                            "countryIcon_" + killInfoText1[1], null);
                            KillCountry.gameObject.SetActive(true);
                            if (killInfoText2.Length > 2)
                            {
                                KillInfoText2.text = killInfoText2[2];
                                BeKillCountry.sprite = AssetManager.GetSprite("Scenes/scene_common_asset",
                                "countryIcon_" + killInfoText2[1], null);
                                BeKillCountry.gameObject.SetActive(true);
                            }
                            else
                            {
                                KillInfoText2.text = data.BeKillPlayerName;
                                BeKillCountry.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            KillInfoText1.text = data.KillPlayerName;
                            KillInfoText2.text = data.BeKillPlayerName;
                            KillCountry.gameObject.SetActive(false);
                            BeKillCountry.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    KillInfoText1.text = data.KillPlayerName;
                    KillInfoText2.text = data.BeKillPlayerName;
                }

                // An empty kill type means the badge image is switched off.
                string killInfo = GetKillType(data);
                if (!string.IsNullOrEmpty(killInfo))
                {
                    killSpecial.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset",
                    "ui_kill_" + killInfo, null);
                    killSpecial.SetNativeSize();
                    killSpecial.enabled = true;
                }
                else
                {
                    killSpecial.enabled = false;
                }
                // These names are rewritten to "death" on the passed data object itself, so they
                // share the generic death icon below.
                if (data.WeaponName == "doun" || data.WeaponName == "phantom" || data.WeaponName == "petrified" ||
                    data.WeaponName == "twine" || data.WeaponName == "botweapon" || data.WeaponName== "PVE_PARTICLETRACK")
                {
                    data.WeaponName = "death";
                }
                // Special death causes take their icon from the battle scene bundle instead of a
                // weapon bundle.
                if (data.WeaponName == "death" || data.WeaponName == "relive" || data.WeaponName == "accident" || data.WeaponName == "queen" || data.WeaponName == "death_ray")
                { 
                    KillImage.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "icon_" + data.WeaponName, null);
                }
                else
                {
                    Sprite weaponIcon = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + data.WeaponName, "icon_" + data.WeaponName);
                    // Falls back first to the weapon's default name and bundle, then to a stock
                    // icon picked by weapon type.
                    if (weaponIcon == null)
                    {
                        string defaultWeaponName = SSJJ.Model.Weapon.WeaponConstant.getDefaultWeaponName(data.WeaponName);
                        weaponIcon = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + SSJJ.Model.Weapon.WeaponConstant.getWeaponAssetBundleName(defaultWeaponName), "icon_" + defaultWeaponName);
                        if (weaponIcon == null)
                        {                      
                            if (data.WeaponType == (int)WeaponType.WEAPON_TYPE_AR || data.WeaponType == (int)WeaponType.WEAPON_TYPE_SR ||
                            data.WeaponType == (int)WeaponType.WEAPON_TYPE_MC)
                                weaponIcon = AssetManager.GetSprite("Weapons/weapon_ar15", "icon_ar15", null);
                            else if (data.WeaponType == (int)WeaponType.WEAPON_TYPE_MS)

                                weaponIcon = AssetManager.GetSprite("Weapons/weapon_grenade", "icon_grenade", null);
                            else if (data.WeaponType == (int)WeaponType.WEAPON_TYPE_MT)
                                weaponIcon = AssetManager.GetSprite("Weapons/weapon_dagger", "icon_dagger", null);
                            else if (data.WeaponType == (int)WeaponType.WEAPON_TYPE_SG)
                                weaponIcon = AssetManager.GetSprite("Weapons/weapon_usp45", "icon_usp45", null);
                            //PVE武器
                            else
                                weaponIcon = AssetManager.GetSprite("Scenes/scene_battle_asset", "icon_accident", null);
                        }
                    }

                    KillImage.sprite = weaponIcon;
                    // Permanent weapons get a label, with hero weapons using a different text;
                    // other weapons clear the label and make it transparent.
                    if (data.Permanent)
                    {
                        if (IsHeroWeapon(data.WeaponName))
                        {
                            Permanent.text = LanguageManager.GetString((int)LangIndex.STRING_HERO_WARRIOR_WEAPON);
                            Permanent.color = Color.white;
                        }
                        else
                        {
                            Permanent.text = LanguageManager.GetString((int)LangIndex.STRING_PERMANENT);
                            Permanent.color = Color.white;
                        }
                    }
                    else
                    {
                        Permanent.text = "";
                        Permanent.color = Color.clear;
                    }
                }

                // Hide sets this image to transparent, so each Show restores full white.
                KillImage.color = Color.white;
            }
            /// <summary>
            /// True only for the five listed hero weapon names.
            /// </summary>
            bool IsHeroWeapon(string name)
            {
                if (name == "awm_hero" || name == "ak47_hero"||
                    name == "rpk_hero"||name== "sandan_hero"|| name == "m4a1_hero")
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Texts and the badge are disabled, the weapon icon and permanent label turned
            /// transparent, and both tag icons deactivated.
            /// </summary>
            public void Hide()
            {
                KillInfoText1.enabled = false;
                KillInfoText2.enabled = false;
                killSpecial.enabled = false;
                KillImage.color = Color.clear;
                Permanent.color = Color.clear;
                KillCountry.gameObject.SetActive(false);
                BeKillCountry.gameObject.SetActive(false);
            }

            private string GetKillType(KillPlayerInfoData data)
            {
                // Only the first matching case counts: first blood beats a wall headshot, which
                // beats a headshot with "axe_g", a plain headshot, a wall kill and then the
                // multi-kill count.
                string killType = "";
                if (data.FirstBlood)
                {
                    killType = "1b";
                }
                else if (data.Wallshot && data.Headshot)
                {
                    killType = "WallHeadShot";
                }
                else if (data.Headshot && data.WeaponName == "axe_g")
                {//头部匕首击杀类型
                    killType = "Knife_HeadShot";
                }
                else if (data.Headshot)
                {
                    killType = "HeadShot";
                }
                else if (data.Wallshot)
                {
                    killType = "WallKill";
                }
                else if (data.CurKillNum > 1 && data.CurKillNum < 10)
                {
                    // A kill streak of 2 to 9 becomes its digit, so 4 loads the sprite
                    // "ui_kill_4"; 10 or more uses "r".
                    killType = data.CurKillNum.ToString();
                }
                else if (data.CurKillNum >= 10)
                {
                    killType = "r";
                }
                return killType;
            }

            string[] SplitName(string str)
            {
                // A name with no brackets returns a one-element array, which sends Show down the
                // plain-text branch.
                string[] s = str.Split('[', ']');
                return s;
            }
            
            /// <summary>
            /// Channel values are divided by 255 because Color takes 0 to 1 floats; 48/255 is about
            /// 0.188.
            /// </summary>
            Color colorRed = new Color(255f / 255f, 48f / 255f, 47f / 255f);
            Color colorBlue = new Color(91f / 255f, 172f / 255f, 235f / 255f);
        }
    }

    /// <summary>
    /// Two DateTime values are equal when every calendar and clock field down to the millisecond
    /// matches; ticks below a millisecond and the Kind are ignored.
    /// </summary>
    public class DataTimeEqualityComparer : IEqualityComparer<DateTime>
    {
        public bool Equals(DateTime x, DateTime y)
        {
            return (x.Year == y.Year
                && x.Month == y.Month
                && x.Day == y.Day
                && x.Hour == y.Hour
                && x.Minute == y.Minute
                && x.Second == y.Second
                && x.Millisecond == y.Millisecond);

        }

        public int GetHashCode(DateTime obj)
        {
            // Hashes the default string form, which shows the time only down to the second, so
            // values equal under Equals get the same hash and values within one second share a
            // bucket.
            return obj.ToString().GetHashCode();
        }
    }
}
