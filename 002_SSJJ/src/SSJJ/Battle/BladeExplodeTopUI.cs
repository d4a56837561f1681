/*
 * Adds an arrow and a favor badge with its count on top of the explode-mode titles.
 * UpdatePlayerTitle runs the ExplodeTopUI pass first, then forces totalTitleCount and titleIndex
 * to 1 and draws its three elements. It uses this class's three-argument check, an overload that
 * sits beside the base's five-argument one.
 */
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public class BladeExplodeTopUI : ExplodeTopUI
    {
        public override void UpdatePlayerTitle()
        {
            base.UpdatePlayerTitle();
            var TitleList = BattleGameManager.Instance.PlayerInfoList;
            long cid = TitleList.getCidFromId(entity.ID);
            if (cid == 0)
            cid = entity.CharacterID;

            totalTitleCount = 1;
            titleIndex = 1;
            UpdateImageUIWithName("arrow", false, TitleList, check("arrow", TitleList, cid), null, (float)110, (float)130, 1200, 6000, 0f,true);
            UpdateImageUIWithName("favor", false, TitleList, check("favor", TitleList, cid), null, (float)50, (float)50, 1200, 6000, (float)40,false,TextAnchor.MiddleLeft);
            
            // 动态加载情况改变大小
            Image favorImage = GetWorldUIComponent("favor") as Image;
            const float favorSize = 32f;
            // sizeDelta is written only when the width differs, so a freshly loaded favor image is
            // snapped to 32 by 32 once.
            if (favorImage != null && favorImage.rectTransform.sizeDelta.x != favorSize)
            {
                favorImage.rectTransform.sizeDelta = new Vector2(favorSize, favorSize);
            }

            UpdateTextUIWithName("favornum", TitleList.getFavor(cid).ToString(), false, TitleList, check("favornum", TitleList, cid),
                new Vector2(0, 0.5f), Color.white, TextAnchor.MiddleLeft, 50, 50, 1200, 6000, 50);
        }


        public bool check(string uiName,  PlayerInfoListModel info, long cid)
        {
            switch (uiName)
            {
                case "arrow":
                    // Shift binds tighter than &, so this tests bit 19 of PlayerStateFlag; the
                    // arrow shows only for dead teammates with that bit set.
                    if (entity.IsDead && (entity.PlayerStateFlag & 1 << 19) > 0)
                    {
                        return entity.Team == myEntity.Team;
                    }
                    break;
                case "favor":
                case "favornum":
                    // The icon and the number share one rule: a favor count above 0 on a teammate.
                    if (info.getFavor(cid) > 0)
                    {
                        return entity.Team == myEntity.Team;
                    }
                    break;
            }
            return false;
        }

    }
}
