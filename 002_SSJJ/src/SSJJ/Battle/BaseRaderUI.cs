/*
 * Drives the in-battle radar: a map image that scrolls and turns around the local player, with
 * marker images for teammates. Start runs BaseInit and then the virtual Init. BaseInit works out
 * the scale between world units and map pixels, finds the child images, loads the map sprite,
 * creates a pool of playerMaxCount markers and adds a soft mask. Each Update checks
 * CanUpdateImage, hides every marker, then walks the current snapshot's entities and re-shows one
 * marker per teammate through the shared index counter, and finally scrolls and rotates the map.
 * The virtual hooks are empty here so subclasses can fill them; the static raderUI holds the last
 * instance whose BaseInit ran.
 */
using System.Collections;
using System.Collections.Generic;
using BSPLib.Trace;
using SSJJ.Map;
using SSJJ.Model.Entity;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using SSJJ.Control;
using SSJJ.Login;
using SSJJ.Manager;
using Loader;
using SSJJ.Sound;
using UnityEngine;

namespace SSJJ.Battle
{
    public class BaseRaderUI : MonoBehaviour
    {
        public UITextureResData mapResData = null; //地图的坐标位置信息：left，right，top，bottom
        public float scaleMap = 0;                 //地图的原图宽高和xy轴长度在坐标系中的比例
        public float scaleMapR = 0;                //地图的原图宽高和xy轴长度在坐标系中的比例的倒数
        public float mapWidth = 0;                 //   = onePixWidth * imageWidth; 地图实际宽度
        public float mapHeight = 0;                //   = onePixHeight * imageHeight; 地图实际高度
        public int LookAreaSize = 110;             //获得玩家的角度前方视力范围长度，以此长度画船行区域，可视范围越长，此数据越大， 取值50-110
        public int playerMaxCount = 16;            //屏幕中显示的最大玩家个数
        public const int HeightScale = 180;       //高度差的比例
        public int RaderScale = 2;                //雷达区域等比缩放的大小1-4
        public BSPClipMap clipMap;
        /// <summary>
        /// Marker pool filled once in BaseInit and parented under SceneMap, so markers scroll and
        /// turn with the map; slot `index` belongs to the teammate being drawn.
        /// </summary>
        public List<Image> playerOrgImage = new List<Image>();
        public float lookAreaLength;
        public GameObject HideImage;
        public Image SceneMap;
        public Image RaderArea;
        public Image PlayerSelf;
        public GameObject RaderObject;
        public float raderMapWidth = 0;       //雷达的宽度
        public float raderMapHeight = 0;      //
        /// <summary>
        /// Next free marker slot; UpdateAllPlayerImage resets it to 0 each frame, and
        /// UpdatePlayerImage and the sprite helpers write playerOrgImage[index].
        /// </summary>
        public int index = 0;
        /// <summary>
        /// HEIGHT, CENTER and LOW are the height-band codes that SetImageSprite stores in flag to
        /// pick above, level or below icons.
        /// </summary>
        protected int HEIGHT = 0;
        protected int CENTER = 1;
        protected int LOW = 2;
        protected int flag = 0;
        public GameObject smallMap = null;

        /// <summary>
        /// When false, the base CanUpdateImage hides RaderObject and skips all per-frame drawing;
        /// BaseSmallMapUI's override ignores it.
        /// </summary>
        public static bool showSmallMap = true;

        public static BaseRaderUI raderUI;
        /// <summary>
        /// BaseInit must run before Init, because Init reads mapResData and SceneMap, which
        /// BaseInit sets.
        /// </summary>
        public void Start()
        {
            BaseInit();
            Init();
        }

        public void BaseInit()
        {
            raderUI = this;
            // The radar sits at 98, between the small map's shown order (99) and hidden order
            // (97).
            GetComponent<Canvas>().sortingOrder = 98;

            mapResData = MapData.getMapResData(LoginManager.SceneID);
            //获得地图的xy轴比例
            clipMap = BattleGameManager.Instance.World.mp;
            if (clipMap != null)
            {
                // Map pixels per world unit across the playable span. Example: width 1024, left
                // and right margins 12, worldSize.x 2000 gives 1000/2000 = 0.5, so scaleMapR is 2.
                scaleMap = 1 / (clipMap.worldSize.x) * (mapResData.width - mapResData.left - mapResData.right);
                scaleMapR = 1 / scaleMap;

                // Adds the pixel margins, turned into world units, to the world size. With the
                // numbers above, 2000 + 24 + 24 = 2048, which is the full texture width times
                // scaleMapR. The height uses the same x-based scale.
                mapWidth = clipMap.worldSize.x + mapResData.left / scaleMap + mapResData.right / scaleMap;
                mapHeight = clipMap.worldSize.y + mapResData.top / scaleMap + mapResData.bottom / scaleMap;
            }

            //获得观察的半径长度
            lookAreaLength = LookAreaSize * RaderScale * scaleMapR;
            // Two layouts are accepted: a hide overlay at child 0 with the radar at child 1, or
            // the radar alone at child 0. Both expect SceneMap, RaderArea and PlayerSelf under the
            // radar's first child.
            if (transform.childCount > 1)
            {
                HideImage = transform.GetChild(0).gameObject;
                SceneMap = transform.GetChild(1).GetChild(0).Find("SceneMap").GetComponent<Image>();
                RaderArea = transform.GetChild(1).GetChild(0).Find("RaderArea").GetComponent<Image>();
                PlayerSelf = transform.GetChild(1).GetChild(0).Find("PlayerSelf").GetComponent<Image>();
                RaderObject = transform.GetChild(1).gameObject;
                HideImage.setActiveByMove(false);
            }
            else
            {
                SceneMap = transform.GetChild(0).GetChild(0).Find("SceneMap").GetComponent<Image>();
                RaderArea = transform.GetChild(0).GetChild(0).Find("RaderArea").GetComponent<Image>();
                PlayerSelf = transform.GetChild(0).GetChild(0).Find("PlayerSelf").GetComponent<Image>();
                RaderObject = transform.GetChild(0).gameObject;
            }

            //改变雷达区域的父结点
            RaderArea.transform.SetParent(RaderArea.transform.parent.parent);
            PlayerSelf.transform.parent.SetParent(PlayerSelf.transform.parent.parent);
            //加载地图
            SceneMap.sprite = BattleUtility.LoadAsset<Sprite>("Maps/map_" + LoginManager.SceneID, "RaderMap");

            //构建玩家对象
            for (int i = 0; i < playerMaxCount; i++)
            {
                // Markers are placed in SceneMap's local space, the space that
                // WorldCoordinateToMapCoordinate returns.
                playerOrgImage.Add(CreatImage("rader_player", SceneMap.transform, "Scenes/scene_battle_asset"));
            }

            // Raw pixel size of the map; the base Init replaces these with a size that fits in
            // 256.
            raderMapWidth = mapResData.width;   //雷达的宽度
            raderMapHeight = mapResData.height; //

            // Mask setup: the parent gets an image with alpha 0, so it gives a shape without
            // drawing, and the alpha mask texture is scaled to the parent's rect. BaseSmallMapUI
            // turns this script off.
            var muskScript = SceneMap.gameObject.AddComponent<SoftMaskScript>();
            if (muskScript != null)
            {
                //雷达地图上的所有控件去掉射线检测
                RaderArea.raycastTarget = false;
                PlayerSelf.raycastTarget = false;
                var rectImage = SceneMap.transform.parent.gameObject.AddComponent<Image>();
                rectImage.sprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset", "rader_SpriteMask");
                rectImage.color = new Color(rectImage.color.r, rectImage.color.g, rectImage.color.b, 0);
                //设置裁剪组件的父组件
                Texture imageMask = BattleUtility.LoadAsset<Texture>("Scenes/scene_battle_asset", "rader_Mask");
                muskScript.AlphaMask = imageMask;
                muskScript.maskScalingRect = SceneMap.transform.parent.GetComponent<RectTransform>();
            }

        }

        //地图如果被裁剪，是不是应该保持不变
        //雷达的宽高，和世界坐标的比例最好不变
        public virtual void Init()
        {
            // Fits the map into a 256 box and keeps its aspect ratio. Example: 1024x512 gives
            // ratios 4 and 2, size 4, so 256x128. All UV-to-map conversions then use this fitted
            // size.
            float widthRatio = mapResData.width * 1.0f / 256;
            float heightRatio = mapResData.height * 1.0f / 256;
            float size = widthRatio > heightRatio ? widthRatio : heightRatio;
            raderMapWidth = mapResData.width / size;
            raderMapHeight = mapResData.height / size;
            SceneMap.rectTransform.sizeDelta = new Vector2(raderMapWidth, raderMapHeight);
            SceneMap.GetComponent<Image>().raycastTarget = false;
            SceneMap.transform.parent.GetComponent<Image>().raycastTarget = false;
            //添加点击事件
            EventTriggerListener.Get(SceneMap.transform.parent.parent.gameObject).onDown = ShowSmallMap;
        }

        /// <summary>
        /// Finds the small map by the name that BaseSmallMapUI.Init gives its object, and caches
        /// it. It then raises it above the radar and shows the two children that Hide turns off.
        /// </summary>
        public void ShowSmallMap()
        {
            if (smallMap == null)
                smallMap = GameObject.Find("SmallMap");
            if (smallMap != null)
            {
                smallMap.GetComponent<Canvas>().sortingOrder = 99;
                smallMap.transform.GetChild(0).gameObject.setActiveByMove(true);
                smallMap.transform.GetChild(1).gameObject.setActiveByMove(true);
            }
        }

        /// <summary>
        /// Builds one UI image from a bundle sprite at its native size. SetParent keeps the world
        /// position, so the anchored position and scale are reset afterwards to centre the image at
        /// scale 1 under the parent.
        /// </summary>
        public  Image CreatImage(string resName, Transform parent, string bundleName = "Scenes/scene_battle_asset")
        {
            GameObject go = new GameObject();
            Image image = go.AddComponent<Image>();
            image.sprite = AssetManager.GetSprite(bundleName, resName);
            image.SetNativeSize();
            image.rectTransform.SetParent(parent);
            image.rectTransform.anchoredPosition3D = Vector3.zero;
            image.rectTransform.localScale = Vector3.one;
            go.name = resName;
            return image;
        }

        /// <summary>
        /// The order matters: every marker is hidden first, and UpdateAllPlayerImage shows again
        /// only the slots it fills, so markers for players who have left stay hidden.
        /// </summary>
        public void Update()
        {
            //1：可以，   否：不可以
            if (!CanUpdateImage())
                return;

            //基类将其他玩家的属性面板都隐藏
            HidePlayerOrgImages();
            //子类将其他玩家对应的雷达图片隐藏
            HideImages();
            //按帧获得当前快照中的的玩家信息和玩家的部分信息
            UpdateAllPlayerImage();
            //按帧更新地图的UV坐标
            UpdateMapUV();
            //按帧更新地图旋转角度
            UpdateMapRotation();
            //按帧更新转折点和观察的问号
            UpdateBreakPoint();

        }

        public void LateUpdate()
        {
            // Runs after this frame's Update has asked IsPlayerSpeak.
            SoundManager.RemovePlayerSpaek();
        }
        //按帧更新地图转折点和观察的问号，这些应该是对象池
        public virtual void UpdateBreakPoint()
        {
            return;
        }

        public void HidePlayerOrgImages()
        {
            //隐藏玩家原始图片
            for (int i = 0; i < playerMaxCount; i++)
            {
                playerOrgImage[i].gameObject.setActiveByMove(false);
            }
        }
        //按帧更新其他玩家的属性面板
        public virtual void HideImages()
        {
            return;
        }

        //按帧统计地图的size
        public virtual void UpdateMapUV()
        {
            // Moves SceneMap so the player's UV point lands at the container's centre. Example: UV
            // (0.75, 0.5) with width 256 gives an x shift of -0.25 * 256 = -64.
            PlayerEntity Self = MyPlayerManager.Instance.MyEntity;
            if (Self == null)
                return;
            Vector2 UV = WorldCoordinateToUVCoordinate(Self.X, Self.Y);
            Vector2 mov = new Vector2((0.5f - UV.x) * raderMapWidth, (0.5f - UV.y) * raderMapHeight);
            SceneMap.rectTransform.localPosition = mov;
        }
        //按帧统计地图的旋转角度
        public virtual void UpdateMapRotation()
        {
            PlayerEntity Self = MyPlayerManager.Instance.MyEntity;
            if (Self == null)
                return;

            //地图的旋转方向应为角度所占的角度
            SceneMap.transform.parent.localEulerAngles = new Vector3(0, 0, 90 - (float)Self.ViewYaw);
            // Resets the world rotation every frame, so the self icon stays upright inside the
            // turned container.
            PlayerSelf.transform.rotation = Quaternion.identity;
        }


        /// <summary>
        /// Entities are visited in the dictionary's order. Same-team PlayerEntity and
        /// PlayerPartEntity entries other than self take one marker slot each, while self is drawn
        /// through PlayerSelf without a slot. Scene buffs go to a hook, and a c4 weapon is passed
        /// on only when the local team is BATTLE_TEAM_BLUE.
        /// </summary>
        public virtual void UpdateAllPlayerImage()
        {
            PlayerEntity Self = MyPlayerManager.Instance.MyEntity;
            if (Self == null)
                return;
            index = 0;
            foreach (int entID in SnapshotManager.Instance.NowSnapshot.Entities.Keys)
            {
                var ent = SnapshotManager.Instance.NowSnapshot.Entities[entID] as Entity;
                if (ent.EType == EntityType.PlayerEntity)
                {
                    var other = ent as PlayerEntity;
                    //对于同一阵营的敌人才绘画显示
                    if (Self.Team == other.Team)
                    {
                        //基类只绘画自己
                        if (Self.ID == other.ID)
                        {
                            UpdateSelfImage(Self);
                        }
                        else
                        {
                            UpdatePlayerImage(Self, other);
                            // Advance only after drawing, because UpdatePlayerImage writes the
                            // current slot.
                            index++;
                        }

                    }
                }
                else if (ent.EType == EntityType.PlayerPartEntity)
                {
                    var other = ent as PlayerPartEntity;
                    if (other.Team == Self.Team)
                    {
                        UpdatePlayerImage(Self, other);
                        index++;
                    }
                }
                //场上放的道具
                else if (ent.EType == EntityType.SceneBuffetEntity)
                {
                    UpdateSceneBufPoint((SceneBuffEntity)ent);
                }

                //炸弹，在反恐阵营的雷达上显示
                if (ent.EType == EntityType.SceneWeaponEntity)
                {
                    var sceneWeaponEnt = ent as SceneWeaponEntity;
                    if(sceneWeaponEnt.weaponName =="c4" && Self.Team == (int)BattleTeam.BATTLE_TEAM_BLUE)
                      UpdateC4Position(sceneWeaponEnt);
                }
     
            }
        }

        //主雷达上标识场上的道具，子类空方法
        public virtual void UpdateSceneBufPoint(SceneBuffEntity sceneBuff)
        {
            return;
        }

        //主雷达图标上面标识出炸弹的位置，在反恐阵营时，子类空方法
        public virtual void UpdateC4Position(SceneWeaponEntity sceneBuff)
        {
            return;
        }

        //在帧率刷新中，此函数是在数据中心获得当前快照他人的属性后显示图片，显示属性面板
        public virtual void UpdatePlayerImage(PlayerEntity myPlayer, Entity otherEntity)
        {
            // Gathers death state, position, facing and team from either entity type. Part
            // entities get no rotation. A player's facing is -90 + yaw inside a map turned by 90 -
            // selfYaw, so a teammate with the same yaw as self (30 and 30) ends up at -60 + 60 = 0
            // on screen.
            bool isDead = false;
            Vector3 worldPosition = Vector3.zero;
            Vector3 vec = Vector3.zero;
            int team = 0;
            if (otherEntity.EType == EntityType.PlayerEntity)
            {
                PlayerEntity otherPlayer = otherEntity as PlayerEntity;
                isDead = otherPlayer.IsDead;
                worldPosition = new Vector3(otherPlayer.X, otherPlayer.Y, otherPlayer.Z);
                vec = new Vector3(0, 0, (float)(-90 + otherPlayer.ViewYaw));
                team = otherPlayer.Team;

                if (SoundManager.IsPlayerSpeak(otherPlayer.ID))
                {
                    // Each frame the player counts as speaking starts another bubble on this
                    // marker.
                    StartCoroutine(ShowPlayerSpeakImage(playerOrgImage[index].gameObject));
                }
            }
            else if (otherEntity.EType == EntityType.PlayerPartEntity)
            {
                PlayerPartEntity otherPlayer = otherEntity as PlayerPartEntity;
                isDead = otherPlayer.IsDead;
                worldPosition = new Vector3(otherPlayer.X, otherPlayer.Y, otherPlayer.Z);
                vec = new Vector3(0, 0, 0);
                team = otherPlayer.Team;
                if (SoundManager.IsPlayerSpeak(otherPlayer.ID))
                {
                    StartCoroutine(ShowPlayerSpeakImage(playerOrgImage[index].gameObject));
                }
            }

            
            //限制位置坐标
            RestricImagePositionSSJJ(worldPosition, myPlayer, playerOrgImage[index]);
            
            //设置其他朝向角度
            playerOrgImage[index].rectTransform.localEulerAngles = vec;

            SetImageSprite(worldPosition.z, isDead, team, myPlayer.Team, myPlayer);
        }

        //闪烁对白
        IEnumerator ShowPlayerSpeakImage(GameObject go)
        {
            // The bubble is a child placed 16 units above the icon with its rotation reset, and it
            // is destroyed after 1.5 s. It hides along with its parent marker.
            Image emojiImage = CreatImage("rader_speak", go.transform, "Scenes/scene_battle_asset");
            emojiImage.rectTransform.localRotation = Quaternion.identity;
            emojiImage.rectTransform.localPosition = Vector3.up * 16;
            yield return new WaitForSeconds(1.5f);
            //播放动作结束，销毁物体
            UnityEngine.Object.Destroy(emojiImage.gameObject);
        }

        //设置发现了玩家是什么类型的图标
        private void SetImageSprite(float playerZ, bool isDead, int playerTeam, int selfPlayerTeam, PlayerEntity myPlayer)
        {
            // Height band from the Z difference: above +180 is HEIGHT, below -180 is LOW,
            // otherwise CENTER. Example: other 500, self 250 gives 250, so HEIGHT. Observers get
            // red/other team icon sets, and players get their own team set.
            flag = HEIGHT;
            if (playerZ - myPlayer.Z > HeightScale)
            {
                flag = HEIGHT;
            }
            else if (playerZ - myPlayer.Z < -HeightScale)
            {
                flag = LOW;
            }
            else
            {
                flag = CENTER;
            }

            if (ClientEntityManager.Instance.isObserver)
            {
                if ((int)BattleTeam.BATTLE_TEAM_RED == playerTeam)
                {
                    updateCTPlayerOrgImage(isDead, flag);
                }
                else
                {
                    updateTPlayerOrgImage(isDead, flag);
                }

            }
            else
            {
                updateSelfTeamPlayerOrgImage(isDead, flag);
            }

        }

        //更新id位置的icon为ct阵营图标
        private void updateCTPlayerOrgImage(bool isDead, int flag)
        {
            // A dead player's icon wins over any height band.
            if (isDead)
            {
                playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_ctplayerdead");
            }
            else
            {
                if (flag == HEIGHT)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_ctplayerheight");
                }
                else if (flag == LOW)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_ctplayerlow");
                }
                else
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_ctplayer");
                }
            }
        }

        //太王阵营图标
        private void updateTPlayerOrgImage(bool isDead, int flag)
        {
            if (isDead)
            {
                playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_tplayerdead");
            }
            else
            {
                if (flag == HEIGHT)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_tplayerheight");
                }
                else if (flag == LOW)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_tplayerlow");
                }
                else
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_tplayer");
                }
            }
        }

        //sencen蓝色阵营图标
        private void updateSelfTeamPlayerOrgImage(bool isDead, int flag)
        {
            if (isDead)
            {
                playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_dead");
            }
            else
            {
                if (flag == HEIGHT)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_playerheight");
                }
                else if (flag == LOW)
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_playerlow");
                }
                else
                {
                    playerOrgImage[index].sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_player");
                }
            }
        }

        //根据数据中心能找到当前玩家，获得数据更新雷达的属性图片
        public virtual void UpdateSelfImage(PlayerEntity myPlayer)
        {
            //是否死亡
            if (myPlayer.IsDead)
            {
                RaderArea.gameObject.setActiveByMove(false);
                PlayerSelf.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_selfdead");
            }
            else
            {
                RaderArea.gameObject.setActiveByMove(true);
                PlayerSelf.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "rader_selfplayer");
            }

            if (SoundManager.IsPlayerSpeak(myPlayer.ID))
            {
                StartCoroutine(ShowPlayerSpeakImage(PlayerSelf.gameObject));
            }

        }

        /// <summary>
        /// Moves the UV origin from the lower-left corner to the centre and scales by the fitted
        /// map size. Example: UV (0.75, 0.25) with 256x128 gives (64, -32, 0).
        /// </summary>
        public Vector3 UVCoordinateToMapCoordinate(Vector2 UVCoordinate)
        {
            //雷达图上，以UV坐标系为基础，目前网格的UV，左下角为0，这里将其转换为0点在中点，左下角小于0，右上角大于0
            Vector3 vec;
            vec = UVCoordinate - new Vector2(0.5f, 0.5f);
            return new Vector3(vec.x * raderMapWidth, vec.y * raderMapHeight, 0);
        }

        /// <summary>
        /// The second argument is the other horizontal axis; callers pass entity Y. Example for u:
        /// worldMin.x -1000, x 0, left 12, scaleMapR 2, mapWidth 2048 gives (1000 + 24)/2048 = 0.5.
        /// </summary>
        public Vector2 WorldCoordinateToUVCoordinate(float xCoordinate, float zCoordinate)
        {
            //左侧比例 s1 = ( 玩家坐标 - 世界地图左侧边界  绝对值) / 世界地图边界总宽度
            //世界地图总宽度 = 世界地图右侧边界 +世界地图左侧边界 绝对值
            //地图等比 scale = 地图宽度 / 世界地图原始宽度
            //地图原始与游戏世界比 ：地图宽度 / （地图宽度 - 左偏移 + 右偏移）= 1 / scale;
            //左侧比例换算为实际像素 ：地图左侧间隙实际像素 s3 = 左偏移实际像素长度 / 世界地图总宽度  （左偏移 * 1 / scale）/ 世界地图总宽度
            //左侧比例转化为UV坐标 s2 = （玩家坐标  -  世界地图左侧边界绝对值  -  地图左侧间距实际像素）/  世界地图总宽度
            //世界地图总宽度，加上上下左右的
            float uvWidth = (xCoordinate - clipMap.worldMin.X + mapResData.left * scaleMapR) / mapWidth;
            //因为从下向上 1 - 130，这里因为不知道为什么130不动，所以分部分
            float uvHeight = (clipMap.worldSize.y + mapResData.top * scaleMapR - (zCoordinate - clipMap.worldMin.y)) / mapHeight;

            return new Vector2(uvWidth, 1 - uvHeight);
        }

        public Vector3 WorldCoordinateToMapCoordinate(float xCoordinate, float zCoordinate)
        {
            return UVCoordinateToMapCoordinate(WorldCoordinateToUVCoordinate(xCoordinate, zCoordinate));
        }

        //将雷达内的位置限制在一定范围内，子类传入他人的实例
        public void RestricImagePositionUnity(Vector3 worldPosition, PlayerEntity myPlayer, Image image)
        {
            image.gameObject.setActiveByMove(true);
            Vector3 dir = worldPosition - new Vector3(myPlayer.X, myPlayer.Z, myPlayer.Y);
            dir.y = 0;

            if (dir.sqrMagnitude > lookAreaLength * lookAreaLength)
            {
                dir = dir.normalized * lookAreaLength;
                image.rectTransform.anchoredPosition3D = WorldCoordinateToMapCoordinate(myPlayer.X + dir.x, myPlayer.Y + dir.z);
            }
            else
            {
                image.rectTransform.anchoredPosition3D = WorldCoordinateToMapCoordinate(worldPosition.x, worldPosition.z);
            }
        }

        /// <summary>
        /// Same clamp with X and Y horizontal and Z as height. Turning the image on here is what
        /// undoes HidePlayerOrgImages for each drawn marker.
        /// </summary>
        public void RestricImagePositionSSJJ(Vector3 worldPosition, PlayerEntity myPlayer, Image image)
        {
            image.gameObject.setActiveByMove(true);
            Vector3 dir = worldPosition - new Vector3(myPlayer.X, myPlayer.Y, myPlayer.Z);
            dir.z = 0;

            if (dir.sqrMagnitude > lookAreaLength * lookAreaLength)
            {
                dir = dir.normalized * lookAreaLength;
                image.rectTransform.anchoredPosition3D = WorldCoordinateToMapCoordinate(myPlayer.X + dir.x, myPlayer.Y + dir.y);
            }
            else
            {
                image.rectTransform.anchoredPosition3D = WorldCoordinateToMapCoordinate(worldPosition.x, worldPosition.y);
            }
        }
        //判断当前能否更新玩家信息
        public virtual bool CanUpdateImage()
        {
            if (!showSmallMap)
            {
                RaderObject.setActiveByMove(false);
                return false;
            }
            PlayerEntity Self = MyPlayerManager.Instance.MyEntity;
            if (Self == null)
                return false;

            //玩家是否死亡
            if ((Self.PlayerStateFlag & (uint)PlayStateFlag.WATCHING) != 0)
            {
              RaderObject.setActiveByMove(true);
            }
            else
            {
                if (Self.IsDead)
                {
                    RaderObject.setActiveByMove(false);
                    return false;
                }
                RaderObject.setActiveByMove(true);
            }
            
            return true;

        }
    }
}
