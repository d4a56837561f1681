/*
 * Shows the five stronghold slots A to E on the small map in the blade-stronghold race type, sized
 * 40x40 where the radar uses 20x20. Init reads the stronghold list from the scene's
 * BladeStrongholdUI object, keeps at most its first five positions and creates a hidden image per
 * slot. UpdateBreakPoint redraws each slot relative to the local player, and HideImages hides
 * them. Every method checks the race type first, since the fields are filled only when Init ran in
 * that mode.
 */
using Loader;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    /// <summary>
    /// 堡垒模式 小地图
    /// </summary>
    internal class BladeStrongholdSmallMapUI : BaseSmallMapUI
    {
        /// <summary>
        /// Scene component found in Init; its strongholdVector3s list is the only source of the
        /// five points.
        /// </summary>
        private BattleSceneUI_BladeStronghold bs_ui;
        private Vector3 pointA;
        private Image imageA;
        private Vector3 pointB;
        private Image imageB;
        private Vector3 pointC;
        private Image imageC;
        private Vector3 pointD;
        private Image imageD;
        private Vector3 pointE;
        private Image imageE;

        public override void Init()
        {
            base.Init();

            if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
            {
                // Looks up the component by a type resolved from the SSJJ assembly by full name,
                // then casts it with as.
                bs_ui = GameObject.Find("BladeStrongholdUI").GetComponent(
                    AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.BattleSceneUI_BladeStronghold")) as BattleSceneUI_BladeStronghold;

                for (int i = 0; i < bs_ui.strongholdVector3s.Count; i++)
                {
                    // Slot order follows list order: element 0 is A up to element 4 for E. Extra
                    // elements hit default and are ignored, and missing ones leave their point at
                    // Vector3.zero.
                    switch (i)
                    {
                        case 0:
                            pointA = bs_ui.strongholdVector3s[i];
                            break;
                        case 1:
                            pointB = bs_ui.strongholdVector3s[i];
                            break;
                        case 2:
                            pointC = bs_ui.strongholdVector3s[i];
                            break;
                        case 3:
                            pointD = bs_ui.strongholdVector3s[i];
                            break;
                        case 4:
                            pointE = bs_ui.strongholdVector3s[i];
                            break;
                        default:
                            break;
                    }
                }

                imageA = CreatImage("small_map_A", SceneMap.transform, Define.BladeStronghold_Asset_Name);
                imageB = CreatImage("small_map_B", SceneMap.transform, Define.BladeStronghold_Asset_Name);
                imageC = CreatImage("small_map_C", SceneMap.transform, Define.BladeStronghold_Asset_Name);
                imageD = CreatImage("small_map_D", SceneMap.transform, Define.BladeStronghold_Asset_Name);
                imageE = CreatImage("small_map_E", SceneMap.transform, Define.BladeStronghold_Asset_Name);

                // Each marker is set to 40x40 and hidden until it is positioned.
                Vector2 size = new Vector2(40, 40);
                imageA.rectTransform.sizeDelta = imageB.rectTransform.sizeDelta = imageC.rectTransform.sizeDelta = imageD.rectTransform.sizeDelta = imageE.rectTransform.sizeDelta = size;
                imageA.gameObject.setActiveByMove(false);
                imageB.gameObject.setActiveByMove(false);
                imageC.gameObject.setActiveByMove(false);
                imageD.gameObject.setActiveByMove(false);
                imageE.gameObject.setActiveByMove(false);
            }
        }

        /// <summary>
        /// 更新A B C D 点
        /// </summary>
        public override void UpdateBreakPoint()
        {
            // Every marker is placed relative to the local player, so the method stops when there
            // is none yet.
            PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
            if (myPlayer == null)
                return;

            if (!Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
                return;

            // A point still at Vector3.zero is taken as unset and skipped; five list entries give
            // five drawn markers, three entries give only A to C.
            if (pointA != Vector3.zero)
                RestricImagePositionUnity(pointA, myPlayer, imageA);
            if (pointB != Vector3.zero)
                RestricImagePositionUnity(pointB, myPlayer, imageB);
            if (pointC != Vector3.zero)
                RestricImagePositionUnity(pointC, myPlayer, imageC);
            if (pointD != Vector3.zero)
                RestricImagePositionUnity(pointD, myPlayer, imageD);
            if (pointE != Vector3.zero)
                RestricImagePositionUnity(pointE, myPlayer, imageE);
        }

        public override void HideImages()
        {
            base.HideImages();

            // The images exist only when Init ran in this mode, so they are touched only under the
            // same check.
            if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
            {
                imageA.gameObject.setActiveByMove(false);
                imageB.gameObject.setActiveByMove(false);
                imageC.gameObject.setActiveByMove(false);
                imageD.gameObject.setActiveByMove(false);
                imageE.gameObject.setActiveByMove(false);
            }
        }
    }
}
