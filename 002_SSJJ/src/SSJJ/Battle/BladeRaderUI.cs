/*
 * Adds up to three weapon markers to the inherited death-match radar. Init builds the fixed pool,
 * HideImages hides the pool and rewinds the cursor, and each UpdateSceneBufPoint call for a buff
 * named "weapon" places the next unused marker. HideImages therefore has to run before each pass
 * of updates, or the cursor stays at three and no weapon is drawn.
 */
using System.Collections.Generic;
using Loader;
using SSJJ.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    /// <summary>
    /// 塔防模式 小地图
    /// </summary>
    internal class BladeRaderUI : DeathMatchRaderUI
    {
        private const int Max_Weapon_Count = 3;

        /// <summary>
        /// Cursor into WeaponImages for the next weapon buff; it runs from 0 up to
        /// Max_Weapon_Count.
        /// </summary>
        private int weaponIndex;

        private List<Image> WeaponImages = new List<Image>();

        public override void Init()
        {
            base.Init();
            for (int i = 0; i < Max_Weapon_Count; i++)
            {
                WeaponImages.Add(CreatImage("rader_weapon", SceneMap.transform, Define.Asset_Name));
            }
        }
        /// <summary>
        /// 隐藏小地图
        /// </summary>
        public override void HideImages()
        {
            base.HideImages();

            weaponIndex = 0;

            for (int i = 0; i < Max_Weapon_Count; i++)
            {
                WeaponImages[i].gameObject.setActiveByMove(false);
            }
        }
        /// <summary>
        /// 更新对象
        /// </summary>
        /// <param name="sceneBuff"></param>
        public override void UpdateSceneBufPoint(Model.Entity.SceneBuffEntity sceneBuff)
        {
            Model.Entity.PlayerEntity myPlayer = MyPlayerManager.Instance.MyEntity;
            base.UpdateSceneBufPoint(sceneBuff);

            Vector3 worldPos = new Vector3(sceneBuff.X, sceneBuff.Z, sceneBuff.Y);
            // A fourth weapon in the same pass is skipped, because the cursor already equals 3.
            if (sceneBuff.bufName == "weapon" && weaponIndex < Max_Weapon_Count)
            {
                RestricImagePositionUnity(worldPos, myPlayer, WeaponImages[weaponIndex]);
                weaponIndex++;
            }
        }
    }
}
