/*
 * Keeps the overhead markers of battle players up to date: a name flag cloned under the
 * "PlayerFlagCanvas" object, a life bar cloned under "PlayerHeadInfo", and title images hung under
 * either one. One shared instance works on whichever player the caller has put in the public
 * entity field, so each Generate, Update and Clean call acts on that single player. Generate
 * methods clone a prefab and name it after the entity ID. Update methods find the clone by that
 * name and set its position, scale, text and fill from the snapshot, the first-person camera and
 * the player info list. Clean methods destroy the clone and drop the per-player caches. Markers to
 * be hidden are mostly moved to the far-off LimitPosition rather than deactivated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model.Entity;
using SSJJ.Model;
using SSJJ.Battle;
using SSJJ.Model.Move;
using System;
using LitJson;
using System.Text;
using DG.Tweening;
using UnityEngine.UI;

namespace SSJJ.Manager
{
    /// <summary>
    /// 用于维护头顶标识，比如玩家名字，等级
    /// </summary>
    public class PlayerFlagManager
    {
        /// <summary>
        /// The player that the instance methods act on. Callers set it before each call, and most
        /// public methods return at once while it is null.
        /// </summary>
        public PlayerCommonEntity entity;
        public PlayerPartEntity partentity;
        /// <summary>
        /// Cached on first use by the playerFlagCanvas property; name flags and canvas-side titles
        /// are children of this transform.
        /// </summary>
        private Transform playerflagcanvas;
        /// <summary>
        /// Cached on first use by the PlayerHeadInfo property; life bars and the smaller titles are
        /// children of this transform.
        /// </summary>
        private Transform playerheadinfo;
        /// <summary>
        /// Backing field for BattleBundle, filled on the first read of that property.
        /// </summary>
        private AssetBundle biobundle;
        private StringBuilder sb = new StringBuilder("");

        /// <summary>
        /// Maps entity ID to the last non-empty PlayerName seen. The name flag falls back to this
        /// value when the entity's name is empty, and the two lookup methods at the end read it. A
        /// Hashtable indexer gives null for a missing key instead of throwing.
        /// </summary>
        private Hashtable lastName = new Hashtable();
        private Hashtable lastPosition = new Hashtable();

        /// <summary>
        /// Far-away position used to hide a marker without deactivating it; the update methods
        /// write it whenever a flag, bar or title should not be seen.
        /// </summary>
        private Vector3 LimitPosition = new Vector3(-100000, -100000, -10000f);


        /// <summary>
        /// Maps CharacterID to the mech level whose title is on screen (1 to 4), so that when the
        /// level changes the old level's title can be found and removed before the new one is
        /// added.
        /// </summary>
        Dictionary<long, int> mechLv = new Dictionary<long, int>();

        //记录玩家的头顶所有称号（key：playerId value: List<wenzi>）
        private static int TotalTitleCount = 0;
        /// <summary>
        /// Shared layout counters for titles under PlayerHeadInfo. GetTotalTitleCount sets both to
        /// the number of titles the current player holds, and each SetTitlePosition call uses
        /// TitleIndex for its slot and then decrements it, so titles placed one after another get
        /// distinct slots. Being static, they hold whatever the last player left behind.
        /// </summary>
        private static int TitleIndex = 0;


        /// <summary>
        /// Maps entity ID to the title names registered for that player. UpdateTitleWithName adds a
        /// name, and ClearTitleWithName removes it when it destroys the matching object.
        /// </summary>
        Dictionary<int, List<string>> AllPlayerTitleHistory = new Dictionary<int, List<string>>();

        /// <summary>
        /// Maps entity ID to a map from title name to the hierarchy path of the title object,
        /// relative to the parent canvas. For entity 7 and "MVP_TITLE" the path is "7/7MVP_TITLE":
        /// the child "7MVP_TITLE" under the player's object "7".
        /// </summary>
        Dictionary<int, Dictionary<string, string>> AllPlayerTitleName = new Dictionary<int, Dictionary<string, string>>();


        //存储玩家名字对应的名字栏
        private Dictionary<int, string> PlayerNameDic = new Dictionary<int, string>();
        /// <summary>
        /// PlayerNameDic and PlayerLifeBarDic cache the full Find paths
        /// "PlayerFlagCanvas/&lt;id&gt;" and "PlayerHeadInfo/&lt;id&gt;" so the string is built
        /// only once per player. The life bar and title code also read PlayerNameDic to reach the
        /// name flag.
        /// </summary>
        private Dictionary<int, string> PlayerLifeBarDic = new Dictionary<int, string>();

        /// <summary>
        /// Offset in the name flag's local space; UpdatePlayerLifeBar passes it through
        /// TransformPoint so the bar sits 75 local units below the name and follows the flag's
        /// scale and rotation.
        /// </summary>
        private Vector3 blodBarPos = new Vector3(0, -75, 0);

        //头顶称号的位置
        private Vector3 headTitlePos = new Vector3(0, 70, 0);
        /// <summary>
        /// headTitlePos is the local position of a title under the flag canvas; normalTitlePos is
        /// the center point, in the name flag's space, around which SetTitlePosition spreads titles
        /// under PlayerHeadInfo.
        /// </summary>
        private Vector3 normalTitlePos = new Vector3(0, 60, 0);
        /// <summary>
        /// Written to the name flag's first child (the name text) on each UpdatePlayerName call.
        /// </summary>
        private Vector3 namePos = new Vector3(0, 0, 0);
        /// <summary>
        /// Written to the name flag's second child, the favor counter shown under the death rule,
        /// on each UpdatePlayerName call.
        /// </summary>
        private Vector3 favorPos = new Vector3(30, 0, 0);

        /// <summary>
        /// Created eagerly with the class; the private constructor below keeps it the only
        /// instance.
        /// </summary>
        private static PlayerFlagManager instance = new PlayerFlagManager();
        private PlayerFlagManager()
        {
        }
        /// <summary>
        /// Entry point for all callers; it gives the single eagerly created instance.
        /// </summary>
        public static PlayerFlagManager Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Finds the canvas on the first read and again after the cached object is destroyed, since
        /// a destroyed Unity object compares equal to null. The scene must then hold an active
        /// object named "PlayerFlagCanvas": GameObject.Find returns null otherwise and reading
        /// transform from it throws.
        /// </summary>
        public Transform playerFlagCanvas
        {
            get
            {
                if (playerflagcanvas == null) playerflagcanvas = GameObject.Find("PlayerFlagCanvas").transform;
                return playerflagcanvas;
            }
        }
        /// <summary>
        /// Same lazy lookup as playerFlagCanvas, for the "PlayerHeadInfo" object that holds life
        /// bars and head titles.
        /// </summary>
        public Transform PlayerHeadInfo
        {
            get
            {
                if (playerheadinfo == null) playerheadinfo = GameObject.Find("PlayerHeadInfo").transform;
                return playerheadinfo;
            }
        }
        /// <summary>
        /// Fetches the battle scene bundle from the asset manager on first use and keeps it; it is
        /// fetched again only while the cached value is null.
        /// </summary>
        public AssetBundle BattleBundle
        {
            get
            {
                if (biobundle == null)
                {
                    biobundle = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset");
                }
                return biobundle;
            }
        }
        /// <summary>
        /// Creates the name flag for entity once and names it with the entity ID, the key that
        /// UpdatePlayerName, CheckEntitiesError and CleanPlayerName use to find it again. In bio
        /// mode the prefab depends on the career, and a career that matches none of the checks gets
        /// no flag. Other modes use the HumanFlag prefab for everyone.
        /// </summary>
        public void GeneratePlayerName()
        {
            if (entity == null)
                return;
            // A flag already named with this ID means the player was generated before, so repeated
            // calls create no duplicates.
            if (playerFlagCanvas.Find(entity.ID.ToString()) != null)
                return;

            GameObject newplayer;
            // The career checks below run in sequence, so a later match replaces the object an
            // earlier one assigned to newplayer.
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                newplayer = null;
                if (PlayerCareerConstant.isHumanity(entity.Career) || PlayerCareerConstant.isDoun(entity.Career))
                {
                    newplayer = GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset", "HumanFlag"), Vector3.zero, Quaternion.identity) as GameObject;
                }
                if (PlayerCareerConstant.isEmpress(entity.Career))
                {
                    // Empress careers split into a queen flag and a mother flag.
                    if (PlayerCareerConstant.isQueen(entity.Career))
                    {
                        newplayer = GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset", "QueenFlag"), Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        newplayer = GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset", "MotherFlag"), Vector3.zero, Quaternion.identity) as GameObject;
                    }

                }
                if (PlayerCareerConstant.isHero(entity.Career))
                {
                    newplayer = GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset", "HeroFlag"), Vector3.zero, Quaternion.identity) as GameObject;
                }
                // Only a created clone is parented and renamed; with no matching career nothing
                // happens.
                if (newplayer != null)
                {
                    newplayer.transform.SetParent(playerFlagCanvas);
                    newplayer.name = entity.ID.ToString();
                }

            }
            else
            {
                // Outside bio mode every career uses the same flag prefab.
                newplayer = GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset", "HumanFlag"), Vector3.zero, Quaternion.identity) as GameObject;
                if (newplayer != null)
                {
                    newplayer.transform.SetParent(playerFlagCanvas);
                    newplayer.name = entity.ID.ToString();
                }
            }
        }
        /// <summary>
        /// Creates the life bar clone under PlayerHeadInfo, named with the entity ID, once per
        /// player. UpdatePlayerLifeBar later finds it through the path cached in PlayerLifeBarDic.
        /// </summary>
        public void GeneratePlayerLifeBar()
        {
            if (entity == null)
                return;
            // The name check makes repeated calls harmless: an existing bar ends the method.
            if (PlayerHeadInfo.Find(entity.ID.ToString()) != null)
                return;

            GameObject lifebar;


            lifebar = GameObject.Instantiate(BattleUtility.LoadAsset("Scenes/scene_battle_asset", "LifeBar"), Vector3.zero, Quaternion.identity) as GameObject;
            if (lifebar != null)
            {
                lifebar.transform.SetParent(PlayerHeadInfo);
                lifebar.name = entity.ID.ToString();
            }
        }
        /// <summary>
        /// Rebuilds every title for entity. GetPlayerEntityInfo gathers the player's info and role
        /// flags, and GetTotalTitleCount sets the layout counters. That count must come first,
        /// because the updaters below place head titles through SetTitlePosition. Each updater
        /// checks the race type itself and does nothing outside its mode. titleName is passed down
        /// the chain, but each updater sets its own name before using it.
        /// </summary>
        public void UpdatePlayerTitle()
        {
            if (entity == null)
                return;

            PlayerInfoListModel info;
            long cid;
            bool isBigHeadHero;
            bool isBigHeadKing;
            bool isGhostKing;
            bool isNormal;
            bool isMech;
            string titleName;
            // Besides the out values, this fixes cid: the info list's ID for entity.ID, or
            // CharacterID when that lookup gives 0.
            GetPlayerEntityInfo(out info, out cid, out isBigHeadHero, out isBigHeadKing, out isGhostKing, out isMech, out isNormal, out titleName);

            // Must run before the updaters, since SetTitlePosition reads the counters it sets.
            GetTotalTitleCount();

            //以下是全服称号，‘寻仇者’暂定
            if (!Rule.isBioMode(BattleGameManager.Instance.RaceType) && !Rule.isPve(BattleGameManager.Instance.RaceType))
            {

                // Shown on a player when getKillPlayerID for the local player's character returns
                // this entity's ID, and removed otherwise; bio and PvE races skip it.
                titleName = "Killer";
                // The null check on MyEntity comes first so the call to getKillPlayerID can read
                // its CharacterID.
                if (MyPlayerManager.Instance.MyEntity != null && info.getKillPlayerID(MyPlayerManager.Instance.MyEntity.CharacterID) == entity.ID)
                {
                    UpdateTitleWithName(titleName, playerFlagCanvas);
                }
                else
                {
                    ClearTitleWithName(titleName, playerFlagCanvas);
                }

            }
            // Each line below returns the last title name it handled; the next updater replaces
            // it.
            titleName = UpdateBigHeadPlayerTitle(titleName, isBigHeadHero, isBigHeadKing, info, cid, isNormal);
            titleName = UpdateBioAndNormalPlayerTitle(titleName, info, cid, isNormal);
            titleName = UpdateExplodePlayerTitle(titleName, isGhostKing, info, cid, isNormal);
            // Looks only at the entity's state flags, so it takes none of the shared values.
            UpdateFinalBioPlayerTitle();//final bio title
            titleName = UpdateBountyPlayerTitle(titleName, info, cid);
            titleName = UpdateBladeStrongHoldPlayerTitle(titleName, info, cid);
            titleName = UpdateMechPlayerTitle(isMech, titleName, info, cid);

            // Comes last so the rob-chicken title is placed after the others in the same frame.
            UpdateRobChickenTitle(titleName, info, cid);
        }

        /// <summary>
        /// Rob-chicken version of UpdateTitleWithName: the title is an image with a count text
        /// child, and it moves between the two canvases depending on distance to the local player
        /// and egg count. The name and path rules match the shared title methods, so
        /// ClearTitleWithName can remove it from either parent.
        /// </summary>
        private void UpdateRobChickenTitle(string titleName, PlayerInfoListModel info, long cid)
        {
            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                if (entity == null)
                    return;

                // Registers the player in both history maps on first use, so the lookups below
                // cannot miss.
                if (!AllPlayerTitleHistory.ContainsKey(entity.ID))
                {
                    AllPlayerTitleHistory.Add(entity.ID, new List<string>());
                    AllPlayerTitleName.Add(entity.ID, new Dictionary<string, string>());
                }

                List<string> history = AllPlayerTitleHistory[entity.ID];
                Dictionary<string, string> historyName = AllPlayerTitleName[entity.ID];

                string chickenTitle = "chicken_mvp";

                // Default parent; the distance test below sets it in both branches.
                Transform parent = PlayerHeadInfo;

                //用来判断自己和别人的距离
                PlayerEntity me = MyPlayerManager.Instance.MyEntity;
                // Reads this player's position from the current snapshot by entity ID; me is the
                // local player.
                PlayerEntity other = SnapshotManager.Instance.NowSnapshot.Entities[entity.ID] as PlayerEntity;
                // Egg count for this player's character, shown below as the "x<n>" text.
                int egg_num = BattleGameManager.Instance.PlayerInfoList.getChickenNum(entity.CharacterID);


                // Both vectors swap Y and Z in the same way, so the distance equals the plain
                // distance between the two positions. Within 3600 units and at 10 or more eggs the
                // title moves to the flag canvas; 12 eggs at 2000 units goes to the canvas, 12
                // eggs at 4000 units or 9 eggs at 1000 units stays on PlayerHeadInfo. The copy
                // under the other parent is cleared first so only one exists.
                if (Vector3.Distance(new Vector3(me.X, me.Z, me.Y), new Vector3(other.X, other.Z, other.Y)) < 3600f && egg_num >= 10)
                {
                    ClearTitleWithName(chickenTitle, PlayerHeadInfo);
                    parent = playerFlagCanvas;
                }
                else
                {
                    ClearTitleWithName(chickenTitle, playerFlagCanvas);
                    parent = PlayerHeadInfo;
                }

                // First use stores the path "<id>/<id>chicken_mvp" so the object can be found by
                // Find relative to either parent.
                if (!history.Contains(chickenTitle))
                {
                    titleName = entity.ID.ToString() + "/" + entity.ID.ToString() + chickenTitle;
                    history.Add(chickenTitle);
                    historyName.Add(chickenTitle, titleName);
                }
                else
                {
                    titleName = historyName[chickenTitle];
                }

                GameObject obj = null;
                Text text0 = null;
                // The player's flag or bar under the chosen parent must already exist; until then
                // nothing is created and no count is written.
                if (parent.Find(entity.ID.ToString()) == null)
                {
                    return;
                }
                else
                {
                    // The image is built only when no title object exists yet; later calls reuse
                    // it and only refresh its count.
                    if (parent.Find(titleName) == null)
                    {
                        Sprite titlesprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", chickenTitle);
                        obj = new GameObject();
                        Image image = obj.AddComponent<Image>();
                        image.sprite = titlesprite;
                        image.SetNativeSize();
                        obj.transform.SetParent(parent.Find(entity.ID.ToString()));
                        obj.transform.SetAsLastSibling();
                        // Height is squashed to two thirds of the sprite's native size.
                        obj.transform.localScale = new Vector3(1, 2f / 3, 1) * 1f;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.name = entity.ID + chickenTitle;



                        // The text child is named "HeadRobChickenNum" because the reuse branch
                        // below finds it by that path.
                        text0 = new GameObject().AddComponent<Text>();
                        text0.name = "HeadRobChickenNum";
                        text0.transform.SetParent(obj.transform);
                        text0.resizeTextForBestFit = true;
                        text0.alignment = TextAnchor.MiddleLeft;
                        // The text size comes from best-fit resizing; only font, color, alignment
                        // and a left pivot 20 units right of the image center are fixed.
                        text0.font = BattleUtility.LoadAsset<Font>("Scenes/scene_common_asset", "DroidSansFallback");
                        text0.color = new Color32(255, 216, 0, 255);
                        text0.rectTransform.pivot = new Vector2(0, 0.5f);
                        text0.rectTransform.anchoredPosition = new Vector3(20, 0, 0);
                        text0.transform.localRotation = Quaternion.identity;
                    }
                    else
                    {
                        obj = parent.Find(titleName).gameObject;
                        // On reuse both the title object and its count text are looked up by path
                        // from the parent.
                        text0 = parent.Find(titleName + "/" + "HeadRobChickenNum").GetComponent<Text>();
                    }


                }
                // Runs on every call so the count follows the info list; 12 eggs shows "x12".
                if (text0 != null)
                {
                    text0.transform.localScale = Vector3.one;
                    text0.text = "x" + egg_num;
                }

                //以下代码用于指定在第一视角中是否显示游戏UI
                if (entity.ID == MyPlayerManager.Instance.MyEntity.ID)
                {
                    // On the local player's own markers the title is hidden unless the player is
                    // an observer in an observerMode other than 1; the same test appears in every
                    // marker updater.
                    if (!MyPlayerManager.Instance.isObserver || ClientEntityManager.Instance.observerMode == 1)
                    {
                        obj.transform.position = LimitPosition;
                        return;
                    }
                }
                // Under PlayerHeadInfo the title is turned 180 degrees and put into its row slot;
                // on the flag canvas it is enlarged to 1.3 and put at headTitlePos.
                if (parent.Equals(PlayerHeadInfo))
                {
                    obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    SetTitlePosition(obj);
                }
                if (parent.Equals(playerFlagCanvas))
                {
                    obj.transform.localScale = Vector3.one * 1.3f;
                    obj.transform.localPosition = headTitlePos;

                }
            }
        }


        /// <summary>
        /// Big-head mode titles. The hero or king title goes on the flag canvas and is styled by
        /// whether the player shares the local team. The wet and bz titles go on PlayerHeadInfo and
        /// only for players with none of the special roles. Outside big-head mode nothing is done
        /// and titleName comes back unchanged.
        /// </summary>
        private string UpdateBigHeadPlayerTitle(string titleName, bool isBigHeadHero, bool isBigHeadKing, PlayerInfoListModel info, long cid, bool isNormal)
        {
            //四个背头的头顶标识显示,以及桶上的背头称号渐变
            if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
            {
                // Hero and king share the sprite name "bighead_police", so only one of them can
                // exist per player; they differ only in the TextAttribute given when the object is
                // first built.
                titleName = "bigheadhero_police";
                BaseAttribute[] atrs = null;
                if (isBigHeadHero)
                {
                    // Gradient and outline colors differ between the local player's team and the
                    // others.
                    if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                    {
                        atrs = new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ffffff"), GameObjectExt.ConvetFromHtml(default(Color), "#ddffff")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#0d51c1"), 1f) };
                    }
                    else
                    {
                        atrs = new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ffffff"), GameObjectExt.ConvetFromHtml(default(Color), "#facefa")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#c80e00"), 1f) };
                    }

                    // The attribute is applied only when the title object is created, so a player
                    // who changes team keeps the styling the object was first built with.
                    UpdateTitleWithName(titleName, new TextAttribute(14, 44, FontStyle.BoldAndItalic, atrs), playerFlagCanvas);


                }
                else if (isBigHeadKing)
                {
                    if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                    {
                        atrs = new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ffffff"), GameObjectExt.ConvetFromHtml(default(Color), "#18d1ff")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 2f) };
                    }
                    else
                    {
                        atrs = new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ffffff"), GameObjectExt.ConvetFromHtml(default(Color), "#ff4e18")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 2f) };
                    }
                    UpdateTitleWithName(titleName, new TextAttribute(14, 50, FontStyle.BoldAndItalic, atrs), playerFlagCanvas);
                }
                else
                {
                    // Neither role: any hero or king title is removed.
                    ClearTitleWithName(titleName, playerFlagCanvas);
                }

                //以下是桶上的背头称号处理方案
                titleName = "bighead_wet";
                // Shown only while getWet holds and the player has no special role; it is removed
                // otherwise.
                if (info.getWet(cid) && isNormal)
                {
                    atrs = new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#16f3f9"), GameObjectExt.ConvetFromHtml(default(Color), "#db0d48")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f), new ShadowAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 2f) };
                    UpdateTitleWithName(titleName, new TextAttribute(16, 224, FontStyle.BoldAndItalic, atrs), PlayerHeadInfo);

                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }

                //使用新称号来表示屠夫
                titleName = "bighead_bz";
                // getKillBigheadKing is checked before getBigheadKing, and both use the sprite
                // "bighead_bz", so one object stands for either state and keeps the styling it was
                // built with.
                if (info.getKillBigheadKing(cid) && isNormal)
                {
                    atrs = new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#f81100"), GameObjectExt.ConvetFromHtml(default(Color), "#f7ed22"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f)
                        , new ShadowAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 2f) };
                    UpdateTitleWithName(titleName, new TextAttribute(16, 221, FontStyle.Bold, atrs), PlayerHeadInfo);
                }
                else if (info.getBigheadKing(cid) && isNormal)
                {
                    atrs = new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ffff5a"), GameObjectExt.ConvetFromHtml(default(Color), "#ffa200")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f), new ShadowAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 2f) };
                    UpdateTitleWithName(titleName, new TextAttribute(16, 220, FontStyle.BoldAndItalic, atrs), PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }


            }


            // Outside big-head mode this is the value passed in; inside, it is "bighead_bz".
            return titleName;
        }

        /// <summary>
        /// Mech mode titles. A player in a mech gets one level title on the flag canvas, named by
        /// getMechName from a level clamped to 1 to 4. mechLv records the level shown so a change
        /// removes the old title first. A player out of a mech loses any recorded level title and
        /// instead gets the MVP, ace and KD titles on PlayerHeadInfo.
        /// </summary>
        private string UpdateMechPlayerTitle(bool isMech, string titleName, PlayerInfoListModel info, long cid)
        {
            if (Rule.isMechRule(BattleGameManager.Instance.RaceType))
            {
                if (isMech)
                {
                    int lv = BattleGameManager.Instance.PlayerInfoList.getLv(entity.CharacterID);

                    // Levels outside 1 to 4 are pulled in: 0 becomes 1 and 6 becomes 4, so
                    // getMechName never returns its empty fallback here.
                    lv = Mathf.Clamp(lv, 1, 4);
                    titleName = getMechName(lv);
                    // A stored level that differs from the new one names the old title to remove;
                    // the new level is then stored.
                    if (mechLv.ContainsKey(entity.CharacterID))
                    {
                        if (mechLv[entity.CharacterID] != lv)
                        {
                            // titleName briefly holds the old level's name for the clear and is
                            // not set back, so the update below re-adds the old name.
                            titleName = getMechName(mechLv[entity.CharacterID]);//clear title
                            ClearTitleWithName(titleName, playerflagcanvas);
                            mechLv[entity.CharacterID] = lv;
                        }
                    }
                    else
                    {
                        mechLv[entity.CharacterID] = lv;
                    }
                    // With no level change this refreshes the current level title.
                    UpdateTitleWithName(titleName, playerFlagCanvas);


                }
                else
                {
                    // Having left the mech, the player loses the level title it last showed, and
                    // its level record is dropped.
                    if (mechLv.ContainsKey(entity.CharacterID))
                    {
                        titleName = getMechName(mechLv[entity.CharacterID]);
                        ClearTitleWithName(titleName, playerflagcanvas);
                        mechLv.Remove(entity.CharacterID);
                    }
                    titleName = "mech_mvp";

                    // The three titles below are independent; each is added or removed on its own
                    // info flag.
                    if (info.getMvp(cid))
                    {
                        UpdateTitleWithName(titleName, PlayerHeadInfo);

                    }
                    else
                    {
                        ClearTitleWithName(titleName, PlayerHeadInfo);
                    }

                    titleName = "mech_ace";

                    if (info.getAce1(cid))
                    {
                        UpdateTitleWithName(titleName, PlayerHeadInfo);

                    }
                    else
                    {
                        ClearTitleWithName(titleName, PlayerHeadInfo);
                    }
                    titleName = "mech_kd";

                    if (info.getKD(cid))
                    {
                        UpdateTitleWithName(titleName, PlayerHeadInfo);

                    }
                    else
                    {
                        ClearTitleWithName(titleName, PlayerHeadInfo);
                    }



                }
            }

            // Gives the last title name handled, or the input outside mech mode.
            return titleName;
        }

        /// <summary>
        /// Final-bio races only: the "Antidote_TITLE" title on the flag canvas follows the bit that
        /// 0x8000000u selects in PlayerStateFlag. FlagAnimation gives this title a fade when it is
        /// first created.
        /// </summary>
        private void UpdateFinalBioPlayerTitle()
        {
            if (BattleGameManager.Instance.RaceType == RaceType.FinalBio)
            {

                if ((entity.PlayerStateFlag & 0x8000000u) != 0)
                {
                    UpdateTitleWithName("Antidote_TITLE", playerFlagCanvas);
                }
                else
                {
                    ClearTitleWithName("Antidote_TITLE", playerFlagCanvas);
                }

            }
        }

        /// <summary>
        /// Bounty races: "GoldHunter" on PlayerHeadInfo follows getGoldHunter for this character.
        /// </summary>
        private string UpdateBountyPlayerTitle(string titleName, PlayerInfoListModel info, long cid)
        {
            if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
            {
                titleName = "GoldHunter";

                if (info.getGoldHunter(cid))
                {
                    UpdateTitleWithName(titleName, PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
            }
            return titleName;
        }
        /// <summary>
        /// Blade-stronghold races: two independent titles on PlayerHeadInfo follow getBlaster and
        /// getSpecialists, each with its own text style built at creation.
        /// </summary>
        private string UpdateBladeStrongHoldPlayerTitle(string titleName, PlayerInfoListModel info, long cid)
        {
            if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
            {
                titleName = "bladestronghold_hide_title";
                if (info.getBlaster(cid))
                {
                    UpdateTitleWithName(titleName
                        , new TextAttribute(14, 2406, FontStyle.Bold,
                        new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#F7F3D6FF")
                        , GameObjectExt.ConvetFromHtml(default(Color), "#DE7D00FF"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f))
                        , PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
                titleName = "bladestronghold_open_title";
                if (info.getSpecialists(cid))
                {
                    UpdateTitleWithName(titleName
                        , new TextAttribute(14, 2407, FontStyle.Bold,
                        new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#E7EFDEFF")
                        , GameObjectExt.ConvetFromHtml(default(Color), "#56BFBEFF"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f))
                        , PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }



            }
            return titleName;
        }

        /// <summary>
        /// Rank titles for the races that use them. Mech and rob-chicken races return "" at once,
        /// since their own updaters handle those titles. Bio races use styled "_BIO_" variants of
        /// ace, second and third, and other races use plain sprites. KD king and MVP are the same
        /// everywhere. Every title requires isNormal, so players with a special role lose them.
        /// </summary>
        private string UpdateBioAndNormalPlayerTitle(string titleName, PlayerInfoListModel info, long cid, bool isNormal)
        {
            if (Rule.isMechRule(BattleGameManager.Instance.RaceType))
                return "";

            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
                return "";

            // Bio variants carry a TextAttribute; it takes effect only when the object is first
            // built.
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                //ACE
                titleName = "ACE_BIO_TITLE";
                if (info.getAce1(cid) && isNormal)
                {
                    UpdateTitleWithName(titleName, new TextAttribute(20, 156, FontStyle.Bold,
                        new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ffe281"), GameObjectExt.ConvetFromHtml(default(Color), "#f01111"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f))
                        , PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
            }
            else {
                titleName = "ACE_TITLE";
                if (info.getAce1(cid) && isNormal)
                {
                    UpdateTitleWithName(titleName, PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
            }
            //2nd
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                titleName = "2ND_BIO_TITLE";
                if (info.getAce2(cid) && isNormal)
                {
                    UpdateTitleWithName(titleName, new TextAttribute(20, 187, FontStyle.Bold,
                        new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#9afc8d"), GameObjectExt.ConvetFromHtml(default(Color), "#20c40a"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f))
                        , PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
            }
            else
            {
                titleName = "2ND_TITLE";
                if (info.getAce2(cid) && isNormal)
                {
                    UpdateTitleWithName(titleName, PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
            }
            //3rd
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                titleName = "3RD_BIO_TITLE";
                if (info.getAce3(cid) && isNormal)
                {
                    UpdateTitleWithName(titleName, new TextAttribute(18, 190, FontStyle.Bold,
                        new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#93ffff"), GameObjectExt.ConvetFromHtml(default(Color), "#07a2b5"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f))
                        , PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
            }
            else
            {
                titleName = "3RD_TITLE";
                if (info.getAce3(cid) && isNormal)
                {
                    UpdateTitleWithName(titleName, PlayerHeadInfo);
                }
                else
                {
                    ClearTitleWithName(titleName, PlayerHeadInfo);
                }
            }
            //KDKing

            titleName = "KDKing_TITLE";
            if (info.getKD(cid) && isNormal)
            {
                UpdateTitleWithName(titleName, PlayerHeadInfo);
            }
            else
            {
                ClearTitleWithName(titleName, PlayerHeadInfo);
            }
            //MVP
            titleName = "MVP_TITLE";
            if (info.getMvp(cid) && isNormal)
            {
                UpdateTitleWithName(titleName, PlayerHeadInfo);
            }
            else
            {
                ClearTitleWithName(titleName, PlayerHeadInfo);
            }
            // Always "MVP_TITLE" when this point is reached.
            return titleName;
        }

        /// <summary>
        /// Bomb race titles. In the ghost variant the carrier, known from isGhostKing, gets a
        /// styled "ghostking" title and players with getTerminator get "ghostTerminator". In the
        /// other variant a teammate holding C4 gets "C4". While a carrier is shown, its snapshot
        /// position is raised as "UpdateC4Position" on every call.
        /// </summary>
        private string UpdateExplodePlayerTitle(string titleName, bool isGhostKing, PlayerInfoListModel info, long cid, bool isNormal)
        {
            //C4显示
            if (Rule.isExploade(BattleGameManager.Instance.RaceType))
            {

                if (Rule.isGhostExpode(BattleGameManager.Instance.RaceType))
                {
                    //可步行C4
                    //幽灵炸弹王使用称号系统显示
                    titleName = "ghostking";
                    // isGhostKing already holds only for the local player's teammates, so enemies
                    // never see or report the carrier here.
                    if (isGhostKing)
                    {
                        Vector3 pos = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);
                        // The event takes a Vector3D built from the Unity-space snapshot position.
                        EventManager.Instance.RaiseEvent("UpdateC4Position", new Vector3D(pos.x, pos.y, pos.z), null, true);
                        UpdateTitleWithName(titleName, new TextAttribute(14, 209, FontStyle.Bold,
                        new GradientAttr(
                            GameObjectExt.ConvetFromHtml(default(Color), "#FDA437FF")
                            , GameObjectExt.ConvetFromHtml(default(Color), "#FD340FFF"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000C4"), 1))
                        , PlayerHeadInfo);
                    }
                    else
                    {
                        ClearTitleWithName(titleName, PlayerHeadInfo);
                    }

                    //后胸的称号渐变

                    titleName = "ghostTerminator";
                    if (info.getTerminator(cid) && isNormal)
                    {
                        UpdateTitleWithName(titleName, new TextAttribute(16, 227, FontStyle.Bold,
                        new GradientAttr(
                            GameObjectExt.ConvetFromHtml(default(Color), "#f5f7fe")
                            , GameObjectExt.ConvetFromHtml(default(Color), "#436adf"))
                        , new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1)
                        , new ShadowAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 2))
                        , PlayerHeadInfo);
                    }
                    else
                    {
                        ClearTitleWithName(titleName, PlayerHeadInfo);
                    }

                }
                else
                {
                    //不可步行C4
                    titleName = "C4";
                    // The team check keeps the C4 title and position event limited to the local
                    // player's teammates.
                    if (entity.Team == MyPlayerManager.Instance.MyEntity.Team && info.getHasC4(cid) && isNormal)
                    {
                        Vector3 pos = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);
                        EventManager.Instance.RaiseEvent("UpdateC4Position", new Vector3D(pos.x, pos.y, pos.z), null, true);
                        UpdateTitleWithName(titleName, PlayerHeadInfo);
                    }
                    else
                    {
                        ClearTitleWithName(titleName, PlayerHeadInfo);
                    }
                }

            }
            return titleName;
        }

        /// <summary>
        /// Names the mech level title: "mech_selfhero&lt;lv&gt;" for the local player's team,
        /// "mech_targethero&lt;lv&gt;" for others. Levels outside 1 to 4 return "".
        /// </summary>
        private string getMechName(int lv)
        {
            if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
            {
                switch (lv)
                {
                    case 1:
                        return "mech_selfhero1";
                    case 2:
                        return "mech_selfhero2";
                    case 3:
                        return "mech_selfhero3";
                    case 4:
                        return "mech_selfhero4";
                }
            }
            else
            {
                switch (lv)
                {
                    case 1:
                        return "mech_targethero1";
                    case 2:
                        return "mech_targethero2";
                    case 3:
                        return "mech_targethero3";
                    case 4:
                        return "mech_targethero4";
                }
            }
            return "";
        }

        /// <summary>
        /// Collects what the title updaters share. cid comes from getCidFromId, and 0 counts as a
        /// failed lookup that falls back to entity.CharacterID. The role flags come from the
        /// career, the info list level and the race type. isNormal is true only when the player is
        /// none of hero, king, empress, ghost carrier or mech; a hero career therefore hides the
        /// rank titles.
        /// </summary>
        private void GetPlayerEntityInfo(out PlayerInfoListModel info
            , out long cid
            , out bool isBigHeadHero
            , out bool isBigHeadKing
            , out bool isGhostKing
            , out bool isMech
            , out bool isNormal
            , out string titleName)
        {
            info = BattleGameManager.Instance.PlayerInfoList;
            cid = info.getCidFromId(entity.ID);

            bool isIdChanged = cid == 0;

            if (isIdChanged)
            {
                cid = entity.CharacterID;
            }
            bool isBigHeadEmpress = PlayerCareerConstant.isEmpress(entity.Career);
            isBigHeadHero = PlayerCareerConstant.isHero(entity.Career);
            isMech = PlayerCareerConstant.isMech(entity.Career);
            // King means level 5 in the info list for a non-hero career; a level of 4 or a hero
            // career gives false.
            isBigHeadKing = !PlayerCareerConstant.isHero(entity.Career) && info.getLv(cid) == 5;
            //是否是幽灵炸弹王
            isGhostKing = Rule.isGhostExpode(BattleGameManager.Instance.RaceType)
            && entity.Team == MyPlayerManager.Instance.MyEntity.Team
            && info.getHasC4(cid);

            isNormal = !isBigHeadHero && !isBigHeadKing && !isBigHeadEmpress && !isGhostKing && !isMech;

            // Starts empty; each updater sets its own name before using it.
            titleName = "";
        }

        /// <summary>
        /// Removes markers for players who have left. For each child of the flag canvas it looks
        /// for a player in ThirdPlayerManager's entity list whose ID string equals the child's
        /// name. When none matches, the life bar and name flag with that name are destroyed.
        /// </summary>
        public void CheckEntitiesError()
        {


            IList<PlayerEntity> players = ThirdPlayerManager.Instance.Entities;

            for (int i = 0; i < playerFlagCanvas.childCount; i++)
            {
                // Set to true when a matching player is found, which keeps that child's markers.
                bool hasError = false;
                for (int j = 0; j < players.Count; j++)
                {


                    if (playerFlagCanvas.GetChild(i).name.Equals(players[j].ID.ToString()))
                    {

                        hasError = true;
                        break;
                    }

                }

                if (!hasError)
                {
                    // The string overloads only destroy objects by name; the dictionaries keyed by
                    // this player stay as they are.
                    CleanPlayerLifeBar(playerflagcanvas.GetChild(i).name);
                    CleanPlayerName(playerflagcanvas.GetChild(i).name);


                }


            }

        }
        /// <summary>
        /// 部分生成Canvas具有延时性，但更新需要逐帧执行，所以控制参数与生成分两个函数
        /// </summary>
        public void UpdatePlayerName()
        {

            // Per-frame counterpart of GeneratePlayerName: it does nothing until the flag exists,
            // then sets its position, facing, scale, text and image color. Which players are shown
            // depends on race type, the local player's career and team, and the entity's career.
            if (entity == null)
                return;

            // The path is built once per player and kept in PlayerNameDic; UpdatePlayerLifeBar and
            // SetTitlePosition read it from there, so this method has to run for a player before
            // them.
            string uniquePlayerName = "";
            if (PlayerNameDic.ContainsKey(entity.ID))
                uniquePlayerName = PlayerNameDic[entity.ID];
            else
            {
                uniquePlayerName = "PlayerFlagCanvas/" + entity.ID.ToString();
                PlayerNameDic.Add(entity.ID, uniquePlayerName);
            }

            // GameObject.Find with a path finds the child named by ID under the canvas; before
            // GeneratePlayerName has made it, the update stops here.
            GameObject player = GameObject.Find(uniquePlayerName);
            if (player == null)
                return;

            if (MyPlayerManager.Instance.MyEntity == null)
                return;
            // With names turned off the flag is parked far away, and the steps below are skipped.
            if (BattleConfig.ShowName == false)
            {
                player.transform.position = LimitPosition;
                return;
            }

            if (entity.ID == MyPlayerManager.Instance.MyEntity.ID)
            {
                //不是上帝视角就关掉
                if (!MyPlayerManager.Instance.isObserver || ClientEntityManager.Instance.observerMode == 1)
                {
                    player.transform.position = LimitPosition;
                    return;
                }
            }


            // Head height for the career, scaled by the entity's head enlargement; see
            // GetCareerOffset.
            Vector3 offset = GetCareerOffset(entity.Career);


            Vector3 playerPosition = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID) + offset;
            if (RenderManager.Instance.FirstPerson == null)
                return;
            Camera playerCamera = RenderManager.Instance.FirstPerson.MainCamera;
            if (playerCamera == null)
                return;
            Vector3 cameraPosition = playerCamera.transform.position;
            // Viewport x and y in 0 to 1 mean on screen, and z is depth in front of the camera.
            Vector3 viewportPosition = playerCamera.WorldToViewportPoint(playerPosition);
            // Remembers the latest non-empty name so later frames with an empty PlayerName can
            // still show it.
            if (!entity.PlayerName.Equals(""))
            {
                lastName[entity.ID] = entity.PlayerName;
            }

            player.transform.GetChild(0).transform.localPosition = namePos;
            player.transform.GetChild(1).transform.localPosition = favorPos;
            // True only when the point is inside the screen rectangle and in front of the camera.
            // Viewport (0.5, 0.5, 300) passes; x 1.2 or a negative z fails, and the dot product
            // with the camera forward also excludes points behind it.
            bool shouldShowName = viewportPosition.x >= 0 && viewportPosition.x <= 1 &&
               viewportPosition.y >= 0 && viewportPosition.y <= 1 &&
              Vector3.Dot(playerCamera.transform.forward, playerPosition - cameraPosition) > 0 && viewportPosition.z > 0;

            // Pointing the flag's forward along the camera-to-player direction turns its face
            // toward the camera.
            player.transform.forward = (playerPosition - cameraPosition).normalized;

            // Scale grows with distance so the flag keeps a readable size on screen: the distance
            // is clamped to 800 to 10000 and divided by 800. At 400 units the scale is 1, at 2400
            // it is 3, beyond 10000 it stays 12.5. Rob-chicken races use 1600, so 3200 units gives
            // 2.
            float dis = Vector3.Distance(SnapshotManager.Instance.GetEntityPositionUnity(entity.ID), SnapshotManager.Instance.GetEntityPositionUnity(MyPlayerManager.Instance.MyEntity.ID));
            float norDis = 800f;
            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                norDis = 1600f;
                dis = Mathf.Clamp(dis, norDis, 10000);
                player.transform.localScale = Vector3.one * dis / norDis;
            }
            else
            {

                dis = Mathf.Clamp(dis, norDis, 10000);
                player.transform.localScale = Vector3.one * dis / norDis;
            }
            // The favor counter in the second child is used only by the death rule and is hidden
            // in all other races.
            if (!Rule.isDeathRule(BattleGameManager.Instance.RaceType))
            {
                if (player.transform.childCount >= 2) GameObjectExt.setActiveByMove(player.transform.GetChild(1).gameObject, false);
            }


            //bio
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                // Bio races: a human local player sees flags of empresses, humans and heroes,
                // drawn through ShowName in human mode. An empress or hero local player sees every
                // visible flag. A doun local player sees empresses, douns and heroes. Flags not
                // shown are parked at LimitPosition.
                if (PlayerCareerConstant.isHumanity(MyPlayerManager.Instance.MyEntity.Career))
                {

                    if (shouldShowName && ((PlayerCareerConstant.isEmpress(entity.Career) || PlayerCareerConstant.isHumanity(entity.Career)) || PlayerCareerConstant.isHero(entity.Career)))
                    {
                        ShowName(player, playerPosition, true);
                    }
                    else
                        player.transform.position = LimitPosition;
                }
                if (PlayerCareerConstant.isEmpress(MyPlayerManager.Instance.MyEntity.Career) || PlayerCareerConstant.isHero(MyPlayerManager.Instance.MyEntity.Career))
                {
                    if (shouldShowName)
                    {
                        ShowName(player, playerPosition, false);
                    }
                    else
                        player.transform.position = LimitPosition;
                }
                if (PlayerCareerConstant.isDoun(MyPlayerManager.Instance.MyEntity.Career))
                {
                    if (shouldShowName && (PlayerCareerConstant.isEmpress(entity.Career) || PlayerCareerConstant.isDoun(entity.Career) || PlayerCareerConstant.isHero(entity.Career)))
                    {
                        ShowName(player, playerPosition, false);
                    }
                    else
                        player.transform.position = LimitPosition;
                }
            }
            else
            {
                // Other races, local player not a hero: flags are shown for teammates, mechs,
                // heroes, and everyone in rob-chicken races, but the name text is filled only for
                // teammates.
                if (!PlayerCareerConstant.isHero(MyPlayerManager.Instance.MyEntity.Career))
                {
                    //普通是玩家角色时 只能看到队友
                    if (entity.Team == MyPlayerManager.Instance.MyEntity.Team
                       || PlayerCareerConstant.isMech(entity.Career) || PlayerCareerConstant.isHero(entity.Career) || Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
                    {
                        if (shouldShowName)
                        {
                            // The flag image is cleared so only the text child shows for these
                            // players.
                            player.GetComponent<Image>().color = Color.clear;
                            if (!entity.PlayerName.Equals(""))
                            {
                                if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                                    player.transform.GetChild(0).GetComponent<Text>().text = entity.PlayerName;
                                else
                                    player.transform.GetChild(0).GetComponent<Text>().text = "";
                                lastName[entity.ID] = entity.PlayerName;
                            }
                            else
                            {
                                // With an empty name the stored lastName is used; it is null if no
                                // name was ever seen for this ID.
                                if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                                    player.transform.GetChild(0).GetComponent<Text>().text = lastName[entity.ID] as string;
                                else
                                    player.transform.GetChild(0).GetComponent<Text>().text = "";
                            }
                            // The nested check runs only for a dead player: when the bit that
                            // 0x80000u selects in PlayerStateFlag is clear, the name is blanked
                            // and the favor counter hidden.
                            if (entity.IsDead)

                                if ((0x80000u & entity.PlayerStateFlag) == 0)
                                {
                                    player.transform.GetChild(0).GetComponent<Text>().text = "";
                                    GameObjectExt.setActiveByMove(player.transform.GetChild(1).gameObject, false);
                                }
                            // Under the death rule a dead player with that bit set shows the flag
                            // image in white. The favor counter shows the info list's getFavor
                            // value while it is above 0 and the player is alive.
                            if (Rule.isDeathRule(BattleGameManager.Instance.RaceType))
                            {
                                if (entity.IsDead && (0x80000u & entity.PlayerStateFlag) != 0)
                                    player.GetComponent<Image>().color = Color.white;
                                PlayerInfoListModel info = BattleGameManager.Instance.PlayerInfoList;
                                // Unlike GetPlayerEntityInfo, this lookup has no CharacterID
                                // fallback when the result is 0.
                                long cid = info.getCidFromId(entity.ID);
                                int restFavor = info.getFavor(cid);

                                if (restFavor > 0 && !entity.IsDead)
                                {
                                    GameObjectExt.setActiveByMove(player.transform.GetChild(1).gameObject, true);
                                    player.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = restFavor.ToString();
                                }
                                else
                                {
                                    GameObjectExt.setActiveByMove(player.transform.GetChild(1).gameObject, false);
                                }
                            }
                            else
                            {
                                // The bool cast uses Unity's Object conversion, which is true
                                // while the object exists.
                                if ((bool)player.transform.GetChild(1).gameObject)
                                    GameObjectExt.setActiveByMove(player.transform.GetChild(1).gameObject, false);
                            }


                            // The flag moves to the head point only after its text and colors are
                            // set.
                            player.transform.position = playerPosition;

                        }
                        else
                        {
                            player.transform.position = LimitPosition;
                        }
                    }
                    else
                    {
                        player.transform.position = LimitPosition;
                    }
                }
                else
                {
                    //是玩家角色时显示全部
                    if (shouldShowName)
                    {
                        // A hero local player sees every visible flag: teammates show their name
                        // over a clear image, and others show a white image with no text while
                        // alive and a clear one when dead.
                        if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)//队友
                        {
                            player.GetComponent<Image>().color = Color.clear;
                            if (!entity.PlayerName.Equals(""))
                            {
                                player.transform.GetChild(0).GetComponent<Text>().text = entity.PlayerName;
                                lastName[entity.ID] = entity.PlayerName;
                            }
                            else
                            {

                                player.transform.GetChild(0).GetComponent<Text>().text = lastName[entity.ID] as string;
                            }
                            if (entity.IsDead)
                                player.transform.GetChild(0).GetComponent<Text>().text = "";
                        }
                        else//非队友
                        {
                            player.transform.GetChild(0).GetComponent<Text>().text = "";
                            if (!entity.IsDead)
                            {

                                player.GetComponent<Image>().color = Color.white;
                            }
                            else
                            {
                                player.GetComponent<Image>().color = Color.clear;
                            }
                        }
                        player.transform.position = playerPosition;
                    }
                    else player.transform.position = LimitPosition;
                }
            }


        }

        /// <summary>
        /// Draws one bio-race flag at the given head position. In non-human mode a doun seen by a
        /// non-hero, or a human seen by a hero, shows the name over a clear image; anyone else
        /// shows a white image with no text. In human mode, used for a human local player, only
        /// human targets get the name. Dead players get a blank name or a clear image.
        /// </summary>
        private void ShowName(GameObject flag, Vector3 playerposition, bool isHuman)
        {
            if (!isHuman)
            {
                bool flag1 = PlayerCareerConstant.isDoun(entity.Career) && !PlayerCareerConstant.isHero(MyPlayerManager.Instance.MyEntity.Career);
                bool flag2 = PlayerCareerConstant.isHumanity(entity.Career) && PlayerCareerConstant.isHero(MyPlayerManager.Instance.MyEntity.Career);

                if (flag1 || flag2)
                {
                    flag.GetComponent<Image>().color = Color.clear;
                    if (!entity.PlayerName.Equals(""))
                    {
                        flag.transform.GetChild(0).GetComponent<Text>().text = entity.PlayerName;
                    }
                    else
                    {
                        flag.transform.GetChild(0).GetComponent<Text>().text = lastName[entity.ID] as string;
                    }
                    if (entity.IsDead)
                        flag.transform.GetChild(0).GetComponent<Text>().text = "";
                }
                else
                {
                    flag.GetComponent<Image>().color = Color.white;
                    flag.transform.GetChild(0).GetComponent<Text>().text = "";
                    if (entity.IsDead)
                        flag.GetComponent<Image>().color = Color.clear;
                }
                flag.transform.position = playerposition;
            }
            else
            {
                // Human mode: the target's own career decides between name and image.
                if (PlayerCareerConstant.isHumanity(entity.Career))
                {
                    flag.GetComponent<Image>().color = Color.clear;
                    if (!entity.PlayerName.Equals(""))
                    {
                        flag.transform.GetChild(0).GetComponent<Text>().text = entity.PlayerName;
                    }
                    else
                    {
                        flag.transform.GetChild(0).GetComponent<Text>().text = lastName[entity.ID] as string;
                    }
                    if (entity.IsDead)
                        flag.transform.GetChild(0).GetComponent<Text>().text = "";
                }
                else
                {
                    flag.GetComponent<Image>().color = Color.white;
                    flag.transform.GetChild(0).GetComponent<Text>().text = "";
                    if (entity.IsDead)
                        flag.GetComponent<Image>().color = Color.clear;
                }
                flag.transform.position = playerposition;
            }
        }
        /// <summary>
        /// Per-frame update of the life bar. It shows for teammates, mechs and everyone in
        /// rob-chicken races, and is parked away for others and for dead players. It follows the
        /// name flag through blodBarPos, faces Camera.main, and scales with distance. The bar reads
        /// PlayerNameDic[entity.ID], which throws KeyNotFoundException until UpdatePlayerName has
        /// cached that ID, so that method must run first for each player.
        /// </summary>
        public void UpdatePlayerLifeBar()
        {
            if (entity == null || Camera.main == null)
                return;

            // The bar path is built once and kept in PlayerLifeBarDic, and cleared again by
            // CleanPlayerLifeBar.
            string uniqueBarName = "";
            if (PlayerLifeBarDic.ContainsKey(entity.ID))
                uniqueBarName = PlayerLifeBarDic[entity.ID];
            else
            {
                uniqueBarName = "PlayerHeadInfo/" + entity.ID.ToString();
                PlayerLifeBarDic.Add(entity.ID, uniqueBarName);
            }

            GameObject player = GameObject.Find(uniqueBarName);
            if (player == null)
                return;

            if (entity.ID == MyPlayerManager.Instance.MyEntity.ID)
            {
                //不是上帝视角就关掉
                if (!MyPlayerManager.Instance.isObserver || ClientEntityManager.Instance.observerMode == 1)
                {

                    player.transform.position = LimitPosition;
                    return;
                }
            }

            if (entity.Team == MyPlayerManager.Instance.MyEntity.Team
                || PlayerCareerConstant.isMech(entity.Career) || Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                // Placed in the name flag's space, so the bar stays 75 scaled units below the name
                // wherever the flag was moved and scaled this frame.
                player.transform.position = GameObject.Find(PlayerNameDic[entity.ID]).transform.TransformPoint(blodBarPos);
                player.transform.LookAt(Camera.main.transform);

                // Scale is the distance clamped to the range and divided by the lower bound, with
                // 1.5 times the height. A mech at 1600 units (range 800 to 2000) gets 2, so (2, 3,
                // 2). A non-mech at 1000 units (range 1500 to 3000) gets 1, so (1, 1.5, 1).
                // Rob-chicken races use 3600 to 4000 for everyone.
                float dis = Vector3.Distance(SnapshotManager.Instance.GetEntityPositionUnity(entity.ID), SnapshotManager.Instance.GetEntityPositionUnity(MyPlayerManager.Instance.MyEntity.ID));
                float minDis = 800f;
                float maxDis = 2000f;
                if (!PlayerCareerConstant.isMech(entity.Career))
                {
                    minDis = 1500;
                    maxDis = 3000f;
                }
                if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
                {
                    minDis = 3600;
                    maxDis = 4000f;
                }

                dis = Mathf.Clamp(dis, minDis, maxDis);
                player.transform.localScale = dis / minDis * new Vector3(1, 1.5f, 1);

                //调整血条位置

                float height = BoundBoxConfig.getBoundsMaxForPlayer(entity.Career, 3).z + 20f;
                // Keeps the bar at least height above the entity's snapshot y, where height is the
                // career's bounding-box top plus 20, so it cannot sink into the model when the
                // flag's placement puts it too low.
                if (player.transform.position.y - SnapshotManager.Instance.GetEntityPositionUnity(entity.ID).y < height)
                {
                    float y = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID).y;
                    Vector3 pos = player.transform.position;
                    pos.y = y + height;
                    player.transform.position = pos;
                }

                //设置血量大小

                if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType) || PlayerCareerConstant.isMech(entity.Career) || Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
                {
                    // Fill and color follow HP/MaxHP: 30 of 100 gives a value of 0.3 and a color
                    // of 0.3 green plus 0.7 red, so the bar shifts from green toward red as HP
                    // drops.
                    Slider bar = player.GetComponent<Slider>();
                    bar.value = entity.HP * 1f / entity.MaxHP;
                    player.transform.Find("Fill Area/Fill").GetComponent<Image>().color = Color.green * entity.HP * 1f / entity.MaxHP + Color.red * (1f - entity.HP * 1f / entity.MaxHP);
                }
                else
                {
                    // In other races the bar object stays but its first two children are hidden,
                    // so no slider shows.
                    GameObjectExt.setActiveByMove(player.transform.GetChild(0).gameObject, false);
                    GameObjectExt.setActiveByMove(player.transform.GetChild(1).gameObject, false);
                }
            }
            else
            {
                player.transform.position = LimitPosition;
            }

            // Runs after the branches above, so a dead player's bar is hidden whatever they set.
            if (entity.IsDead)
            {
                player.transform.position = LimitPosition;
            }
        }

        /// <summary>
        /// Acts on the current entity field; see the overload below.
        /// </summary>
        public void CleanPlayerLifeBar()
        {
            CleanPlayerLifeBar(entity);
        }

        /// <summary>
        /// Clears everything kept for one player apart from the name cache: title history and
        /// paths, the life bar path, the mech level entry, and the bar object. The parameter hides
        /// the entity field, so this works on any player passed in. DestroyImmediate removes the
        /// bar at once, so a later Find in the same frame will not see it.
        /// </summary>
        public void CleanPlayerLifeBar(PlayerCommonEntity entity)
        {
            if (entity == null)
                return;
            AllPlayerTitleHistory.Remove(entity.ID);
            AllPlayerTitleName.Remove(entity.ID);
            PlayerLifeBarDic.Remove(entity.ID);
            mechLv.Remove(entity.CharacterID);

            GameObject player = GameObject.Find("PlayerHeadInfo/" + entity.ID.ToString());
            if (player != null)
                GameObject.DestroyImmediate(player);
        }

        /// <summary>
        /// Destroys the bar with the given name and leaves every dictionary as it is;
        /// CheckEntitiesError uses it with a child's name.
        /// </summary>
        public void CleanPlayerLifeBar(string name)
        {
            
            GameObject player = GameObject.Find("PlayerHeadInfo/" + name);
            if (player != null)
            {
                GameObject.DestroyImmediate(player);
            }
        }
        /// <summary>
        /// Acts on the current entity field; see the overload below.
        /// </summary>
        public void CleanPlayerName()
        {
            CleanPlayerName(entity);
        }

        /// <summary>
        /// Drops the cached name path and destroys the player's flag at once. The name check keeps
        /// the canvas itself from being destroyed.
        /// </summary>
        public void CleanPlayerName(PlayerCommonEntity entity)
        {
            if (entity == null)
                return;
            PlayerNameDic.Remove(entity.ID);
            // With no flag under the canvas only the cache is cleared.
            if (playerFlagCanvas.transform.Find(entity.ID.ToString()) == null)
                return;
            GameObject player = playerFlagCanvas.transform.Find(entity.ID.ToString()).gameObject;
            if (player != null)
            {
                if (player.name != "PlayerFlagCanvas")
                    GameObject.DestroyImmediate(player);
            }
        }

        /// <summary>
        /// Destroys the flag with the given name under the canvas without touching PlayerNameDic;
        /// CheckEntitiesError uses it with a child's name.
        /// </summary>
        public void CleanPlayerName(string name)
        {
            GameObject player = playerFlagCanvas.transform.Find(name).gameObject;
            if (player != null)
            {
                if (player.name != "PlayerFlagCanvas")
                    GameObject.DestroyImmediate(player);
            }
        }

        /// <summary>
        /// Removes one title of the current player from the given parent. Only titles recorded in
        /// AllPlayerTitleHistory are looked for, using the same "&lt;id&gt;/&lt;id&gt;&lt;name&gt;"
        /// path. The history entries go only when the object is found, so a title registered while
        /// its player object was missing stays recorded. Destroy takes effect at the end of the
        /// frame.
        /// </summary>
        private void ClearTitleWithName(string name, Transform parent)
        {
            if (entity == null)
            {
                return;
            }

            if (!AllPlayerTitleHistory.ContainsKey(entity.ID))
            {
                return;
            }

            List<string> history = AllPlayerTitleHistory[entity.ID];
            Dictionary<string, string> historyName = AllPlayerTitleName[entity.ID];

            if (!history.Contains(name))
            {
                return;
            }

            string titleName = entity.ID.ToString() + "/" + entity.ID.ToString() + name;
            if (parent.Find(titleName) != null)
            {
                GameObject.Destroy(parent.Find(titleName).gameObject);
                history.Remove(name);
                historyName.Remove(name);
            }
        }

        /// <summary>
        /// Sets the shared layout counters for the current player. In rob-chicken races the count
        /// is 1, and TitleIndex is left untouched. Otherwise the count is the number of ten info
        /// flags that hold, whatever the race type; ace, KD and MVP true gives 3. TitleIndex starts
        /// at that count, and SetTitlePosition counts it down.
        /// </summary>
        private void GetTotalTitleCount()
        {
            if (entity == null)
                return;

            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                TotalTitleCount = 1;

            }
            else
            {
                //查找头顶称号个数
                TotalTitleCount = 0;
                PlayerInfoListModel info = BattleGameManager.Instance.PlayerInfoList;
                // Uses getCidFromId directly, with no fallback to CharacterID when it returns 0.
                long cid = info.getCidFromId(entity.ID);
                if (info.getAce1(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getAce2(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getAce3(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getKD(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getMvp(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getHasC4(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getBigheadKing(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getKillBigheadKing(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getWet(cid))
                {
                    TotalTitleCount++;
                }
                if (info.getGoldHunter(cid))
                {
                    TotalTitleCount++;
                }
                TitleIndex = TotalTitleCount;
            }
        }
        /// <summary>
        /// Shows one styled title for the current player under the given parent. The first call
        /// records the name and path in the history maps. The object is then built only if missing:
        /// text from attribute, sprite of the same name, scale 0.8, and FlagAnimation. The
        /// attribute takes effect only at that moment; a reused object keeps the styling it was
        /// built with. Nothing is built until the player's own object exists under the parent,
        /// though the name is already recorded.
        /// </summary>
        private void UpdateTitleWithName(string name, TextAttribute attribute, Transform parent)
        {
            if (entity == null)
                return;

            if (!AllPlayerTitleHistory.ContainsKey(entity.ID))
            {
                AllPlayerTitleHistory.Add(entity.ID, new List<string>());
                AllPlayerTitleName.Add(entity.ID, new Dictionary<string, string>());
            }

            List<string> history = AllPlayerTitleHistory[entity.ID];
            Dictionary<string, string> historyName = AllPlayerTitleName[entity.ID];

            string titleName = "";
            if (!history.Contains(name))
            {
                titleName = entity.ID.ToString() + "/" + entity.ID.ToString() + name;
                history.Add(name);
                historyName.Add(name, titleName);
            }
            else
            {
                titleName = historyName[name];
            }

            GameObject obj = null;
            Image image = null;
            if (parent.Find(entity.ID.ToString()) == null)
            {
                return;
            }
            else
            {
                if (parent.Find(titleName) == null)
                {
                    Sprite titlesprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", name);
                    obj = new GameObject();
                    // The text component is added before the Image so both sit on the same object;
                    // AddText is given only the attribute.
                    obj.AddText(attribute);
                    image = obj.AddComponent<Image>();
                    image.sprite = titlesprite;
                    image.SetNativeSize();
                    obj.transform.SetParent(parent.Find(entity.ID.ToString()));
                    obj.transform.SetAsLastSibling();
                    obj.transform.localScale = Vector3.one * 0.8f;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.name = entity.ID + name;

                    // Only "Antidote_TITLE" starts an animation here; other names pass through.
                    FlagAnimation(name, image);
                }
                else
                {
                    obj = parent.Find(titleName).gameObject;
                }

                //以下代码用于指定在第一视角中是否显示游戏UI
                if (entity.ID == MyPlayerManager.Instance.MyEntity.ID)
                {
                    if (!MyPlayerManager.Instance.isObserver || ClientEntityManager.Instance.observerMode == 1)
                    {
                        obj.transform.position = LimitPosition;
                        return;
                    }
                }

                // Under PlayerHeadInfo teammates' titles are turned toward the viewer and put in
                // their row slot; enemies' titles are parked away.
                if (parent.Equals(PlayerHeadInfo))
                {
                    if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                    {
                        obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                        SetTitlePosition(obj);
                    }
                    else
                    {
                        obj.transform.position = LimitPosition;
                    }

                }


                // On the flag canvas the title is doubled in size and sits at headTitlePos above
                // the name. When BigHeadUI reports isTheLastTime and the player is dead it is
                // parked away instead.
                if (parent.Equals(playerFlagCanvas))
                {
                    obj.transform.localScale = Vector3.one * 2f;

                    Vector3 playerposition = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);

                    Camera playerCamera = RenderManager.Instance.FirstPerson.MainCamera;
                    Vector3 viewposition = playerCamera.WorldToViewportPoint(playerposition);
                    if (BigHeadUI.instance != null && BigHeadUI.instance.isTheLastTime && entity.IsDead)
                    {
                        obj.transform.position = LimitPosition;
                    }
                    else
                    {
                        obj.transform.localPosition = headTitlePos;
                    }

                }
            }

        }
        /// <summary>
        /// Sprite-only variant of the method above, with the same history, path and creation rules.
        /// The image is scaled to (0.8, 0.533, 0.8), two thirds of 0.8 in height. On the flag
        /// canvas an enemy's title is placed at the head point in world space instead of at
        /// headTitlePos.
        /// </summary>
        private void UpdateTitleWithName(string name, Transform parent)
        {
            if (entity == null)
                return;

            if (!AllPlayerTitleHistory.ContainsKey(entity.ID))
            {
                AllPlayerTitleHistory.Add(entity.ID, new List<string>());
                AllPlayerTitleName.Add(entity.ID, new Dictionary<string, string>());
            }

            List<string> history = AllPlayerTitleHistory[entity.ID];
            Dictionary<string, string> historyName = AllPlayerTitleName[entity.ID];

            string titleName = "";
            if (!history.Contains(name))
            {
                titleName = entity.ID.ToString() + "/" + entity.ID.ToString() + name;
                history.Add(name);
                historyName.Add(name, titleName);
            }
            else
            {
                titleName = historyName[name];
            }

            GameObject obj = null;
            Image image = null;
            // Looked up once here and used as the new title's parent below.
            Transform playerHeadTransform = parent.Find(entity.ID.ToString());
            if (playerHeadTransform == null)
            {
                return;
            }
            else
            {
                if (parent.Find(titleName) == null)
                {
                    Sprite titlesprite = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", name);
                    obj = new GameObject();
                    image = obj.AddComponent<Image>();
                    image.sprite = titlesprite;
                    image.SetNativeSize();
                    obj.transform.SetParent(playerHeadTransform);
                    obj.transform.SetAsLastSibling();
                    obj.transform.localScale = new Vector3(1, 2f / 3, 1) * 0.8f;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.name = entity.ID + name;
                    FlagAnimation(name, image);
                }
                else
                {
                    obj = parent.Find(titleName).gameObject;
                }

                //以下代码用于指定在第一视角中是否显示游戏UI
                if (entity.ID == MyPlayerManager.Instance.MyEntity.ID)
                {
                    if (!MyPlayerManager.Instance.isObserver || ClientEntityManager.Instance.observerMode == 1)
                    {
                        obj.transform.position = LimitPosition;
                        return;
                    }
                }

                if (parent.Equals(PlayerHeadInfo))
                {
                    if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                    {
                        obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                        SetTitlePosition(obj);
                    }
                    else
                    {
                        obj.transform.position = LimitPosition;
                    }

                }

                if (parent.Equals(playerFlagCanvas))
                {
                    obj.transform.localScale = Vector3.one * 2f;

                    Vector3 playerposition = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);

                    Camera playerCamera = RenderManager.Instance.FirstPerson.MainCamera;
                    Vector3 viewposition = playerCamera.WorldToViewportPoint(playerposition);
                    if (BigHeadUI.instance != null && BigHeadUI.instance.isTheLastTime && entity.IsDead)
                    {

                        obj.transform.position = LimitPosition;
                    }
                    else
                    {
                        // A teammate's title sits just above the name flag. An enemy's title goes
                        // to the world head point from GetCareerOffset, the same point the name
                        // flag uses.
                        if (entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                            obj.transform.localPosition = headTitlePos;
                        else
                        {
                            Vector3 offset = GetCareerOffset(entity.Career);


                            Vector3 playerPosition = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID) + offset;

                            obj.transform.position = playerPosition;
                        }

                    }

                }
            }

        }
        /// <summary>
        /// Puts one head title into a centered row 40 units apart around normalTitlePos, in the
        /// name flag's space. The slot comes from TotalTitleCount and the current TitleIndex. With
        /// 3 titles, index 3 gets +80, index 2 the center and index 1 -80; with 2 titles, ±40. A
        /// count of 1 or above 6, or an index outside 1 to count, leaves the title at the center.
        /// TitleIndex drops by one on each call.
        /// </summary>
        private void SetTitlePosition(GameObject title)
        {


            Vector3 pos = normalTitlePos;
            Vector3 dir = Vector3.right;
            int distance = 40;
            switch (TotalTitleCount)
            {
                case 1:
                    //nothing to do
                    break;
                case 2:
                    if (TitleIndex == 1)
                    {
                        pos -= distance * dir;
                    }
                    if (TitleIndex == 2)
                    {
                        pos += distance * dir;
                    }
                    break;
                case 3:
                    if (TitleIndex == 1)
                    {
                        pos -= 2 * distance * dir;
                    }
                    if (TitleIndex == 2)
                    {

                    }
                    if (TitleIndex == 3)
                    {
                        pos += 2 * distance * dir;
                    }
                    break;
                case 4:
                    if (TitleIndex == 1)
                    {
                        pos -= 3 * distance * dir;
                    }
                    if (TitleIndex == 2)
                    {
                        pos -= distance * dir;
                    }
                    if (TitleIndex == 3)
                    {
                        pos += distance * dir;
                    }
                    if (TitleIndex == 4)
                    {
                        pos += 3 * distance * dir;
                    }
                    break;
                case 5:
                    if (TitleIndex == 1)
                    {
                        pos -= 4 * distance * dir;
                    }
                    if (TitleIndex == 2)
                    {
                        pos -= 2 * distance * dir;
                    }
                    if (TitleIndex == 3)
                    {

                    }
                    if (TitleIndex == 4)
                    {
                        pos += 2 * distance * dir;
                    }
                    if (TitleIndex == 5)
                    {
                        pos += 4 * distance * dir;
                    }
                    break;
                case 6:
                    if (TitleIndex == 1)
                    {
                        pos -= 5 * distance * dir;
                    }
                    if (TitleIndex == 2)
                    {
                        pos -= 3 * distance * dir;
                    }
                    if (TitleIndex == 3)
                    {
                        pos -= distance * dir;
                    }
                    if (TitleIndex == 4)
                    {
                        pos += distance * dir;
                    }
                    if (TitleIndex == 5)
                    {
                        pos += 3 * distance * dir;
                    }
                    if (TitleIndex == 6)
                    {
                        pos += 5 * distance * dir;
                    }
                    break;
                default:
                    break;
            }
            // The decrement gives the next title placed in the same pass the next slot to the
            // left.
            TitleIndex--;
            // TransformPoint on the name flag turns the slot into a world position, so the row
            // follows the flag's scale and facing. The name path must already be cached by
            // UpdatePlayerName.
            title.transform.position = GameObject.Find(PlayerNameDic[entity.ID]).transform.TransformPoint(pos);
            Vector3 local = title.transform.localPosition;
            // The result is read back in the title's local space, and its height there is capped
            // at 55.
            if (local.y > 55)
            {
                title.transform.localPosition = new Vector3(local.x, 55, local.z);
            }
        }
        private void SetScreenPosition(Vector3 viewposition, Transform objTransform, Vector3 playerposition)
        {
            if (viewposition.x >= 0 && viewposition.x <= 1 &&
                          viewposition.y >= 0 && viewposition.y <= 1 &&
                         viewposition.z > 0)
            {
                objTransform.transform.position = playerposition;
            }
            else
            {
                objTransform.transform.position = LimitPosition;
            }
        }
        /// <summary>
        /// Scans the remembered names and returns the first ID whose name equals playerName, or 0
        /// when none does. Hashtable order is not defined, so two players with the same name may
        /// give either ID.
        /// </summary>
        public int GetPlayerIdFromName(string playerName)
        {
            foreach (int key in lastName.Keys)
            {
                if (lastName[key].Equals(playerName))
                {
                    return key;
                }
            }
            return 0;
        }
        /// <summary>
        /// A Hashtable indexer returns null for a missing key, so an unknown ID gives "".
        /// </summary>
        public string GetPlayerNameFromId(int id)
        {
            if (lastName[id] != null)

                return lastName[id] as string;
            else
                return "";
        }
        /// <summary>
        /// Head point above a player's feet for the given career, scaled by the current entity's
        /// HeadEnlarge as HeadEnlarge / 8 + 1. HeadEnlarge 4 gives a scale of 1.5, so the default
        /// 265 becomes 397.5. The scale always comes from the entity field, whatever career string
        /// is passed in.
        /// </summary>
        public Vector3 GetCareerOffset(string career)
        {
            float headScale = this.entity.HeadEnlarge / 8.0f + 1f;
            switch (career)
            {
                case "death":
                    return new Vector3(10, 290, 0) * headScale;
                case "doun":
                    return new Vector3(0, 265, 0) * headScale;
                case "twine":
                    return new Vector3(0, 290, 0) * headScale;
                case "phantom":
                    return new Vector3(0, 230, 0) * headScale;
                case "mechfar":
                // Both mech careers share the tallest offset.
                case "mechnear":
                    return new Vector3(0, 550, 0) * headScale;
                default:
                    return new Vector3(0, 265, 0) * headScale;
            }
        }
        /// <summary>
        /// Called once when a title image is first created. Only "Antidote_TITLE" animates: DOTween
        /// fades its alpha to 0.1 over 0.5 seconds with three yoyo loops (out, back, out again), so
        /// it ends faded at 0.1. A null image is skipped.
        /// </summary>
        public void FlagAnimation(string name, Image title)
        {
            if (title == null)
            {
                return;
            }
            if (name == "Antidote_TITLE")
            {
                title.DOFade(0.1f, 0.5f).SetLoops(3, LoopType.Yoyo);
            }
        }

    }
}
