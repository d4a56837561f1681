/*
 * Shows big-head mode overhead UI for one entity: a life bar for teammates, role labels for heroes
 * and kings, award titles and a target arrow. An entity is a hero when its career says so, and a
 * king when it is not a hero and is level 5 in the player list. UpdatePlayerTitle works out both
 * roles and picks a text style from the role and whether the entity shares the local player's
 * team. It then calls UpdateImageUIWithName once per named element, with visibility decided by
 * check. GeneratePlayerLifeBar creates the slider that UpdatePlayerLifeBar later looks up by name.
 */
using Loader;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public class BigHeadTopUI :BaseTopUI
    {
        /// <summary>
        /// Friend and enemy styles for the hero and king role labels; UpdatePlayerTitle picks one
        /// pair by role and team. These are single static instances, so any change to them reaches
        /// every BigHeadTopUI.
        /// </summary>
        public static BaseAttribute[] attrs_bigheadhero_friend = new BaseAttribute[]
        {
            new GradientAttr(default(Color).ConvetFromHtml("#ffffff"),default(Color).ConvetFromHtml("#ddffff")),
            new OutLineAttr(default(Color).ConvetFromHtml("#0d51c1"),1f),
        };
        public static BaseAttribute[] attrs_bigheadhero_enemy = new BaseAttribute[]
        {
            new GradientAttr(default(Color).ConvetFromHtml("#ffffff"),default(Color).ConvetFromHtml("#facefa")),
            new OutLineAttr(default(Color).ConvetFromHtml("#c80e00"),1f),
        };
        public static BaseAttribute[] attrs_bigheadking_friend = new BaseAttribute[]
        {
            new GradientAttr(default(Color).ConvetFromHtml("#ffffff"),default(Color).ConvetFromHtml("#18d1ff")),
            new OutLineAttr(default(Color).ConvetFromHtml("#000000"),2f),
        };
        public static BaseAttribute[] attrs_bigheadking_enemy = new BaseAttribute[]
        {
            new GradientAttr(default(Color).ConvetFromHtml("#ffffff"),default(Color).ConvetFromHtml("#ff4e18")),
            new OutLineAttr(default(Color).ConvetFromHtml("#000000"),2f),
        };

        /// <summary>
        /// Fixed styles passed to the three bighead_ labels in UpdatePlayerTitle; like the arrays
        /// above, one static instance is shared by all objects.
        /// </summary>
        public static TextAttribute attr_wet = new TextAttribute(
            16, 224, FontStyle.BoldAndItalic,
            new GradientAttr(default(Color).ConvetFromHtml("#16f3f9"), default(Color).ConvetFromHtml("#db0d48")),
            new OutLineAttr(default(Color).ConvetFromHtml("#000000"), 1f),
            new ShadowAttr(default(Color).ConvetFromHtml("#000000"), 2f)
        );

        public static TextAttribute attr_kbz = new TextAttribute(
            16, 221, FontStyle.Bold,
            new GradientAttr(default(Color).ConvetFromHtml("#f81100"), default(Color).ConvetFromHtml("#f7ed22")),
            new OutLineAttr(default(Color).ConvetFromHtml("#000000"), 1f),
            new ShadowAttr(default(Color).ConvetFromHtml("#000000"), 2f)
        );

        public static TextAttribute attr_bz = new TextAttribute(
            16, 220, FontStyle.BoldAndItalic,
            new GradientAttr(default(Color).ConvetFromHtml("#ffff5a"), default(Color).ConvetFromHtml("#ffa200")),
            new OutLineAttr(default(Color).ConvetFromHtml("#000000"), 1f),
            new ShadowAttr(default(Color).ConvetFromHtml("#000000"), 2f)
        );

        /// <summary>
        /// The life bar is refreshed only for entities on the local player's team; enemies get no
        /// LifeBar update here.
        /// </summary>
        public override void UpdatePlayerLifeBar()
        {
            base.UpdatePlayerLifeBar();
            if (myEntity.Team==entity.Team)
            {
                UpdateUIPosition("LifeBar", TopUIConstant.LIFEBARPOS, false, 1600, 3200 , 20, 40);
                // The as-cast yields null when the element is missing or not a Slider, and the
                // check below skips that case. GeneratePlayerLifeBar adds a slider only for
                // teammates other than the local player.
                Slider lifebarSlider = GetWorldUIComponent("LifeBar") as Slider;
                if (lifebarSlider != null)
                {
                    // Multiplying by 1f forces float division: HP 50 of MaxHP 200 gives 0.25
                    // instead of the integer result 0.
                    lifebarSlider.value = entity.HP * 1f / entity.MaxHP;
                }
            }
          
        }

        public override void UpdatePlayerTitle()
        {
            base.UpdatePlayerTitle();
            PlayerInfoListModel PlayerInfoList = BattleGameManager.Instance.PlayerInfoList;

            // Stays null when the entity has neither role; the role labels built with it below are
            // then hidden by check.
            BaseAttribute[] attrs = null;
            // A zero cid from the player list falls back to the entity's CharacterID, and that cid
            // feeds every getter called in check.
            long cid = PlayerInfoList.getCidFromId(entity.ID);
            if (cid == 0)
                cid = entity.CharacterID;
            bool isBigHeadHero = PlayerCareerConstant.isHero(entity.Career);
            // The king test excludes heroes, so at most one of the two flags is true.
            bool isBigHeadKing = !PlayerCareerConstant.isHero(entity.Career) && PlayerInfoList.getLv(cid) == 5;
            // The break makes this loop run at most once, so it acts as an if. Each role branch
            // forces a single title at index 1 and picks the friend or enemy style by team.
            while (isBigHeadHero)
            {
                totalTitleCount = 1;
                titleIndex = 1;

                if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                {
                    attrs =  BigHeadTopUI.attrs_bigheadhero_friend;
                }
                else
                {
                    attrs = BigHeadTopUI.attrs_bigheadhero_enemy;
                }

                break;
            }
            while (isBigHeadKing)
            {
                totalTitleCount = 1;
                titleIndex = 1;
                if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                {
                    attrs = BigHeadTopUI.attrs_bigheadking_friend;
                }
                else
                {
                    attrs = BigHeadTopUI.attrs_bigheadking_enemy;
                }
                break;
            }

            // Each element's visibility comes from check, using the same role flags and cid. The
            // bighead_ labels use the static styles, and the award titles pass no style.
            this.UpdateImageUIWithName("bighead_wet", false, PlayerInfoList,check(isBigHeadHero, isBigHeadKing, "bighead_wet", PlayerInfoList, cid), BigHeadTopUI.attr_wet, 80, 100, 1200, 6000);
            this.UpdateImageUIWithName("bighead_kbz", false, PlayerInfoList, check(isBigHeadHero, isBigHeadKing, "bighead_kbz", PlayerInfoList, cid), BigHeadTopUI.attr_kbz, 80, 100, 1200, 6000);
            this.UpdateImageUIWithName("bighead_bz", false, PlayerInfoList, check(isBigHeadHero, isBigHeadKing, "bighead_bz", PlayerInfoList, cid), BigHeadTopUI.attr_bz, 80, 100, 1200, 6000);

            this.UpdateImageUIWithName("ACE_TITLE", false, PlayerInfoList, check(isBigHeadHero, isBigHeadKing, "ACE_TITLE", PlayerInfoList,cid), null, 80, 100, 1200, 6000);
            this.UpdateImageUIWithName("2ND_TITLE", false, PlayerInfoList,check(isBigHeadHero, isBigHeadKing, "2ND_TITLE", PlayerInfoList,cid), null, 80, 100, 1200, 6000);
            this.UpdateImageUIWithName("3RD_TITLE", false, PlayerInfoList,check(isBigHeadHero, isBigHeadKing, "3RD_TITLE", PlayerInfoList,cid), null, 80, 100, 1200, 6000);
            this.UpdateImageUIWithName("KDKing_TITLE", false, PlayerInfoList,check(isBigHeadHero, isBigHeadKing, "KDKing_TITLE", PlayerInfoList,cid), null, 80, 100, 1200, 6000);
            this.UpdateImageUIWithName("MVP_TITLE", false, PlayerInfoList,check(isBigHeadHero, isBigHeadKing, "MVP_TITLE", PlayerInfoList,cid), null, 80, 100, 1200, 6000);
            // The role labels build a new TextAttribute on every call from the team-dependent
            // attrs chosen above.
            this.UpdateImageUIWithName("bigheadhero_police", true, PlayerInfoList,check(isBigHeadHero, isBigHeadKing, "bigheadhero_police", PlayerInfoList,cid), new TextAttribute(14, 44, FontStyle.BoldAndItalic, attrs), 80, 100, 1200, 6000);
            this.UpdateImageUIWithName("bigheadking_police", true, PlayerInfoList, check(isBigHeadHero, isBigHeadKing, "bigheadking_police", PlayerInfoList, cid), new TextAttribute(14, 50, FontStyle.BoldAndItalic, attrs), 80, 100, 1200, 6000);

            this.UpdateImageUIWithName("arrow", true, PlayerInfoList, check(isBigHeadHero, isBigHeadKing, "arrow", PlayerInfoList, cid), null, 80, 100, 1200, 6000, -1.0f);

        }

        /// <summary>
        /// Decides per element name whether it is shown. Award elements are hidden for heroes,
        /// kings and enemies, and role labels follow their own flag. Any name not listed returns
        /// false.
        /// </summary>
        public  bool check(bool isBigHeadHero,bool isBigHeadKing, string uiName, PlayerInfoListModel info, long cid) {
            switch (uiName)
            {
                case "bighead_wet":
                    // Written differently from the award cases below but with the same gate: a
                    // teammate that holds neither role.
                    return (entity.Team == myEntity.Team && !isBigHeadKing && !isBigHeadHero) ? info.getWet(cid) : false;
                case "bighead_kbz":
                    return (isBigHeadHero || isBigHeadKing || entity.Team != myEntity.Team) ? false : info.getKillBigheadKing(cid);
                case "bighead_bz":
                    return (isBigHeadHero || isBigHeadKing || entity.Team != myEntity.Team) ? false : info.getBigheadKing(cid);
                case "ACE_TITLE":
                    return (isBigHeadHero || isBigHeadKing || entity.Team != myEntity.Team) ? false : info.getAce1(cid);
                case "2ND_TITLE":
                    return (isBigHeadHero || isBigHeadKing || entity.Team != myEntity.Team) ? false : info.getAce2(cid);
                case "3RD_TITLE":
                    return (isBigHeadHero || isBigHeadKing || entity.Team != myEntity.Team) ? false : info.getAce3(cid);
                case "KDKing_TITLE":
                    return (isBigHeadHero || isBigHeadKing || entity.Team != myEntity.Team) ? false : info.getKD(cid);
                case "MVP_TITLE":
                    return (isBigHeadHero || isBigHeadKing || entity.Team != myEntity.Team) ? false : info.getMvp(cid);
                case "bigheadhero_police":
                    return isBigHeadHero;
                case "bigheadking_police":
                    return isBigHeadKing;
                case "arrow":
                    // Example: a local hero looking at a living enemy with a non-hero career gives
                    // true; once that enemy is dead, or if it is a hero, it gives false.
                    return (PlayerCareerConstant.isHero(myEntity.Career) && myEntity.Team != entity.Team && !entity.IsDead) ? !PlayerCareerConstant.isHero(entity.Career) : false;
            }
            return false;
        }

        public override void GeneratePlayerLifeBar()
        {
            base.GeneratePlayerLifeBar();
            // Both conditions must hold, so enemies and the local player's own entity get no
            // LifeBar slider.
            if (myEntity.Team==entity.Team&&myEntity.CharacterID!=entity.CharacterID)
            {
                Slider lifebarSlider = PlayerTopUIManager.AddUISlider("LifeBar", false);
                AddWorldUI(lifebarSlider.GetComponent<RectTransform>());
            }
        }
    }
}
