/*
 * Chooses the head badges for explode modes. UpdatePlayerTitle works out whether the shown player
 * is a teammate carrying C4 and, in ghost-explode races, whether that makes them the ghost king.
 * It then asks check about each badge and passes the result to UpdateImageUIWithName. A teammate
 * carrying C4 also raises an UpdateC4Position event with their position, and the ghost king badge
 * takes precedence over the ranked titles.
 */
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;

namespace SSJJ.Battle
{
    public class ExplodeTopUI : BaseTopUI
    {
        // 称号
        public TextAttribute attr_ghostking		   = new TextAttribute( 14, 209, FontStyle.Bold, new BaseAttribute[]{ 
            new GradientAttr( new Color().ConvetFromHtml( "#FDA437FF" ), new Color().ConvetFromHtml( "#FD340FFF" ) ), 
            new OutLineAttr( new Color().ConvetFromHtml( "#000000C4" ) ) 
        } );
        /// <summary>
        /// Both styles combine a gradient with an outline, and the terminator style adds a shadow.
        /// </summary>
        public TextAttribute attr_ghostTerminator  = new TextAttribute( 16, 227, FontStyle.Bold, new BaseAttribute[]{ 
            new GradientAttr( new Color().ConvetFromHtml( "#f5f7fe" ), new Color().ConvetFromHtml( "#436adf" ) ) , 
            new OutLineAttr( new Color().ConvetFromHtml( "#000000" ) ),
            new ShadowAttr( new Color().ConvetFromHtml( "#000000" ) ), 
        } );

        public override void UpdatePlayerTitle()
        {
            base.UpdatePlayerTitle();
            var TitleList = BattleGameManager.Instance.PlayerInfoList;
            long cid = TitleList.getCidFromId(entity.ID);
            if (cid == 0)
                cid = entity.CharacterID;
            // Carrying C4 counts only for teammates, so every C4-related badge and the position
            // event below are limited to the viewer's team.
            bool hasC4 = entity.Team == myEntity.Team && TitleList.getHasC4(cid);
            bool isGhostKing = Rule.isGhostExpode(BattleGameManager.Instance.RaceType) && hasC4;
			
            // Only the ghost king forces totalTitleCount and titleIndex to 1; an ordinary C4
            // carrier does not.
            if (isGhostKing) {
                totalTitleCount = 1;
                titleIndex = 1;
            }
            if (hasC4)
            {
                // The position comes from SnapshotManager and is copied field by field into a
                // Vector3D for the event.
                Vector3 pos = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);
                EventManager.Instance.RaiseEvent("UpdateC4Position", new Model.Vector3D(pos.x, pos.y, pos.z));
            }
            // Ghost-explode races show ghostking or ghostTerminator; other races show the plain C4
            // badge instead.
            if (Rule.isGhostExpode(BattleGameManager.Instance.RaceType))
            {
                UpdateImageUIWithName("ghostking", false, TitleList, check("ghostking", isGhostKing, hasC4, TitleList, cid), attr_ghostking);
                UpdateImageUIWithName("ghostTerminator", false, TitleList, check("ghostTerminator", isGhostKing, hasC4, TitleList, cid), attr_ghostTerminator);
            }
            else
            {
                UpdateImageUIWithName("C4", false, TitleList, check("C4", isGhostKing, hasC4, TitleList, cid));
            }

            UpdateImageUIWithName("ACE_TITLE", false, TitleList, check("ACE_TITLE", isGhostKing, hasC4, TitleList, cid));
            UpdateImageUIWithName("2ND_TITLE", false, TitleList, check("2ND_TITLE", isGhostKing, hasC4, TitleList, cid));
            UpdateImageUIWithName("3RD_TITLE", false, TitleList, check("3RD_TITLE", isGhostKing, hasC4, TitleList, cid));
            UpdateImageUIWithName("KDKing_TITLE", false, TitleList, check("KDKing_TITLE", isGhostKing, hasC4, TitleList, cid));
            UpdateImageUIWithName("MVP_TITLE", false, TitleList, check("MVP_TITLE", isGhostKing, hasC4, TitleList, cid));
            // GoldHunter is drawn only in bounty races.
            if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType)) {
                UpdateImageUIWithName("GoldHunter", false, TitleList, check("GoldHunter", isGhostKing, hasC4, TitleList, cid));
            }
        }

        /// <summary>
        /// Returns whether badge uiName applies to entity, given the flags worked out by
        /// UpdatePlayerTitle; unknown names return false.
        /// </summary>
        public bool check(string uiName, bool isGhostKing, bool hasC4, PlayerInfoListModel info, long cid)
        {
            switch (uiName)
            {
                case "ghostking":
                    if (hasC4){
                        return entity.Team == myEntity.Team;
                    }
                    break;
                case "ghostTerminator":
                    // The terminator and ghost king badges exclude each other: a C4 carrier never
                    // gets the terminator badge.
                    if (!hasC4 && info.getTerminator(cid))
                    {
                        return entity.Team == myEntity.Team;
                    }
                    break;
                case "C4":
                    // There is no team test here, since hasC4 is already false for players on
                    // other teams.
                    return hasC4;
                case "ACE_TITLE":
                    // Ranked titles need the rank flag and a teammate. In a ghost-explode race,
                    // for example, an ace teammate carrying C4 gets false here. Outside ghost
                    // modes isGhostKing is false, so the ace badge shows next to C4.
                    if (info.getAce1(cid) && entity.Team == myEntity.Team)
                    {
                        return !isGhostKing;
                    }
                    break;
                case "2ND_TITLE":
                    if (info.getAce2(cid) && entity.Team == myEntity.Team)
                    {
                        return !isGhostKing;
                    }
                   break;
                case "3RD_TITLE":
                    if (info.getAce3(cid) && entity.Team == myEntity.Team)
                    {
                        return !isGhostKing;
                    }
                    break;
                case "KDKing_TITLE":
                    if (info.getKD(cid) && entity.Team == myEntity.Team)
                    {
                        return !isGhostKing;
                    }
                    break;
                case "MVP_TITLE":
                    if (info.getMvp(cid) && entity.Team == myEntity.Team)
                    {
                        return !isGhostKing;
                    }
                    break;
                case "GoldHunter":
                    if (info.getGoldHunter(cid))
                    {
                        return entity.Team == myEntity.Team;
                    }
                    break;
            }
            return false;
        }
    }
}
