/*
 * Draws the chicken-count badge and "xN" label over another player in the chicken-grab mode,
 * refreshed through the base class's player-title update. Whether the two elements go in world
 * space or the global layer is decided each call from the distance to the local player and the
 * chicken count.
 */
using UnityEngine;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Data;
using Loader;

namespace SSJJ.Battle
{
    /// <summary>
    /// 上部信息(抢鸡模式)
    /// </summary>
    public class RobChickenTopUI : BaseTopUI
    {
        /// <summary>
        /// 刷新玩家抬头显示
        /// </summary>
        public override void UpdatePlayerTitle()
        {
            base.UpdatePlayerTitle();
            PlayerInfoListModel playerInfoList = BattleGameManager.Instance.PlayerInfoList;
            Model.Entity.PlayerEntity player = MyPlayerManager.Instance.MyEntity;
            // The player being labelled is looked up in the current snapshot by the base class's
            // entity ID. The cast leaves target null when that entry is not a PlayerEntity, and
            // the null check below relies on that.
            Model.Entity.PlayerEntity target = SnapshotManager.Instance.NowSnapshot.Entities[entity.ID] as Model.Entity.PlayerEntity;
            int chickenNum = BattleGameManager.Instance.PlayerInfoList.getChickenNum(entity.CharacterID);
            //距离足够近并且鸡的数量不少于10，那么就在世界中显示
            bool isWorld = false;
            // Both positions are built with Z and Y swapped in the same way, so the distance
            // equals the one between the raw coordinates. The limit is 10*10*36 = 3600 units. The
            // world branch clears the world-space copies, and the other branch clears the global
            // copies.
            if (target != null && Vector3.Distance(new Vector3(player.X, player.Z, player.Y), new Vector3(target.X, target.Z, target.Y)) < 10 * 10 * 36f
                && chickenNum >= 10)
            {
                CleanPlayerWorldUIWithName("chicken_mvp");
                CleanPlayerWorldUIWithName("chickennum");
                isWorld = true;
            }
            else
            {
                CleanPlayerGlobleUIWithName("chicken_mvp");
                CleanPlayerGlobleUIWithName("chickennum");
                isWorld = false;
            }

            // The visibility flag is chickenNum > 0, so a player with no chickens gets neither the
            // badge nor the count. With 12 chickens, the label drawn below reads "x12".
            UpdateImageUIWithName("chicken_mvp", isWorld, playerInfoList, chickenNum > 0, null, 8 * 10, 10 * 10, 12 * 10 * 10, 60 * 10 * 10, 0, false, TextAnchor.LowerCenter);

            UpdateTextUIWithName(@"chickennum", @"x" + chickenNum.ToString(), isWorld, playerInfoList, chickenNum > 0, new Vector2(0, -0.2f), new Color32(255, 216, 0, 255), TextAnchor.MiddleLeft, 8 * 10, 10 * 10, 12 * 10 * 10, 60 * 10 * 10, 5 * 10);
        }
    }
}
