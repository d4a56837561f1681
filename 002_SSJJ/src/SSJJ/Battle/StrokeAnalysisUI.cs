/*
 * Shows a death recap panel to the local player. KillPlayerInfo opens the panel when the local
 * player is the victim and fills in the killer's name and weapon icon. DamageCount fills up to
 * five rows with damage entries, highest first. Reborn for the local player hides the panel. Awake
 * caches the five rows found by the name suffixes 1 to 5, which the handlers then index 0 to 4.
 * Update and every handler keep the panel off for observers and PvE race types.
 */
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Sound;
using SSJJ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public class StrokeAnalysisUI : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if more than one instance exists, the last one to wake is the one kept
        /// here.
        /// </summary>
        public static StrokeAnalysisUI Instance;

        public GameObject Root;
        public List<GameObject> ListGameObjects = new List<GameObject>();
        public List<Text> ListPlayerNames = new List<Text>();
        public List<Text> ListDamgeCounts = new List<Text>();
        /// <summary>
        /// Holds the "Image" child of each row, which is switched on per entry from its IsDead
        /// flag; it is filled only in Awake.
        /// </summary>
        private List<GameObject> ListPlayerImages = new List<GameObject>();
        public Text KilledPlayerName;
        public Image KilledPlayerWeapon;
        public Text KilledPlayerWeaponName;

        public void Awake()
        {
            Instance = this;

            Root = transform.Find("Root").gameObject;
            // Scene object names are numbered 1 to 5, so row i is stored at index i - 1; each row
            // starts switched off.
            for (int i = 1; i <= 5; i++)
            {
                ListGameObjects.Add(GameObject.Find("StrokeAnalysisList" + i));
                ListPlayerNames.Add(GameObject.Find("StrokeAnalysisPlayerName" + i).GetComponent<Text>());
                ListDamgeCounts.Add(GameObject.Find("StrokeAnalysisDamageCount" + i).GetComponent<Text>());
                // Reads the row that was added just above in the same pass, so the Add to
                // ListGameObjects must come first.
                ListPlayerImages.Add(ListGameObjects[i - 1].transform.Find("Image").gameObject);
                ListGameObjects[i - 1].setActiveByMove(false);
            }

            KilledPlayerName = GameObject.Find("KilledPlayerName").GetComponent<Text>();
            KilledPlayerWeapon = GameObject.Find("KilledPlayerWeapon").GetComponent<Image>();
            KilledPlayerWeaponName = GameObject.Find("KilledPlayerWeaponName").GetComponent<Text>();
        }

        public void Start()
        {
            // Root was found in Awake; switching it off here keeps the panel closed until an event
            // opens it.
            Root.setActiveByMove(false);
        }

        public void Update()
        {
            // Runs every frame, so for observers or PvE race types the panel is forced closed
            // whatever the handlers did.
            if (MyPlayerManager.Instance.isObserver)
            {
                Root.setActiveByMove(false);
            }
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                Root.setActiveByMove(false);
            }
        }

        public void OnEnable()
        {
            // Registers this component with EventBehavior; OnDestroy clears it, so the two calls
            // have to stay paired.
            EventBehavior.GenEvent(this);
        }
        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }
        /// <summary>
        /// Acts only when the event names the local player as the victim; kills of other players
        /// change nothing here.
        /// </summary>
        [GenEventable("KillPlayerInfo")]
        public void KillPlayerInfo(object args)
        {
            if (MyPlayerManager.Instance.isObserver || Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                return;
            }
            KillPlayerInfoData killPlayerInfoData = args as KillPlayerInfoData;
            if (killPlayerInfoData.BeKillPlayerId == MyPlayerManager.Instance.MyEntity.ID)
            {
                Root.setActiveByMove(true);

                // Hides all five rows so rows from an earlier death stay hidden until a
                // DamageCount event refills them.
                for (int i = 0; i < 5; i++)
                {
                    ListGameObjects[i].setActiveByMove(false);
                }

                KilledPlayerName.text = killPlayerInfoData.KillPlayerName;

                // Folds several weapon names into "death" by writing back onto the event object,
                // so SetColorName below also receives "death".
                if (killPlayerInfoData.WeaponName == "doun" || killPlayerInfoData.WeaponName == "phantom" || killPlayerInfoData.WeaponName == "petrified"
                    || killPlayerInfoData.WeaponName == "twine" || killPlayerInfoData.WeaponName == "botweapon" || killPlayerInfoData.WeaponName == "PVE_PARTICLETRACK")
                {
                    killPlayerInfoData.WeaponName = "death";
                }

                // These names take their icon from the battle scene bundle as "icon_" plus the
                // name; for example, "queen" loads "icon_queen".
                if (killPlayerInfoData.WeaponName == "death" || killPlayerInfoData.WeaponName == "relive" || killPlayerInfoData.WeaponName == "accident"
                    || killPlayerInfoData.WeaponName == "queen" || killPlayerInfoData.WeaponName == "death_ray")
                {
                    KilledPlayerWeapon.sprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", "icon_" + killPlayerInfoData.WeaponName);
                }
                else
                {
                    // Tries three lookups in turn: the weapon's own bundle, then the default
                    // weapon given by WeaponConstant, then a fixed icon picked by the WeaponType
                    // code, with icon_accident as the last resort.
                    Sprite weaponSprite = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + killPlayerInfoData.WeaponName, "icon_" + killPlayerInfoData.WeaponName);
                    if (weaponSprite == null)
                    {
                        string defaultWeaponName = WeaponConstant.getDefaultWeaponName(killPlayerInfoData.WeaponName);
                        weaponSprite = BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(defaultWeaponName), "icon_" + defaultWeaponName);
                        if (weaponSprite == null)
                        {
                            if (killPlayerInfoData.WeaponType == 1 || killPlayerInfoData.WeaponType == 6 || killPlayerInfoData.WeaponType == 5)
                                weaponSprite = Loader.AssetManager.GetSprite("Weapons/weapon_ar15", "icon_ar15");
                            else if (killPlayerInfoData.WeaponType == 3)
                                weaponSprite = Loader.AssetManager.GetSprite("Weapons/weapon_grenade", "icon_grenade");
                            else if (killPlayerInfoData.WeaponType == 2)
                                weaponSprite = Loader.AssetManager.GetSprite("Weapons/weapon_dagger", "icon_dagger");
                            else if (killPlayerInfoData.WeaponType == 0)
                                weaponSprite = Loader.AssetManager.GetSprite("Weapons/weapon_usp45", "icon_usp45");
                            else
                                weaponSprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", "icon_accident");
                        }
                    }
                    KilledPlayerWeapon.sprite = weaponSprite;
                    // Hides the Image when every lookup came back null, instead of showing an
                    // empty sprite.
                    KilledPlayerWeapon.enabled = (weaponSprite != null);

                }
                // Resizes the chosen icon to fit a 280x80 box.
                SpriteProvider.setImageSize(KilledPlayerWeapon, new Vector2(280, 80), true);
                GameObject killedWeaponName = KilledPlayerWeaponName.gameObject;
                // Colors the weapon name label by WeaponName, which may have been rewritten to
                // "death" above.
                WeaponNameColor.SetColorName(killedWeaponName, killPlayerInfoData.WeaponName);
            }
        }

        [GenEventable("DamageCount")]
        public void DamageCount(object args)
        {
            if (MyPlayerManager.Instance.isObserver || Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                return;
            }
            // Opens the panel without checking any player ID, unlike KillPlayerInfo.
            Root.setActiveByMove(true);

            DamageCountData damageCountData = args as DamageCountData;
            List<DamageData> damageList = damageCountData.List;
            // Sorts the event's own list in place by descending damage; for example, 30, 120, 75
            // becomes 120, 75, 30.
            damageList.Sort((a, b) =>
            {
                return b.Damage.CompareTo(a.Damage);
            });
            // Caps the row count at five: seven entries fill rows 0 to 4, while two entries fill
            // rows 0 and 1 and the next loop hides rows 2 to 4.
            int minCount = damageList.Count > 5 ? 5 : damageList.Count;
            for (int i = 0; i < minCount; i++)
            {
                ListGameObjects[i].setActiveByMove(true);

                ListPlayerNames[i].text = damageList[i].PlayerName;

                ListDamgeCounts[i].text = damageList[i].Damage + "";

                ListPlayerImages[i].setActiveByMove(damageList[i].IsDead);
            }
            for (int i = minCount; i < 5; i++)
            {
                ListGameObjects[i].setActiveByMove(false);
            }
        }

        [GenEventable("Reborn")]
        public void Reborn(object args)
        {
            if (MyPlayerManager.Instance.isObserver || Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                return;
            }
            // Compares the boxed args to the entity ID with Equals, so args must box the same
            // numeric type as the ID to match.
            if (args.Equals(MyPlayerManager.Instance.MyEntity.ID))
            {
                Root.setActiveByMove(false);
            }
        }
    }
}
