/*
 * Drives the in-battle bag (loadout) panel. ShowBagPanel clones a hidden template row for each bag
 * in the local player's first bag list, fills the row's weapon slots and highlights the current
 * bag; HideBagPanel destroys those clones. Awake must run first, since it finds every referenced
 * object by name and wires the close and scroll buttons. Tapping a row raises one of four public
 * flags and closes the panel; both that path and the close button give back the player control
 * that ShowBagPanel took away. While the panel is shown, Update toggles the scroll arrows from the
 * content's vertical position, and the arrow handlers move that position in 50-unit steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.UI;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using Loader;
using SSJJ.Utility;

namespace SSJJ.Battle
{
    public class BagUI : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it points at the most recently awakened instance and is null before any
        /// Awake runs.
        /// </summary>
        public static BagUI Ins;
        public GameObject BuyWeapon;
        public RectTransform BagContent;
        public GameObject BagItem;
        public Button CloseBagBtn, BagUp, BagDown;
        public Image BagSelect;

        /// <summary>
        /// Visible height of the scroll area in content units; scrolling is possible only when the
        /// rows are taller than this.
        /// </summary>
        const float ViewHeight = 495;
        /// <summary>
        /// Row clones created by ShowBagPanel; they pile up here until HideBagPanel destroys them
        /// and clears the list.
        /// </summary>
        List<GameObject> bagList = new List<GameObject>();
        float bagContentsHeight = 0;
        /// <summary>
        /// Scroll offset that OnBagUp and OnBagDown keep within 0 to bagContentsHeight -
        /// ViewHeight; it is not reset when the panel is reopened.
        /// </summary>
        float currentY = 0;
        /// <summary>
        /// Distance moved by one press of an arrow button.
        /// </summary>
        float step = 50;

        /// <summary>
        /// Each flag is raised by SetTouchState when the matching bag row is tapped; nothing in
        /// this class clears them.
        /// </summary>
        public bool IsTouchBag1, IsTouchBag2, IsTouchBag3, IsTouchBag4;

        void Awake()
        {
            Ins = this;
            BuyWeapon = ObjectUtility.FindObject("BuyWeapon");
            BagContent = ObjectUtility.FindObject("BagContent").GetComponent<RectTransform>();
            BagItem = ObjectUtility.FindObject("BagItem");
            // Closing by button restores player control before tearing the rows down, undoing what
            // ShowBagPanel disabled.
            CloseBagBtn = UIUtility.FindButton("CloseBagBtn", () =>
            {
                ControlManager.Instance.ControlEnabled = true;
                HideBagPanel();
            });
            BagUp = UIUtility.FindButton("BagUp", OnBagUp);
            BagDown = UIUtility.FindButton("BagDown", OnBagDown);
            BagSelect = UIUtility.FindImage("BagSelect");

            // The template row stays inactive so that only its clones show; ShowBagPanel activates
            // each clone itself.
            BuyWeapon.SetActive(false);
            BagItem.SetActive(false);
        }

        void Update()
        {
            // A dead local player forces the panel closed every frame, but player control is not
            // re-enabled on this path.
            if (MyPlayerManager.Instance.MyEntity != null && MyPlayerManager.Instance.MyEntity.IsDead)
            {
                HideBagPanel();
            }

            if (isShow)
            {
                // The up arrow hides when the content is within 10 units of the top.
                if (BagContent.localPosition.y < 10f)
                {
                    BagUp.gameObject.SetActive(false);
                }
                else
                {
                    BagUp.gameObject.SetActive(true);
                }

                // The down arrow hides near the bottom: with 4 bags the limit is 4 * 160 - 495 -
                // 10 = 135, and OnBagDown can reach 145, so the arrow disappears at the last step.
                if (MyPlayerManager.Instance.FirstBagList != null && BagContent.localPosition.y >= MyPlayerManager.Instance.FirstBagList.Bags.Count * 160 - ViewHeight - 10f)
                {
                    BagDown.gameObject.SetActive(false);
                }
                else
                {
                    BagDown.gameObject.SetActive(true);
                }
            }
        }

        bool isShow = false;
        /// <summary>
        /// Does nothing without a first bag list, or when a local entity exists whose career is not
        /// a human one; a null entity is allowed through.
        /// </summary>
        public void ShowBagPanel()
        {
            if (MyPlayerManager.Instance.FirstBagList == null)
                return;

            if (MyPlayerManager.Instance.MyEntity != null && !PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career))
                return;

            isShow = true;
            ControlManager.Instance.ControlEnabled = false;

            PlayerBagList playerBagList = MyPlayerManager.Instance.FirstBagList;
            // Each bag row takes 160 units, so 3 bags give 480, which is below ViewHeight and
            // leaves the arrow handlers inactive.
            bagContentsHeight = 160 * playerBagList.Bags.Count;
            BagContent.GetComponent<RectTransform>().sizeDelta = new Vector2(-60, bagContentsHeight);
            foreach (KeyValuePair<int, PlayerBag> bag in playerBagList.Bags)
            {
                int id = bag.Key;
                GameObject bagitem = Instantiate(BagItem);
                bagList.Add(bagitem);
                bagitem.transform.SetParent(BagContent);
                bagitem.transform.localScale = Vector3.one;
                bagitem.transform.localPosition = new Vector3(bagitem.transform.localPosition.x, bagitem.transform.localPosition.y, 0);
                // The name carries the bag id so that ShowSelectBg can find this row again by
                // name.
                bagitem.name = "BagItem" + id;
                bagitem.transform.Find("BagNum").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "BagNum" + id, null);
                // The id is copied into a per-iteration local above, so each listener reports its
                // own bag id.
                bagitem.GetComponent<Button>().onClick.AddListener(() => { 
                    SetTouchState(id);

                    ControlManager.Instance.ControlEnabled = true;
                    HideBagPanel();
                });

                for (var i = 1; i < 4; i++)
                {
                    SetBag(bagitem.transform, bag.Value);
                }
                bagitem.SetActive(true);
            }

            // Runs after every row exists, because the highlight is placed by looking the row up
            // by name.
            ShowSelectBg(MyPlayerManager.Instance.CurrentBag.BagID);
            BuyWeapon.SetActive(true);
        }

        /// <summary>
        /// Ids outside 1 to 4 raise no flag.
        /// </summary>
        public void SetTouchState(int id)
        {
            switch (id)
            {
                case 1:
                    IsTouchBag1 = true;
                    break;
                case 2:
                    IsTouchBag2 = true;
                    break;
                case 3:
                    IsTouchBag3 = true;
                    break;
                case 4:
                    IsTouchBag4 = true;
                    break;
            }
        }

        /// <summary>
        /// If no row carries that id, the highlight stays where it was.
        /// </summary>
        void ShowSelectBg(int index)
        {
            Transform temp = BagContent.FindChild("BagItem" + index);
            if (temp == null) return;

            // The highlight becomes a child of the row so it sits centred on it and follows it
            // while scrolling.
            BagSelect.transform.SetParent(temp);
            BagSelect.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Fills up to three weapon slots from the bag's weapons 1 to 3; an empty slot keeps the
        /// template's look.
        /// </summary>
        void SetBag(Transform trans, PlayerBag bag)
        {
            for (int i = 1; i < 4; i++)
            {
                BaseWeapon weapon = bag.GetWeapon(i);
                switch(i)
                {
                    case 1:
                        if (weapon != null)
                        {
                            Transform firstT = trans.transform.Find("FirstWeapon");
                            SetWeapon(firstT, weapon.WeaponName);
                        }
                        break;
                    case 2:
                        if (weapon != null)
                        {
                            Transform secondT = trans.transform.Find("SecondWeapon");
                            SetWeapon(secondT, weapon.WeaponName);
                        }
                        break;
                    case 3:
                        if (weapon != null)
                        {
                            // For these third-slot weapon names the method returns without filling
                            // the third slot; being the last slot, nothing else is skipped.
                            if (weapon.WeaponName == "doun" || weapon.WeaponName == "phantom" || weapon.WeaponName == "petrified"
                                || weapon.WeaponName == "twine" || weapon.WeaponName == "botweapon")
                            {
                                return;
                            }
                            Transform thirdT = trans.transform.Find("ThirdWeapon");
                            SetWeapon(thirdT, weapon.WeaponName);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Expects the slot to contain children named WeaponNameText and WeaponIcon.
        /// </summary>
        void SetWeapon(Transform trans, string name)
        {
            Text weaponname = trans.Find("WeaponNameText").GetComponent<Text>();
            Image weaponicon = trans.Find("WeaponIcon").GetComponent<Image>();
            weaponname.gameObject.SetColorName(name);
            // The icon sprite is loaded from the weapon's own bundle by a coroutine on this
            // component, so it may arrive after this method returns.
            StartCoroutine(weaponicon.LoadSprite("Weapons/weapon_" + name, "icon_" + name));
            weaponicon.SetNativeSize();
            weaponname.enabled = true;
            weaponicon.enabled = true;
        }

        /// <summary>
        /// Player control is not touched here; the close button and row taps restore it before
        /// calling this.
        /// </summary>
        public void HideBagPanel()
        {
            isShow = false;
            // Moves the highlight back under the content before the rows are destroyed; otherwise
            // it would be destroyed along with the row it was parented to.
            BagSelect.transform.SetParent(BagContent);
            BuyWeapon.SetActive(false);
            foreach (var temp in bagList)
            {
                GameObject.Destroy(temp);
            }
            bagList.Clear();
        }

        /// <summary>
        /// Scrolls toward the top by one step, and only when the rows are taller than the view.
        /// </summary>
        void OnBagUp()
        {
            if (bagContentsHeight > ViewHeight)
            {
                currentY -= step;

                // With 4 bags the range is 0 to 640 - 495 = 145, so pressing up from 145 gives 95
                // and from 30 gives 0.
                currentY = Mathf.Clamp(currentY, 0, bagContentsHeight - ViewHeight);

                Vector3 localPos = BagContent.GetComponent<RectTransform>().localPosition;

                BagContent.GetComponent<RectTransform>().localPosition = new Vector3(localPos.x, currentY, localPos.z);
            }
        }

        void OnBagDown()
        {
            if (bagContentsHeight > ViewHeight)
            {
                currentY += step;

                currentY = Mathf.Clamp(currentY, 0, bagContentsHeight - ViewHeight);

                Vector3 localPos = BagContent.GetComponent<RectTransform>().localPosition;

                BagContent.GetComponent<RectTransform>().localPosition = new Vector3(localPos.x, currentY, localPos.z);
            }
        }
    }
}
