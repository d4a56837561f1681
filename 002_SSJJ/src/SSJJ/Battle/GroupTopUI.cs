/*
 * Decides which award titles appear above a player's head: ace, second, third, kill-death king and
 * MVP. UpdatePlayerTitle works out the player's cid and, for each title, passes check's result to
 * the base class's UpdateImageUIWithName.
 */
using System.Linq.Expressions;
using Loader;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public class GroupTopUI : BaseTopUI
    {
        #region TitleAndNote

        public override void UpdatePlayerTitle()
        {
            base.UpdatePlayerTitle();

            PlayerInfoListModel info = BattleGameManager.Instance.PlayerInfoList;
            {
                long cid = info.getCidFromId(entity.ID);
                // When getCidFromId returns 0 for the entity's ID, the entity's own CharacterID is
                // used instead.
                if (cid == 0) cid = entity.CharacterID;
                UpdateImageUIWithName("ACE_TITLE", false, info, check("ACE_TITLE", info, cid), null, 80, 100, 1200, 6000);
                UpdateImageUIWithName("2ND_TITLE", false, info, check("2ND_TITLE", info, cid), null, 80, 100, 1200, 6000);
                UpdateImageUIWithName("3RD_TITLE", false, info, check("3RD_TITLE", info, cid), null, 80, 100, 1200, 6000);
                UpdateImageUIWithName("KDKing_TITLE", false, info, check("KDKing_TITLE", info, cid), null, 80, 100, 1200, 6000);
                UpdateImageUIWithName("MVP_TITLE", false, info, check("MVP_TITLE", info, cid), null, 80, 100, 1200, 6000);
            }
        }

        private bool check(string uiName, PlayerInfoListModel info, long cid)
        {
            // A title shows only when the info model grants it to this cid and the entity is on
            // the same team as myEntity; an unknown name returns false.
            switch (uiName)
            {
                case "ACE_TITLE":
                    return info.getAce1(cid) && entity.Team == myEntity.Team;
                case "2ND_TITLE":
                    return info.getAce2(cid) && entity.Team == myEntity.Team;
                case "3RD_TITLE":
                    return info.getAce3(cid) && entity.Team == myEntity.Team;
                case "KDKing_TITLE":
                    return info.getKD(cid) && entity.Team == myEntity.Team;
                case "MVP_TITLE":
                    return info.getMvp(cid) && entity.Team == myEntity.Team;
                default: return false;
            }
        }
        #endregion
    }
}
