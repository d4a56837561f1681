/*
 * Extends the radar with blast-mode markers: the A and B sites, the C4 (dropped or active), and
 * per-player C4 carrier and death icons. Init builds these markers only when the race type passes
 * Rule.isExploade, taking the site positions from the scene's BlastUI component. For that reason
 * UpdateBreakPoint and HideImages repeat the test before touching the markers, and
 * UpdateC4Position checks blastUI. UpdatePlayerImage works on playerOrgImage[index] and flag as
 * the base call leaves them.
 */
using DG.Tweening;
using Loader;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    class BlastRaderUI : BaseRaderUI
    {
        /// <summary>
        /// Seconds a player must stay dead without the bit 19 flag before UpdateDeadImage hides
        /// their icon.
        /// </summary>
        public const int DeadHideTime = 8;
        /// <summary>
        /// Accumulated dead time per PlayerName; entries are added on first sight and are not
        /// removed here.
        /// </summary>
        public Dictionary<string, float> deadPlayerNameDic = new Dictionary<string, float>();

        public Blast_UI blastUI;
        private Vector3 pointAPos;
        private Vector3 pointBPos;
        private Vector3 c4Position;

        private Image pointAImage;
        private Image pointBImage;

        private Image c4DropImage;
        private Image c4ActiveImage;

        #region overrides
        public override void Init()
        {
            base.Init();
            if (Rule.isExploade( BattleGameManager.Instance.RaceType ))
            {
                // The component type is looked up by name through AssemblyManager, and the result
                // is cast back to Blast_UI.
                blastUI = GameObject.Find("BlastUI").GetComponent( AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.Blast_UI")) as Blast_UI;
                pointAPos = blastUI.pointAPos;
                pointBPos = blastUI.pointBPos;

                pointAImage = CreatImage("rader_Aarea", SceneMap.transform, "Scenes/scene_battle_asset_blast");
                pointBImage = CreatImage("rader_Barea", SceneMap.transform, "Scenes/scene_battle_asset_blast");
                c4DropImage = CreatImage("rader_c4dropicon", SceneMap.transform, "Scenes/scene_battle_asset_blast");
                c4ActiveImage = CreatImage("rader_c4icon", SceneMap.transform, "Scenes/scene_battle_asset_blast");

                pointAImage.gameObject.setActiveByMove(false);
                pointBImage.gameObject.setActiveByMove(false);
                c4DropImage.gameObject.setActiveByMove(false);
                c4ActiveImage.gameObject.setActiveByMove(false);

            }
        }

        public override void UpdateBreakPoint()
        {
            //更新爆破点位置
            PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
            if (myPlayer == null)
                return;
            if (!Rule.isExploade(BattleGameManager.Instance.RaceType))
                return;
            // A site left at Vector3.zero is not positioned, but both images are still rotated
            // below.
            if (pointAPos != Vector3.zero)
                RestricImagePositionUnity( pointAPos, myPlayer, pointAImage );
            if (pointBPos != Vector3.zero)
                RestricImagePositionUnity( pointBPos, myPlayer, pointBImage );

            // Icons turn with the local player's view: a ViewYaw of 90 gives a z rotation of 0,
            // and a ViewYaw of 180 gives 90.
            pointAImage.transform.localEulerAngles = new Vector3(0, 0, (float)myPlayer.ViewYaw - 90);
            pointBImage.transform.localEulerAngles = new Vector3(0, 0, (float)myPlayer.ViewYaw - 90);
        }

        public override void HideImages()
        {
            base.HideImages();
            if (Rule.isExploade(BattleGameManager.Instance.RaceType))
            {
                pointAImage.gameObject.setActiveByMove(false);
                pointBImage.gameObject.setActiveByMove(false);
                c4DropImage.gameObject.setActiveByMove(false);
                c4ActiveImage.gameObject.setActiveByMove(false);
            }
        }
        #endregion

        public override void UpdateC4Position(SceneWeaponEntity sceneBuff)
        {
            if (blastUI != null)
            {
                PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
                if (myPlayer == null)
                    return;
                // The weapon entity's Z goes to the vector's y and its Y goes to z, as with the
                // other radar markers.
                c4Position = new Vector3(sceneBuff.X, sceneBuff.Z, sceneBuff.Y);
                // Each call moves only one of the two C4 images, chosen by BattleGameManager's
                // c4Active.
                if (BattleGameManager.Instance.c4Active)
                {
                    RestricImagePositionUnity(c4Position, myPlayer, c4ActiveImage);
                    c4ActiveImage.transform.localEulerAngles = new Vector3(0, 0, (float)myPlayer.ViewYaw - 90);
                }
                else
                {
                    RestricImagePositionUnity(c4Position, myPlayer, c4DropImage);
                    c4DropImage.transform.localEulerAngles = new Vector3(0, 0, (float)myPlayer.ViewYaw - 90);
                }
            }
        }

        public override void UpdatePlayerImage(PlayerEntity myPlayer, Entity otherEntity)
        {
            base.UpdatePlayerImage(myPlayer, otherEntity);

            bool isDead = false;
            bool hasC4 = false;
            string playerName = "";
            bool isSos = false;
            // Other entity types keep the defaults: alive, no C4, empty name and isSos false.
            if (otherEntity.EType == EntityType.PlayerEntity)
            {
                PlayerEntity player = otherEntity as PlayerEntity;
                isDead = player.IsDead;
                hasC4 = player.HasC4;
                playerName = player.PlayerName;
                isSos = (player.PlayerStateFlag & (1 << 19)) != 0;
            }
            else if (otherEntity.EType == EntityType.PlayerPartEntity)
            {
                PlayerPartEntity partner = otherEntity as PlayerPartEntity;
                isDead = partner.IsDead;
                hasC4 = partner.HasC4;
                playerName = partner.PlayerName;
                isSos = (partner.PlayerStateFlag & (1 << 19)) != 0;
            }

            // A carrier's icon is replaced by a C4 sprite picked by flag (HEIGHT, LOW or neither),
            // and the dead timer is not updated for a carrier.
            if (hasC4)
            {
                if (flag == HEIGHT)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_blast", "rader_c4playerheight");
                }
                else if (flag == LOW)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_blast", "rader_c4playerlow");
                }
                else
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_blast", "rader_c4player");
                }
            }
            else{
                UpdateDeadImage(playerOrgImage[index], playerName, isDead, isSos);
            }
        }

        #region helpers
        /// <summary>
        /// Each call adds Time.deltaTime only while the player is dead without SOS, and any other
        /// state resets the timer to 0. Once the timer passes 8 s the image is hidden; at a steady
        /// 0.02 s per call, for example, it passes 8 after 401 calls. Players with the same
        /// PlayerName share one timer, and this method only hides the image, never shows it.
        /// </summary>
        public void UpdateDeadImage(Image image, string playerName, bool isDead, bool isSos = false)
        {
            if (!deadPlayerNameDic.ContainsKey(playerName))
            {
                deadPlayerNameDic[playerName] = 0;
            }
            if (isDead && !isSos)
            {
                deadPlayerNameDic[playerName] += Time.deltaTime;
            }
            else{
                deadPlayerNameDic[playerName] = 0;
            }
            if (deadPlayerNameDic[playerName] > DeadHideTime)
            {
                image.gameObject.setActiveByMove(false);
            }
        }
        #endregion
    }
}
