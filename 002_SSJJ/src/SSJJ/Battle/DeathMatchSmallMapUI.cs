/*
 * Extends the blast small map with second-chance visuals: a player who is dead but holds the
 * second-chance flag is drawn with an sos sprite whose scale and alpha pulse each frame. Other
 * players go through the inherited UpdateDeadImage timer and have any leftover pulse undone by
 * RestScaleAndAlpha. UpdateSelfImage applies the same three cases to the local player's own icon
 * and shows the radar area only while that player is alive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using Object = System.Object;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Battle
{
    /// <summary>
    /// 战斗抢占
    /// </summary>
    class DeathMatchSmallMapUI : BlastSmallMapUI
    {

        public override void UpdatePlayerImage(PlayerEntity myPlayer, Entity otherEntity)
        {
            base.UpdatePlayerImage(myPlayer, otherEntity);

            bool isDead = false;
            bool isSos = false;
            string playerName = "";
            if (otherEntity.EType == EntityType.PlayerEntity)
            {
                PlayerEntity entity = otherEntity as PlayerEntity;
                isDead = entity.IsDead;
                playerName = entity.PlayerName;
                isSos = (entity.PlayerStateFlag & Define.Player_SecondChance_Flag) > 0;
            }
            else if (otherEntity.EType == EntityType.PlayerPartEntity)
            {
                PlayerPartEntity entity = otherEntity as PlayerPartEntity;
                isDead = entity.IsDead;
                playerName = entity.PlayerName;
                isSos = (entity.PlayerStateFlag & Define.Player_SecondChance_Flag) > 0;
            }

            // Second chance here means dead with the Player_SecondChance_Flag bit set; the icon's
            // rotation is cleared so the sos sprite is drawn upright.
            if (isDead && isSos)
            {
                playerOrgImage[index].transform.localEulerAngles = Vector3.zero;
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
            base.UpdateSelfImage(myPlayer);

            // Three cases for the local icon: dead in second chance pulses the sos sprite, plain
            // dead shows the dead sprite, alive shows the normal sprite. The radar area is visible
            // only in the alive case.
            if (myPlayer.IsDead)
            {
                if ((myPlayer.PlayerStateFlag & Define.Player_SecondChance_Flag) > 0)
                {
                    PlayerSelf.sprite = AssetManager.GetSprite(Define.Death_Asset_Name, "rader_playersos");
                    UpdateSelfSosEffect();
                    RaderArea.gameObject.setActiveByMove(false);
                }
                else
                {
                    PlayerSelf.sprite = AssetManager.GetSprite(Define.Asset_Name, "rader_selfdead");
                    RestScaleAndAlpha(PlayerSelf);
                    RaderArea.gameObject.setActiveByMove(false);
                }
            }
            else
            {
                PlayerSelf.sprite = AssetManager.GetSprite(Define.Asset_Name, "rader_selfplayer");
                RestScaleAndAlpha(PlayerSelf);
                RaderArea.gameObject.setActiveByMove(true);
            }
        }

        public void UpdateSelfSosEffect()
        {
            UpdatePlayerSosEffect(PlayerSelf);
        }

        public void UpdatePlayerSosEffect(Image image)
        {
            // Each frame the scale grows and the alpha drops by deltaTime. Starting from scale 1
            // and alpha 1, after about one second the scale is near 2 and the alpha near 0; the
            // next frame passes 2, so both return to 1 and the pulse repeats.
            image.transform.localScale = image.transform.localScale + Time.deltaTime * Vector3.one;
            Color tColor = image.color;
            image.color = new Color(tColor.r, tColor.g, tColor.b, tColor.a - Time.deltaTime);
            if (image.transform.localScale.x > 2)
            {
                image.transform.localScale = Vector3.one;
                image.color = new Color(tColor.r, tColor.g, tColor.b, 1);
            }
        }

        public void UpdatePlayerSos(Image image, int team)
        {
            PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
            // Observers get a team-coloured sos sprite, chosen by comparing the local entity's
            // team with Define.Blue_Team_ID; other viewers get the plain sos sprite.
            if (ClientEntityManager.Instance.isObserver)
            {
                if (Define.Blue_Team_ID == myPlayer.Team)
                {
                    image.sprite = AssetManager.GetSprite(Define.Death_Asset_Name, "rader_playerctsos");
                }
                else
                {
                    image.sprite = AssetManager.GetSprite(Define.Death_Asset_Name, "rader_playertsos");
                }
            }
            else
            {
                image.sprite = AssetManager.GetSprite(Define.Death_Asset_Name, "rader_playersos");
            }
        }
        public void RestScaleAndAlpha(Image image)
        {
            // Scale x other than 1 marks an icon left mid-pulse; only then are scale and alpha put
            // back to 1, so untouched icons keep their colour.
            if (image.transform.localScale.x != 1)
            {
                image.transform.localScale = Vector3.one;
                Color tColor = image.color;
                image.color = new Color(tColor.r, tColor.g, tColor.b, 1);
            }
        }
    }
}
