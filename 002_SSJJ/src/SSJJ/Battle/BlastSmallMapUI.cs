/*
 * Adds bomb-mode markers to the small map: the two bomb sites, a dropped or planted bomb icon, a
 * bomb-carrier sprite and hiding of players who stay dead too long. In the explosion race type,
 * Init copies the site positions from the scene's blast UI and creates four hidden images.
 * UpdateBreakPoint places the sites, UpdateC4Position places one bomb icon, and UpdatePlayerImage
 * refines each player icon after the base class has drawn it. A per-name timer dictionary is kept
 * across frames and shared with subclasses through UpdateDeadImage.
 */
using System.Collections.Generic;
using Loader;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    internal class BlastSmallMapUI : BaseSmallMapUI
    {
        /// <summary>
        /// Seconds a player may stay dead, outside second chance, before their icon is hidden.
        /// </summary>
        public const int DeadHideTime = 8;
        public Blast_UI blastUI;
        /// <summary>
        /// Dead time in seconds per player name, grown by Time.deltaTime each frame in
        /// UpdateDeadImage; entries are added on first sight and never removed here.
        /// </summary>
        public Dictionary<string, float> deadPlayerNameDic = new Dictionary<string, float>();
        private Image pointAImage;
        private Vector3 pointAPos;
        private Image pointBImage;
        private Vector3 pointBPos;
        /// <summary>
        /// C4坐标
        /// </summary>
        private Vector3 c4Position;
        /// <summary>
        /// 掉落的C4
        /// </summary>
        private Image c4DropImage;
        /// <summary>
        /// 安装的C4
        /// </summary>
        private Image c4ActiveImage;

        public override void Init()
        {
            base.Init();

            if (Rule.isExploade(BattleGameManager.Instance.RaceType))
            {
                // Site positions are copied once from the scene's blast UI component, found
                // through a type resolved by name in the SSJJ assembly.
                blastUI = GameObject.Find("BlastUI").GetComponent(
                    AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.Blast_UI")) as Blast_UI;
                pointAPos = blastUI.pointAPos;
                pointBPos = blastUI.pointBPos;
                //小地图上A和B
                pointAImage = CreatImage("rader_Aarea", SceneMap.transform, Define.Blast_Asset_Name);
                pointBImage = CreatImage("rader_Barea", SceneMap.transform, Define.Blast_Asset_Name);
                //C4 Icon
                c4DropImage = CreatImage("rader_c4dropicon", SceneMap.transform, Define.Blast_Asset_Name);
                c4ActiveImage = CreatImage("rader_c4icon", SceneMap.transform, Define.Blast_Asset_Name);

                pointAImage.gameObject.setActiveByMove(false);
                pointBImage.gameObject.setActiveByMove(false);
                c4DropImage.gameObject.setActiveByMove(false);
                c4ActiveImage.gameObject.setActiveByMove(false);
            }
        }
        /// <summary>
        /// 更新A和B点
        /// </summary>
        public override void UpdateBreakPoint()
        {
            PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
            if (myPlayer == null)
                return;

            if (!Rule.isExploade(BattleGameManager.Instance.RaceType))
                return;

            // A site still at Vector3.zero is treated as absent and not drawn.
            if (pointAPos != Vector3.zero)
                RestricImagePositionUnity(pointAPos, myPlayer, pointAImage);
            if (pointBPos != Vector3.zero)
                RestricImagePositionUnity(pointBPos, myPlayer, pointBImage);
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
        /// <summary>
        /// 更新C4 Icon
        /// </summary>
        public override void UpdateC4Position(Model.Entity.SceneWeaponEntity sceneBuff)
        {
            // blastUI is set only when Init ran in the explosion mode, so this check also skips
            // other modes.
            if (blastUI != null)
            {
                Model.Entity.PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
                if (myPlayer == null)
                    return;
                // The entity's Z goes into the vector's y component and its Y into z, the same
                // swap the weapon markers use.
                c4Position = new Vector3(sceneBuff.X, sceneBuff.Z, sceneBuff.Y);

                // The planted icon is used while BattleGameManager reports c4Active, the dropped
                // icon otherwise; each call positions only one of the two.
                if (BattleGameManager.Instance.c4Active)
                {
                    RestricImagePositionUnity(c4Position, myPlayer, c4ActiveImage);
                }
                else
                {
                    RestricImagePositionUnity(c4Position, myPlayer, c4DropImage);
                }
            }
        }
        /// <summary>
        /// 更新玩家
        /// </summary>
        /// <param name="myPlayer"></param>
        /// <param name="otherEntity"></param>
        public override void UpdatePlayerImage(PlayerEntity myPlayer, Entity otherEntity)
        {
            // The base call runs first, and the base-class fields index and flag are read after it
            // to pick the image and its variant.
            base.UpdatePlayerImage(myPlayer, otherEntity);

            bool hasC4 = false;
            bool isDead = false;
            string playerName = "";
            bool isSos = false;
            // Entities of any other type keep the defaults (no bomb, not dead), so their timer is
            // reset on every call.
            if (otherEntity.EType == EntityType.PlayerEntity)
            {
                PlayerEntity entity = otherEntity as PlayerEntity;
                isDead = entity.IsDead;
                hasC4 = entity.HasC4;
                playerName = entity.PlayerName;
                isSos = (entity.PlayerStateFlag & Define.Player_SecondChance_Flag) > 0;
            }
            else if (otherEntity.EType == EntityType.PlayerPartEntity)
            {
                PlayerPartEntity entity = otherEntity as PlayerPartEntity;
                isDead = entity.IsDead;
                hasC4 = entity.HasC4;
                playerName = entity.PlayerName;
                isSos = (entity.PlayerStateFlag & Define.Player_SecondChance_Flag) > 0;
            }
            // A bomb carrier gets the carrier sprite in its HEIGHT, LOW or plain variant and skips
            // the dead-time check.
            if (hasC4)
            {
                if (flag == HEIGHT)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite(Define.Blast_Asset_Name,
                        "rader_c4playerheight");
                }
                else if (flag == LOW)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite(Define.Blast_Asset_Name, "rader_c4playerlow");
                }
                else
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite(Define.Blast_Asset_Name, "rader_c4player");
                }
            }
            else
            {
                UpdateDeadImage(playerOrgImage[index], playerName, isDead, isSos);
            }
        }
        /// <summary>
        /// 更新其他玩家图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="playerName">玩家Id</param>
        /// <param name="isDead"></param>
        public void UpdateDeadImage(Image image, string playerName, bool isDead, bool isSos = false)
        {
            // Example at 60 fps, with deltaTime about 0.0167: a dead player's entry grows by that
            // much each frame, passes 8 after about 481 frames, and the image is hidden. Any frame
            // alive or in second chance sets it back to 0. This method only hides the image and
            // never shows it again.
            if (!deadPlayerNameDic.ContainsKey(playerName))
            {
                deadPlayerNameDic[playerName] = 0;
            }

            if (isDead && !isSos)
            {
                deadPlayerNameDic[playerName] += Time.deltaTime;
            }
            else
            {
                deadPlayerNameDic[playerName] = 0;
            }

            if (deadPlayerNameDic[playerName] > DeadHideTime)
            {
                image.gameObject.setActiveByMove(false);
            }
        }
    }
}
