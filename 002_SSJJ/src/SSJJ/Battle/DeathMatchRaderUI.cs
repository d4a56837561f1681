/*
 * Adds an SOS display to the blast radar for deathmatch. Players, including the local player, who
 * are dead with PlayerStateFlag bit 19 set get a pulsing SOS sprite, while everyone else is reset
 * to normal scale and alpha. UpdatePlayerImage runs the BlastRaderUI logic first and then
 * overrides the icon it left at playerOrgImage[index]. UpdateSelfImage replaces the base version
 * outright and also shows or hides RaderArea.
 */
using UnityEngine;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using Loader;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    class DeathMatchRaderUI : BlastRaderUI
    {
        public override void UpdatePlayerImage(PlayerEntity myPlayer, Entity otherEntity)
        {
            base.UpdatePlayerImage(myPlayer, otherEntity);

            bool isDead = false;
            bool isSos = false;
            string playerName = "";
            if (otherEntity.EType == EntityType.PlayerEntity)
            {
                PlayerEntity player = otherEntity as PlayerEntity;
                isDead = player.IsDead;
                playerName = player.PlayerName;
                isSos = (player.PlayerStateFlag & (1 << 19)) != 0;
            }
            else if (otherEntity.EType == EntityType.PlayerPartEntity)
            {
                PlayerPartEntity partner = otherEntity as PlayerPartEntity;
                isDead = partner.IsDead;
                playerName = partner.PlayerName;
                isSos = (partner.PlayerStateFlag & (1 << 19)) != 0;
            }

            // The SOS icon turns with the local player's view like the blast markers. A non-SOS
            // icon goes through the dead timer and drops any leftover pulse.
            if (isDead && isSos)
            {
                playerOrgImage[index].transform.localEulerAngles = new Vector3(0, 0, (float)myPlayer.ViewYaw - 90);
                UpdatePlayerSos(playerOrgImage[index], myPlayer.Team);
                UpdatePlayerSosEffect(playerOrgImage[index]);
            }
            else
            {
                UpdateDeadImage(playerOrgImage[index], playerName, isDead);
                RestScaleAndAlpha(playerOrgImage[index]);
            }
        }

        public override void UpdateSelfImage(PlayerEntity myPlayer)
        {
            // There are three self states: dead with SOS, plain dead (RaderArea hidden) and alive
            // (RaderArea shown).
            if (myPlayer.IsDead)
            {
                if ((myPlayer.PlayerStateFlag & (1 << 19)) != 0)
                {
                    PlayerSelf.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_death", "rader_playersos");
                    UpdateSelfSosEffect();
                    RaderArea.gameObject.setActiveByMove(true);
                }
                else
                {
                    PlayerSelf.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_selfdead");
                    RestScaleAndAlpha(PlayerSelf);
                    RaderArea.gameObject.setActiveByMove(false);
                }
            }
            else
            {
                PlayerSelf.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_selfplayer");
                RestScaleAndAlpha(PlayerSelf);
                RaderArea.gameObject.setActiveByMove(true);
            }
        }

        public void UpdateSelfSosEffect()
        {
            UpdatePlayerSosEffect(PlayerSelf);
        }

        /// <summary>
        /// One pulse step: scale grows and alpha falls by Time.deltaTime on each call. From scale 1
        /// and alpha 1 it takes about one second to pass scale 2, at which point both snap back to
        /// 1 and the cycle restarts.
        /// </summary>
        public void UpdatePlayerSosEffect(Image image)
        {
            image.transform.localScale += Time.deltaTime * Vector3.one;
            Color color = image.color;
            image.color = new Color(color.r, color.g, color.b, color.a - Time.deltaTime);
            if (image.transform.localScale.x > 2)
            {
                image.transform.localScale = Vector3.one;
                // Uses the colour read before the fade, with alpha forced to 1.
                image.color = new Color(color.r, color.g, color.b, 1f);
            }
        }

        public void UpdatePlayerSos(Image image, int p)
        {
            PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
            // Observers get a per-team sprite chosen by the local player's Team, where 2 picks the
            // ct sprite; players get the generic SOS sprite.
            if (ClientEntityManager.Instance.isObserver)
            {
                if (2 == myPlayer.Team)
                {
                    image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_death", "rader_playerctsos");
                }
                else
                {
                    image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_death", "rader_playertsos");
                }
            }
            else
            {
                image.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_death", "rader_playersos");
            }
        }

        public void RestScaleAndAlpha(Image image)
        {
            // A scale other than 1 is the sign of a pulse in progress; alpha is restored only
            // together with the scale.
            if (image.transform.localScale.x != 1)
            {
                image.transform.localScale = Vector3.one;
                Color color = image.color;
                image.color = new Color(color.r, color.g, color.b, 1f);
            }
        }
    }
}
