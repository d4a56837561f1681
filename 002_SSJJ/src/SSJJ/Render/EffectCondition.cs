using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using UnityEngine;

namespace SSJJ.Render
{
    /// <summary>
    /// The conditions of the player effects that depend on more than one flag. A player is
    /// stealthed while a stealth skill flag is set (level 3 is nearly invisible, the 0.05 that
    /// AutoAimManager treats as hidden), and in ghost explode a red-team (ghost) player is nearly
    /// invisible while standing in a shadow area of the map. The alpha found is stored in the
    /// player's info (stealth alpha and stealth flag) for the renderers and auto aim that read it.
    /// </summary>
    public static class EffectCondition
    {
        private const float STEALTH1_ALPHA = 0.5f;
        private const float STEALTH2_ALPHA = 0.25f;
        private const float STEALTH3_ALPHA = 0.05f;
        private const float IN_SHADOW_ALPHA = 0.05f;

        /// <summary>
        /// Whether the entity's current position is in shadow by the map's light grid; false
        /// while no map is loaded.
        /// </summary>
        public static bool isPlayerInShadowArea(int id)
        {
            if (BattleGameManager.Instance.World == null)
                return false;
            Vector3 position = SnapshotManager.Instance.GetEntityPosition(id);
            return BattleGameManager.Instance.World.inShadowArea(position.x, position.y, position.z);
        }

        /// <summary>
        /// For the local player only: true while stealthed, with its alpha in stealth.
        /// </summary>
        public static bool UpdateFirstStealth(PlayerEntity entity, ref float stealth)
        {
            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            if (myEntity == null || entity.ID != myEntity.ID)
                return false;
            return UpdateStealth(entity, ref stealth);
        }

        /// <summary>
        /// For the other players: true while stealthed, with its alpha in stealth.
        /// </summary>
        public static bool UpdateThirdStealth(PlayerEntity entity, ref float stealth)
        {
            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            if (myEntity != null && entity.ID == myEntity.ID)
                return false;
            return UpdateStealth(entity, ref stealth);
        }

        private static bool UpdateStealth(PlayerEntity entity, ref float stealth)
        {
            float alpha = StealthAlpha(entity);
            PlayerInfoListModel infoList = BattleGameManager.Instance.PlayerInfoList;
            infoList.updateStealthAlpha(entity.CharacterID, alpha);
            int flag = PlayerStateTypeConstant.PLAYER_NO_STEALTH;
            if (alpha <= STEALTH3_ALPHA)
                flag = PlayerStateTypeConstant.PLAYER_STEALTH;
            else if (alpha < 1f)
                flag = PlayerStateTypeConstant.PLAYER_STEALTH_ALPHA;
            infoList.updateStealthFlag(entity.CharacterID, flag);
            if (alpha >= 1f)
                return false;
            stealth = alpha;
            return true;
        }

        private static float StealthAlpha(PlayerEntity entity)
        {
            int stateFlag = (int)entity.PlayerStateFlag;
            if ((stateFlag & PlayerStateTypeConstant.PLAYER_STEALTH3_FLAG) > 0)
                return STEALTH3_ALPHA;
            if ((stateFlag & PlayerStateTypeConstant.PLAYER_STEALTH2_FLAG) > 0)
                return STEALTH2_ALPHA;
            if ((stateFlag & PlayerStateTypeConstant.PLAYER_STEALTH1_FLAG) > 0)
                return STEALTH1_ALPHA;
            if (Rule.isGhostExpode(BattleGameManager.Instance.RaceType) && entity.Team == TeamType.RedTeam
                && !entity.IsDead && isPlayerInShadowArea(entity.ID))
                return IN_SHADOW_ALPHA;
            return 1f;
        }
    }
}
