/*
 * Puts up to three weapon markers on the inherited death-match small map, on top of what the base
 * class draws. The markers form a fixed pool made in Init; HideImages hides the pool and sets the
 * cursor back to zero, and each "weapon" buff seen by UpdateSceneBufPoint takes the next pool
 * entry. Markers are handed out again from index 0 after every hide.
 */
using System.Collections.Generic;
using Loader;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    internal class BladeSmallMapUI : DeathMatchSmallMapUI
    {
        private const int Max_Weapon_Count = 3;

        /// <summary>
        /// Next free slot in WeaponImages; reset only by HideImages.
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

            // The entity's Z becomes the vector's y and its Y becomes z.
            Vector3 worldPos = new Vector3(sceneBuff.X, sceneBuff.Z, sceneBuff.Y);
            // Once three weapons are placed, later weapon buffs are ignored until the next
            // HideImages.
            if (sceneBuff.bufName == "weapon" && weaponIndex < Max_Weapon_Count)
            {
                RestricImagePositionUnity(worldPos, myPlayer, WeaponImages[weaponIndex]);
                weaponIndex++;
            }
        }
    }
}
