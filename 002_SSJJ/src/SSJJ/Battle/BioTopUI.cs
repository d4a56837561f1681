/*
 * Chooses which title badges float over a player's head in the Bio modes. UpdatePlayerTitle
 * resolves the player's character id, then asks check whether each badge applies and passes the
 * answer, with an optional text style, to UpdateImageUIWithName. check compares the shown player
 * (entity) with the local viewer (myEntity), and special roles taken from Career win over the
 * ranked titles. Calling check also writes the base's totalTitleCount and titleIndex.
 */
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;

namespace SSJJ.Battle
{
    public class BioTopUI : BaseTopUI
    {
        // 称号
        public TextAttribute attr_ace_bio = new TextAttribute( 20, 156, FontStyle.Bold, new BaseAttribute[]{
            new GradientAttr( new Color().ConvetFromHtml( "#ffe281" ), new Color().ConvetFromHtml( "#f01111" ) ),
            new OutLineAttr( new Color().ConvetFromHtml( "#000000" ) )
        } );
        public TextAttribute attr_2nd_bio = new TextAttribute( 20, 187, FontStyle.Bold, new BaseAttribute[]{
            new GradientAttr( new Color().ConvetFromHtml( "#9afc8d" ), new Color().ConvetFromHtml( "#20c40a" ) ),
            new OutLineAttr( new Color().ConvetFromHtml( "#000000" ) )
        } );
        public TextAttribute attr_3rd_bio = new TextAttribute( 18, 190, FontStyle.Bold, new BaseAttribute[]{
            new GradientAttr( new Color().ConvetFromHtml( "#93ffff" ), new Color().ConvetFromHtml( "#07a2b5" ) ),
            new OutLineAttr( new Color().ConvetFromHtml( "#000000" ) )
        } );
        /// <summary>
        /// The three role styles (mother, queen, hero) add a shadow on top of the gradient and
        /// outline used by the rank styles.
        /// </summary>
        public TextAttribute attr_mother = new TextAttribute( 16, 154, FontStyle.Bold, new BaseAttribute[]{
            new GradientAttr( new Color().ConvetFromHtml( "#f4ffd0ff" ), new Color().ConvetFromHtml( "#fda128ff" ) ),
            new OutLineAttr( new Color().ConvetFromHtml( "#000000" ) ),
            new ShadowAttr( new Color().ConvetFromHtml( "#000000" ) )
        } );
        public TextAttribute attr_queen = new TextAttribute( 16, 230, FontStyle.Bold, new BaseAttribute[]{
            new GradientAttr( new Color().ConvetFromHtml( "#f7aeefff" ), new Color().ConvetFromHtml( "#e44edbff" ) ),
            new OutLineAttr( new Color().ConvetFromHtml( "#000000" ) ),
            new ShadowAttr( new Color().ConvetFromHtml( "#000000" ) )
        } );
        public TextAttribute attr_hero = new TextAttribute( 16, 145, FontStyle.Bold, new BaseAttribute[]{
            new GradientAttr( new Color().ConvetFromHtml( "#ffffffff" ), new Color().ConvetFromHtml( "#5d87b6ff" ) ),
            new OutLineAttr( new Color().ConvetFromHtml( "#000000" ) ),
            new ShadowAttr( new Color().ConvetFromHtml( "#000000" ) )
        } );

        public override void UpdatePlayerTitle()
        {
            base.UpdatePlayerTitle();
            var TitleList = BattleGameManager.Instance.PlayerInfoList;
            // When the lookup returns 0, the entity's own CharacterID is used as the key instead.
            long cid = TitleList.getCidFromId(entity.ID);
            if (cid == 0)
                cid = entity.CharacterID;

            UpdateImageUIWithName("ACE_BIO_TITLE", false, TitleList, check("ACE_BIO_TITLE", TitleList, cid), attr_ace_bio);
            UpdateImageUIWithName("2ND_BIO_TITLE", false, TitleList, check("2ND_BIO_TITLE", TitleList, cid), attr_2nd_bio);
            UpdateImageUIWithName("3RD_BIO_TITLE", false, TitleList, check("3RD_BIO_TITLE", TitleList, cid), attr_3rd_bio);
            UpdateImageUIWithName("KDKing_TITLE", false, TitleList, check("KDKing_TITLE", TitleList, cid));
            UpdateImageUIWithName("MVP_TITLE", false, TitleList, check("MVP_TITLE", TitleList, cid));
            // The Antidote badge is drawn only when RaceType equals 14; in other race types check
            // is never called for it.
            if (BattleGameManager.Instance.RaceType == 14)
            {
                UpdateImageUIWithName("Antidote_TITLE", true, TitleList, check("Antidote_TITLE", TitleList, cid), null, 80f, 100f, 1200f, 6000f, -1f, false, TextAnchor.LowerCenter, 3);
            }
            UpdateImageUIWithName("mother", true, TitleList, check("mother", TitleList, cid), attr_mother);
            UpdateImageUIWithName("queen", true, TitleList, check("queen", TitleList, cid), attr_queen);
            UpdateImageUIWithName("hero", true, TitleList, check("hero", TitleList, cid), attr_hero);
            UpdateImageUIWithName("arrow", true, TitleList, check("arrow", TitleList, cid), null, 80f, 100f, 1200f, 6000f, -1f);
        }

        /// <summary>
        /// Returns whether badge uiName should show for entity, and unknown names return false.
        /// Every call runs the special-title block, so any call for a player with a special role
        /// sets totalTitleCount and titleIndex to 1, whatever uiName is.
        /// </summary>
        public bool check(string uiName, PlayerInfoListModel info, long cid)
        {
            // A Career of "death" is what marks the mother title here.
            bool isMother = entity.Career == "death";
            bool isQueen = entity.Career == "queen";
            bool isHero = PlayerCareerConstant.isHero(entity.Career);
            bool hasSpecialTitle = isHero || isMother || isQueen;
            // The arrow depends on both careers: either the viewer is an empress and the target is
            // humanity, or the viewer is a hero and the target is Doun.
            bool showArrow = (PlayerCareerConstant.isEmpress(myEntity.Career) && PlayerCareerConstant.isHumanity(entity.Career))
                || (PlayerCareerConstant.isHero(myEntity.Career) && PlayerCareerConstant.isDoun(entity.Career));

            if (hasSpecialTitle)
            {
                // This is set before the switch, so it happens even when the badge being checked
                // turns out false.
                totalTitleCount = 1;
                titleIndex = 1;
            }

            switch (uiName)
            {
                case "ACE_BIO_TITLE":
                    // Ranked titles need the rank flag and a teammate, and any special role
                    // suppresses them. For example, an ace teammate whose Career is "queen" gets
                    // false here and true for "queen".
                    if (info.getAce1(cid) && entity.Team == myEntity.Team)
                    {
                        return !hasSpecialTitle;
                    }
                    break;
                case "2ND_BIO_TITLE":
                    if (info.getAce2(cid) && entity.Team == myEntity.Team)
                    {
                        return !hasSpecialTitle;
                    }
                    break;
                case "3RD_BIO_TITLE":
                    if (info.getAce3(cid) && entity.Team == myEntity.Team)
                    {
                        return !hasSpecialTitle;
                    }
                    break;
                case "KDKing_TITLE":
                    if (info.getKD(cid) && entity.Team == myEntity.Team)
                    {
                        return !hasSpecialTitle;
                    }
                    break;
                case "MVP_TITLE":
                    if (info.getMvp(cid) && entity.Team == myEntity.Team)
                    {
                        return !hasSpecialTitle;
                    }
                    break;
                case "Antidote_TITLE":
                    // Reads only bit 27 of PlayerStateFlag; team and role are not checked.
                    return (entity.PlayerStateFlag & (1 << 27)) != 0;
                case "mother":
                    return isMother;
                case "queen":
                    return isQueen;
                case "hero":
                    return isHero;
                case "arrow":
                    // A dead target never gets the arrow, even when the careers match.
                    if (showArrow)
                    {
                        return !entity.IsDead;
                    }
                    break;
            }
            return false;
        }
    }
}
