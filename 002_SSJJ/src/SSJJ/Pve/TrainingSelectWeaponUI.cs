/*
 * Runs the weapon choice panel: up to five buttons filled from GameDataMgr's weapon list. The
 * panel shows a three-second countdown and hides when the time runs out or a weapon is picked.
 * Each WeaponItem writes the choice to PlayerInfo, asks WeaponMgr to switch weapons and closes the
 * panel through TrainingUIMgr.
 */
using Loader;
using SSJJ.Utility;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Pve
{
    public class TrainingSelectWeaponUI
    {
        public Transform Root;
        public Text TimeCountText;
        public GameObject WeaponSelections;
        public WeaponItem[] Weapons = new WeaponItem[5];
        /// <summary>
        /// Starts true so that the HideWeapons call in Init really deactivates the panel.
        /// </summary>
        public bool IsShow = true;

        private float tempTime;
        private int showTime = 3;

        public void Init()
        {
            InitUI();
            HideWeapons();
        }

        public void InitUI()
        {
            TimeCountText = UIUtility.FindText("TimeCountText");
            WeaponSelections = ObjectUtility.FindObject("WeaponSelections");
            Root = WeaponSelections.transform.parent;

            // Needs five child slots. A slot with no matching weapon gets null and hides itself.
            for (int i = 0; i < 5; i++)
            {
                WeaponInfo curInfo = null;
                if (GameDataMgr.Ins.Weapons.Count >= i + 1)
                {
                   curInfo = GameDataMgr.Ins.Weapons[i];
                }
                Weapons[i] = new WeaponItem(WeaponSelections.transform.GetChild(i), curInfo);
            }
        }

        public void Update()
        {
            if (IsShow)
            {
                // Shows the seconds left, rounded: 1.4 s elapsed shows round(1.6) = 2.
                TimeCountText.text = Mathf.RoundToInt(showTime - (Time.realtimeSinceStartup - tempTime)).ToString();
                if(Time.realtimeSinceStartup - tempTime > showTime)
                    HideWeapons();
            }
        }

        public void ShowWeapons()
        {
            // With one weapon or none there is nothing to choose, so the panel stays closed.
            if (GameDataMgr.Ins.Weapons.Count > 1)
            {
                // If the panel is already open, the countdown keeps running from its first start.
                if (!IsShow)
                {
                    IsShow = true;
                    tempTime = Time.realtimeSinceStartup;
                    Root.gameObject.SetActive(IsShow);
                }
            }
        }

        public void HideWeapons()
        {
            if (IsShow)
            {
                IsShow = false;
                Root.gameObject.SetActive(IsShow);
            }
        }

        public void Reset()
        {
            ShowWeapons();
        }

    }

    public class WeaponItem
    {
        WeaponInfo Info = null;
        Transform Root;

        Button SelectBtn;
        Image WeaponIcon;

        public WeaponItem(Transform root, WeaponInfo info)
        {
            Root = root;
            SelectBtn = Root.GetComponent<Button>();
            SelectBtn.onClick.AddListener(OnSelectButton);
            WeaponIcon = SelectBtn.transform.GetChild(0).GetComponent<Image>();

            if (info != null)
            {
                Info = info;
                // The bundle and asset names are both built from Info.Weapon.
                WeaponIcon.sprite = Battle.BattleUtility.LoadAsset<Sprite>("Weapons/weapon_" + Info.Weapon,
                   "icon_" + Info.Weapon);
            }
            else
            {
                Hide();
            }
        }

        public void Show()
        {
            Root.gameObject.SetActive(true);
        }

        public void Hide()
        {
            Root.gameObject.SetActive(false);
        }

        void OnSelectButton()
        {
            // Hidden empty slots carry no info, so a click on one does nothing.
            if (Info != null)
            {
                GameDataMgr.Ins.PlayerInfo.UseWeapon = Info.Weapon;
                WeaponMgr.Ins.SwitchWeapon(Info.Weapon);
                // Closes the panel held by the TrainingUIMgr singleton rather than this item's own
                // root.
                TrainingUIMgr.Ins.TrainingSelectWeaponUI.HideWeapons();
            }
        }
    }
}
