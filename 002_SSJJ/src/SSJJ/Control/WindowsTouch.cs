/*
 * Tracks one touch or pointer and works out which UI element it landed on. BeginTouch stores the
 * position and raycasts once through the current EventSystem. It keeps the closest hit on the
 * "UITouch" layer and records IsTouchUI and TouchUIName. Update only moves the stored position and
 * never repeats the raycast, so the element found at touch start stays in place until the next
 * BeginTouch. Each boolean property then sorts the stored name by exact match, prefix or suffix.
 * TouchActiveUI and TouchStaticUI split UI hits by the ActiveUIName prefixes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SSJJ.Control
{
    public class WindowsTouch
    {
        /// <summary>
        /// True when the touched element's name ends with "PriorOne", e.g. "PagePriorOne". Here and
        /// in every check below, the &amp;&amp; stops first on IsTouchUI, so the name is only
        /// compared after a UI hit.
        /// </summary>
        public bool IsTouchPriorOne
        {
            get
            {
                return IsTouchUI && TouchUIName.EndsWith("PriorOne");
            }
        }
        public bool IsTouchLastOne
        {
            get
            {
                return IsTouchUI && TouchUIName.EndsWith("LastOne");
            }
        }
        /// <summary>
        /// Exact-name checks like this fail for a suffixed name such as "FirstWeaponBtn(1)", while
        /// the prefix checks further down would accept it.
        /// </summary>
        public bool IsTouchSelectFirstWepn
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("FirstWeaponBtn");
            }
        }
        public bool IsTouchSelectScdWepn
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("ScdWeaponBtn");
            }
        }
        public bool IsTouchSelectThirdWepn
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("ThirdWeaponBtn");
            }
        }
        public bool IsTouchGoodGame
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("GoodGame");
            }
        }
        /// <summary>
        /// Each of these four tests a different prefix, and a prefix also accepts longer names:
        /// "Doun10" passes the "Doun1" test.
        /// </summary>
        public bool IsTouchChangeDoun1
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("Doun1");
            }
        }
        public bool IsTouchChangeDoun2
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("Petrified2");
            }
        }
        public bool IsTouchChangeDoun3
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("Twine3");
            }
        }
        public bool IsTouchChangeDoun4
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("Phantom4");
            }
        }
        /// <summary>
        /// "WomanHero1" does not start with "Hero1", so these checks stay separate from the
        /// WomanHero ones below.
        /// </summary>
        public bool IsTouchChangeHero1
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("Hero1");
            }
        }
        public bool IsTouchChangeHero2
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("Hero2");
            }
        }
        public bool IsTouchChangeWomanHero1
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("WomanHero1");
            }
        }
        public bool IsTouchChangeWomanHero2
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("WomanHero2");
            }
        }
        public bool IsTouchSelectQueen1
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("SelectQueen1");
            }
        }
        public bool IsTouchSelectQueen2
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("SelectQueen2");
            }
        }
        public bool IsTouchSelectNearWeapon
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("SelectNearWeapon");
            }
        }
        public bool IsTouchSelectFarWeapon
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("SelectFarWeapon");
            }
        }
        public bool IsTouchPlaceC4
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("PlaceC4");
            }
        }
        /// <summary>
        /// The trailing underscore keeps this apart from the precise button: "FireButtonPrecise_A"
        /// does not start with "FireButton_", so only IsTouchPreciseFireButton accepts it.
        /// </summary>
        public bool IsTouchFireButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("FireButton_");
            }
        }
        /// <summary>
        /// Suffix match, so any name ending in "SizeButton", e.g. "TwoSizeButton", counts.
        /// </summary>
        public bool IsTouchTwoSizeButton
        {
            get
            {
                return IsTouchUI && TouchUIName.EndsWith("SizeButton");
            }
        }
        public bool IsTouchCloseFireBtn
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("CloseFire");
            }
        }
        public bool IsTouchPreciseFireButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("FireButtonPrecise_");
            }
        }
        public bool IsTouchSecondaryFireButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("SecondaryFireButton");
            }
        }
        /// <summary>
        /// Accepts either of two exact names for the same action. The skill and jump checks below
        /// work the same way.
        /// </summary>
        public bool IsTouchReloadButton
        {
            get
            {
                return IsTouchUI && (TouchUIName == "ReloadButton" || TouchUIName == "ButtonReload");
            }
        }
        public bool IsTouchPveReliveButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("PveReliveButton");
            }
        }
        public bool IsTouchSkillButton
        {
            get
            {
                return IsTouchUI && (TouchUIName == "SkillButton" || TouchUIName == "ButtonSkill");
            }
        }
        public bool IsTouchJumpButton
        {
            get
            {
                return IsTouchUI && (TouchUIName == "ButtonJump" || TouchUIName == "FlyButton");
            }
        }
        public bool IsTouchChangeWeaponButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("ChangeWeaponButton");
            }
        }
        public bool IsTouchSwitchBag
        {
            get
            {
                return IsTouchUI && TouchUIName == "ButtonBag";
            }
        }
        public bool IsTouchSwitchBagConfirm
        {
            get
            {
                return IsTouchUI && TouchUIName == "ButtonBagConfirm";
            }
        }
        public bool IsTouchSwitchWepn
        {
            get
            {
                return IsTouchUI && TouchUIName == "ButtonSwitch";
            }
        }
        public bool IsTouchBombButton
        {
            get
            {
                return IsTouchUI && TouchUIName == "ButtonBomb";
            }
        }
        public bool IsTouchSquatButton
        {
            get
            {
                return IsTouchUI && TouchUIName == "ButtonSquat";
            }
        }
        public bool IsTouchGrenadeButton
        {
            get
            {
                return IsTouchUI && TouchUIName == "ButtonGrenade";
            }
        }
        /// <summary>
        /// One result covers several names: the prefixes "ButtonHero", "ButtonQueen",
        /// "AntidoteSelect" and "EnergyCharge", and the exact names "ButtonDemolition",
        /// "ChangeGhost" and "ChangeMech". A caller cannot tell from this value which of them was
        /// touched.
        /// </summary>
        public bool IsTouchDemolitionButton
        {
            get
            {
                return IsTouchUI && (TouchUIName.StartsWith("ButtonHero") || TouchUIName == "ButtonDemolition"
                    || TouchUIName.StartsWith("ButtonQueen") || TouchUIName.StartsWith("AntidoteSelect")
                    || TouchUIName == "ChangeGhost" || TouchUIName.StartsWith("EnergyCharge")
                    || TouchUIName.Equals("ChangeMech"));
            }
        }
        public bool IsTouchRpkHeroSkillButton
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("RpkSkillBtn");
            }
        }
        public bool IsTouchSandanHeroSkillBtn
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("HeroWeaponPower");
            }
        }
        public bool IsTouchAddClipButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("PveAddClip");
            }
        }
        public bool IsTouchAddSkillButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("PveAddSkill");
            }
        }
        public bool IsTouchPveSkillButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("PveSkillButton");
            }
        }
        public bool IsTouchBayonetButton
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("BayonetButton");
            }
        }
        /// <summary>
        /// As with the fire buttons, "SecondaryKnifeButton_..." does not start with "KnifeButton_",
        /// so the two knife checks never both match one name.
        /// </summary>
        public bool IsTouchKnifeButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("KnifeButton_");
            }
        }
        public bool IsTouchSecondaryKnifeButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("SecondaryKnifeButton_");
            }
        }
        public bool IsTouchReliveButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("ButtonRelive");
            }
        }
        public bool IsTouchC4Button
        {
            get
            {
                return IsTouchUI && TouchUIName == "ButtonC4";
            }
        }
        /// <summary>
        /// Exact matches, so "Select10" does not count as "Select1".
        /// </summary>
        public bool IsTouchSltWepn1
        {
            get
            {
                return IsTouchUI && TouchUIName == "Select1";
            }
        }
        public bool IsTouchSltWepn2
        {
            get
            {
                return IsTouchUI && TouchUIName == "Select2";
            }
        }
        public bool IsTouchSltWepn3
        {
            get
            {
                return IsTouchUI && TouchUIName == "Select3";
            }
        }
        public bool IsTouchSltWepn4
        {
            get
            {
                return IsTouchUI && TouchUIName == "Select4";
            }
        }
        public bool IsTouchSltWepn5
        {
            get
            {
                return IsTouchUI && TouchUIName == "Select5";
            }
        }
        public bool IsTouchSltWepn6
        {
            get
            {
                return IsTouchUI && TouchUIName == "Select6";
            }
        }
        public bool IsTouchThrownButton
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("ThrowButton_SelectWeapon");
            }
        }
        public bool IsTouchThrownC4
        {
            get
            {
                return IsTouchUI && TouchUIName.Equals("ThrowButton_C4");
            }
        }
        /// <summary>
        /// True when a UI hit's name starts with any ActiveUIName entry. With the defaults,
        /// "FireButton_A" and "FireButtonPrecise_A" match the first entry. "SecondaryFireButton"
        /// needs the second entry, because it does not begin with "FireButton".
        /// </summary>
        public bool TouchActiveUI
        {
            get
            {
                if (IsTouchUI == false)
                {
                    return false;
                }
                foreach (string name in ActiveUIName)
                {
                    if (TouchUIName.StartsWith(name))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Public and mutable: replacing this array changes what TouchActiveUI and TouchStaticUI
        /// report on their next read.
        /// </summary>
        public string[] ActiveUIName = new string[] { "FireButton", "SecondaryFireButton" };

        /// <summary>
        /// True for a UI hit that TouchActiveUI rejects. Both are false when no UI element was hit.
        /// </summary>
        public bool TouchStaticUI
        {
            get
            {
                if (IsTouchUI == false)
                {
                    return false;
                }
                else
                {
                    return !TouchActiveUI;
                }
            }
        }
        /// <summary>
        /// Written only by checkTouchUI. A new instance reports no UI touch until BeginTouch runs.
        /// </summary>
        public bool IsTouchUI = false;
        public string TouchUIName = "";
        Vector3 beginPosition;
        /// <summary>
        /// Screen position that the raycast uses.
        /// </summary>
        Vector3 lastPosition;

        /// <summary>
        /// Set to true by every BeginTouch. Nothing else in this class reads or changes them.
        /// </summary>
        public bool FirstTouch = true;
        public bool Active = true;

        /// <summary>
        /// Call at touch start. It records the position, classifies the touched UI once, and then
        /// sets the flags.
        /// </summary>
        public void BeginTouch(Vector3 position)
        {
            beginPosition = position;
            // Must come before checkTouchUI, which reads lastPosition; otherwise the hit test
            // would use the previous touch's position.
            lastPosition = position;
            checkTouchUI();
            FirstTouch = true;
            Active = true;
        }

        public bool IsTouchTacticsSoundButton
        {
            get
            {
                return IsTouchUI && TouchUIName.StartsWith("TacticsSound");
            }
        }

        /// <summary>
        /// Only tracks movement. The UI found in BeginTouch is kept, so dragging off a button still
        /// reports that button.
        /// </summary>
        public void Update(Vector3 pos)
        {
            lastPosition = pos;
        }

        /// <summary>
        /// Raycasts all UI under lastPosition through EventSystem.current, which must exist in the
        /// scene, and keeps the closest hit on the "UITouch" layer.
        /// </summary>
        void checkTouchUI()
        {
            PointerEventData pointerData = new PointerEventData(EventSystem.current);
            pointerData.position = lastPosition;
            List<RaycastResult> resultList = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerData, resultList);
            // isfind lets the first matching hit be taken whatever its distance, because distance
            // starts at 0. A later hit replaces it only if it is closer: hits at 5 then 2 keep the
            // one at 2.
            bool isfind = false;
            GameObject g = null;
            float distance = 0;
            foreach (var d in resultList)
            {
                // Hits on other layers are ignored even when they are nearer.
                if (d.gameObject.layer == LayerMask.NameToLayer("UITouch"))
                {
                    if (!isfind || d.distance < distance)
                    {
                        isfind = true;
                        g = d.gameObject;
                        distance = d.distance;
                    }
                }
            }
            // With no matching hit the state is cleared, so results from an earlier touch don't
            // carry over.
            if (isfind)
            {
                IsTouchUI = true;
                TouchUIName = g.name;
            }
            else
            {
                IsTouchUI = false;
                TouchUIName = "";
            }
        }
    }
}
