/*
 * Full small-map variant of the radar: it reuses BaseRaderUI's per-frame marker drawing, but the
 * map stays at its native size and does not scroll or turn, and the self icon moves across it
 * instead. Init widens the view radius and renames the object "SmallMap" so the radar's
 * ShowSmallMap can find it. It also turns the soft mask off and starts hidden at order 97.
 */
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Control;
using SSJJ.Model.Entity;
using SSJJ.Manager;

namespace SSJJ.Battle {
    class BaseSmallMapUI : BaseRaderUI
    {

        private Image backGround;

        public override void Init()
        {
            // BaseInit has already computed lookAreaLength from the old size, so it is computed
            // again, e.g. 1000 * 2 * 2 = 4000. The base Init is not called, so raderMapWidth and
            // raderMapHeight keep mapResData's pixel size.
            base.LookAreaSize = 1000;
            lookAreaLength = LookAreaSize * RaderScale * scaleMapR;

            SceneMap.SetNativeSize();
            // The view cone becomes a child of the self icon, so it follows that icon's position
            // and rotation.
            RaderArea.transform.SetParent(PlayerSelf.transform);
            backGround = transform.GetChild(1).GetComponent<Image>();
            backGround.rectTransform.sizeDelta = SceneMap.rectTransform.sizeDelta;
            GetComponent<Canvas>().sortingOrder = 99;
            // Presses on the background reach the empty Block instead of Hide, so only HideImage
            // closes the map.
            EventTriggerListener.Get(backGround.gameObject).onDown = Block;
            //点击隐藏
            if(HideImage != null)
            EventTriggerListener.Get(HideImage).onDown = Hide;
            gameObject.name = "SmallMap";

            var script = SceneMap.GetComponent<UnityEngine.UI.Extensions.SoftMaskScript>();
            //小地图没有裁剪
            if (script != null)
                script.enabled = false;
            Hide();
        }

        //雷达的视角竖直向上，是视野范围的默认角度，地图按照玩家的视野范围进行旋转
        public override void UpdateMapRotation()
        {
            return;
        }

        public override void UpdateMapUV()
        {
            return;
        }

        public void Hide()
        {
            GetComponent<Canvas>().sortingOrder = 97;
            backGround.gameObject.setActiveByMove(false);
            transform.GetChild(0).gameObject.setActiveByMove(false);
        }

        public void Block()
        {

        }

        /// <summary>
        /// Always true, so the map keeps drawing even when showSmallMap is false or the player is
        /// dead.
        /// </summary>
        public override bool CanUpdateImage()
        {
            return true;
        }

        /// <summary>
        /// The map does not scroll here, so the self icon itself is placed from (X, Z, Y) through
        /// the height-as-Y variant and turned by -90 + yaw.
        /// </summary>
        public override void UpdateSelfImage(PlayerEntity myPlayer)
        {
            base.UpdateSelfImage(myPlayer);
            Vector3 vector3 = new Vector3(myPlayer.X, myPlayer.Z, myPlayer.Y);
            Vector3 vec = new Vector3(0, 0, (float)(-90 + myPlayer.ViewYaw));
            //限制位置坐标
            RestricImagePositionUnity(vector3, myPlayer, PlayerSelf);
            //设置朝向角度
            PlayerSelf.rectTransform.localEulerAngles = vec;
        }


    }
}
