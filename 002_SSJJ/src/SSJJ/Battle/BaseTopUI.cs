/*
 * Places and maintains overhead UI for players (name labels, a kill marker image and title slots)
 * on two canvases, a global one and a world one. All state is static: dictionaries keyed by entity
 * ID hold each player's root Transform, its named RectTransforms and their Components, and every
 * method acts on whichever entity PlayerTopUIManager.entity refers to at call time. Update runs
 * the per-frame flow. For other players it refreshes the name, life bar, title count and titles;
 * for the local player's own character it removes all of that character's UI. Add* registers an
 * element under a per-entity root, Get* finds it by name, UpdateUIPosition moves, orients, scales
 * and height-clamps it, and Clean* returns elements to PlayerTopUIManager's pool.
 */
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Manager;

namespace SSJJ.Battle
{
    public class BaseTopUI
    {
        /// <summary>
        /// Number of title slots to spread out sideways. UpdateTotalTitleCount sets it, and
        /// getPlayerTitlePosition forces it to 1 whenever it is called with offset -1.
        /// </summary>
        public int totalTitleCount;

        /// <summary>
        /// Empties every static dictionary, destroys the GameObject of each pooled item, and then
        /// clears PlayerTopUIManager.UIPool itself.
        /// </summary>
        public static void Reset()
        {
            globleUIDic.Clear();
            globleUIComponentDic.Clear();
            worldUIDic.Clear();
            worldUIComponentDic.Clear();

            globleRootUIDic.Clear();
            worldRootUIDic.Clear();

            foreach (var pair in PlayerTopUIManager.UIPool)
            {
                foreach (var item in pair.Value)
                {
                    Object.Destroy(item.gameObject);
                }
                pair.Value.Clear();
            }
            PlayerTopUIManager.UIPool.Clear();
        }

        /// <summary>
        /// Every lookup, add and clean in this class is keyed by this entity's ID. The caller must
        /// point PlayerTopUIManager.entity at the target player before calling any of them.
        /// </summary>
        public static Model.Entity.PlayerCommonEntity entity
        {
            get { return PlayerTopUIManager.entity; }
        }

        /// <summary>
        /// World position of the current target entity, read from the snapshot each time it is
        /// accessed.
        /// </summary>
        public static Vector3 position
        {
            get { return SnapshotManager.Instance.GetEntityPositionUnity(entity.ID); }
        }

        /// <summary>
        /// Position of the local player's entity, used as the viewer position in the distance-based
        /// scaling.
        /// </summary>
        public static Vector3 myPosition
        {
            get { return SnapshotManager.Instance.GetEntityPositionUnity(myEntity.ID); }
        }

        public static Model.Entity.PlayerEntity myEntity
        {
            get { return Manager.MyPlayerManager.Instance.MyEntity; }
        }

        /// <summary>
        /// The per-entity root is created lazily on first use, named after the entity ID, parented
        /// to the global canvas, and given unit scale. Every global element for that entity then
        /// hangs under this root, so moving the root moves all of them.
        /// </summary>
        public static void AddGlobleUI(RectTransform rectTransform)
        {
            Transform root;
            GameObject go;

            if (!globleRootUIDic.TryGetValue(entity.ID, out root))
            {
                go = new GameObject(entity.ID.ToString());
                root = go.transform;
                root.SetParent(PlayerTopUIManager.GlobleUICanvas);
                root.transform.localScale = Vector3.one;
                globleRootUIDic.Add(entity.ID, go.transform);
            }

            Dictionary<string, RectTransform> dic;
            // Each entity gets its own name-to-element dictionary, created on the first add.
            if (!globleUIDic.TryGetValue(entity.ID, out dic))
            {
                dic = new Dictionary<string, RectTransform>();
                globleUIDic.Add(entity.ID, dic);
            }

            rectTransform.SetParent(root);
            // The element is keyed by its GameObject name. Dictionary.Add throws on a duplicate
            // name, so callers must check with GetGlobleUI before adding.
            dic.Add(rectTransform.name, rectTransform);
        }

        /// <summary>
        /// Returns null when the entity has no global elements yet or has none with this name.
        /// Callers use a null result to decide whether the element still has to be created.
        /// </summary>
        public static RectTransform GetGlobleUI(string uiName)
        {
            Dictionary<string, RectTransform> dic;
            if (globleUIDic.TryGetValue(entity.ID, out dic))
            {
                RectTransform r;
                if (dic.TryGetValue(uiName, out r))
                {
                    return r;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the component registered under the same entity ID and name as the RectTransform.
        /// Nothing in this class writes to globleUIComponentDic, so the entry has to exist already.
        /// </summary>
        public static Component GetGlobleUIComponent(string uiName)
        {
            Dictionary<string, Component> dic;
            if (globleUIComponentDic.TryGetValue(entity.ID, out dic))
            {
                Component r;
                if (dic.TryGetValue(uiName, out r))
                {
                    return r;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Same as AddGlobleUI, but the root is placed on the world canvas and the element is
        /// recorded in the world dictionaries.
        /// </summary>
        public static void AddWorldUI(RectTransform rectTransform)
        {
            Transform root;
            GameObject go;

            if (!worldRootUIDic.TryGetValue(entity.ID, out root))
            {
                go = new GameObject(entity.ID.ToString());
                root = go.transform;
                go.transform.SetParent(PlayerTopUIManager.WorldUICanvas);
                root.transform.localScale = Vector3.one;
                worldRootUIDic.Add(entity.ID, go.transform);
            }

            Dictionary<string, RectTransform> dic;
            if (!worldUIDic.TryGetValue(entity.ID, out dic))
            {
                dic = new Dictionary<string, RectTransform>();
                worldUIDic.Add(entity.ID, dic);
            }

            rectTransform.SetParent(root);
            dic.Add(rectTransform.name, rectTransform);
        }

        /// <summary>
        /// World-canvas counterpart of GetGlobleUI; it returns null when either the entity or the
        /// name is absent.
        /// </summary>
        public static RectTransform GetWorldUI(string uiName)
        {
            Dictionary<string, RectTransform> dic;
            if (worldUIDic.TryGetValue(entity.ID, out dic))
            {
                RectTransform r;
                if (dic.TryGetValue(uiName, out r))
                {
                    return r;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// World-canvas counterpart of GetGlobleUIComponent.
        /// </summary>
        public static Component GetWorldUIComponent(string uiName)
        {
            Dictionary<string, Component> dic;
            if (worldUIComponentDic.TryGetValue(entity.ID, out dic))
            {
                Component r;
                if (dic.TryGetValue(uiName, out r))
                {
                    return r;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        public virtual void GeneratePlayerLifeBar()
        {

        }

        /// <summary>
        /// Returns every world element of the current entity to the pool and then drops all three
        /// of its world dictionary entries. Each name must have a matching entry in
        /// worldUIComponentDic, or the indexer throws.
        /// </summary>
        public void CleanPlayerWorldUI()
        {
            Dictionary<string, RectTransform> dic;
            if (worldUIDic.TryGetValue(entity.ID, out dic))
            {
                // The keys are copied into a list first, because removing entries from a
                // dictionary while enumerating its Keys would throw.
                List<string> keyList = new List<string>(dic.Keys);
                for(int i=0;i< keyList.Count;i++)
                {
                    PlayerTopUIManager.ReturnToPool(keyList[i],
                        worldUIComponentDic[entity.ID][keyList[i]]);
                    worldUIComponentDic[entity.ID].Remove(keyList[i]);
                    dic.Remove(keyList[i]);
                }
                worldUIDic.Remove(entity.ID);
                worldUIComponentDic.Remove(entity.ID);
                worldRootUIDic.Remove(entity.ID);
            }
        }

        /// <summary>
        /// Returns only the element with this name to the pool. The entity's root and its
        /// dictionaries stay in place, even when they are left empty.
        /// </summary>
        public void CleanPlayerWorldUIWithName(string name)
        {
            Dictionary<string, RectTransform> dic;
            if (worldUIDic.TryGetValue(entity.ID, out dic))
            {
                List<string> keyList = new List<string>(dic.Keys);
                for (int i = 0; i < keyList.Count; i++)
                {
                    if (keyList[i] == name)
                    {
                        PlayerTopUIManager.ReturnToPool(keyList[i],
                            worldUIComponentDic[entity.ID][keyList[i]]);
                        worldUIComponentDic[entity.ID].Remove(keyList[i]);
                        dic.Remove(keyList[i]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the green name label on the "PlayerName" layer and registers it as a global
        /// element.
        /// </summary>
        public virtual void GeneratePlayerName()
        {
            UnityEngine.UI.Text text = PlayerTopUIManager.AddUIText(entity.PlayerName, "PlayerName",true);
            text.color = Color.green;
            text.gameObject.layer = LayerMask.NameToLayer("PlayerName");
            BaseTopUI.AddGlobleUI(text.rectTransform);
            // Making the label the last sibling under the root draws it after, and so over, the
            // other elements.
            text.rectTransform.SetAsLastSibling();
        }

        /// <summary>
        /// Global counterpart of CleanPlayerWorldUI: all global elements go back to the pool, and
        /// the entity's root, element and component entries are removed.
        /// </summary>
        public void CleanPlayerGlobleUI()
        {
            Dictionary<string, RectTransform> dic;
            if (globleUIDic.TryGetValue(entity.ID, out dic))
            {
                List<string> keyList = new List<string>(dic.Keys);
                for (int i = 0; i < keyList.Count; i++)
                {
                    PlayerTopUIManager.ReturnToPool(keyList[i],
                        globleUIComponentDic[entity.ID][keyList[i]]);
                    globleUIComponentDic[entity.ID].Remove(keyList[i]);
                    dic.Remove(keyList[i]);
                }
                globleUIDic.Remove(entity.ID);
                globleUIComponentDic.Remove(entity.ID);
                globleRootUIDic.Remove(entity.ID);
            }
        }

        /// <summary>
        /// Global counterpart of CleanPlayerWorldUIWithName; it stops after the first match.
        /// </summary>
        public void CleanPlayerGlobleUIWithName(string name)
        {
            Dictionary<string, RectTransform> dic;
            if (globleUIDic.TryGetValue(entity.ID, out dic))
            {
                List<string> keyList = new List<string>(dic.Keys);
                for (int i = 0; i < keyList.Count; i++)
                {
                    if (keyList[i] == name)
                    {
                        PlayerTopUIManager.ReturnToPool(keyList[i],
                        globleUIComponentDic[entity.ID][keyList[i]]);
                        globleUIComponentDic[entity.ID].Remove(keyList[i]);
                        dic.Remove(keyList[i]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Extra height added to both vertical limits. The base is 10, it is 40 for "twine",
        /// "death" and mech careers, and it is scaled by 1 + HeadEnlarge. Example: a mech with
        /// HeadEnlarge 0.5 gives 40 × 1.5 = 60.
        /// </summary>
        float getUIOffset(string career)
        {
            float result = 10.0f;
            if (career == "twine" || career == "death" || Model.PlayerCareerConstant.isMech(career)) result = 40.0f;
            result *= (1.0f + entity.HeadEnlarge);
            return result;
        }

        /// <summary>
        /// Returns true only when the entity has a root, is alive, the named element exists, and
        /// the main camera is present. Any earlier return leaves the element where it was.
        /// </summary>
        public virtual bool UpdateUIPosition(string uiName, Vector3 uiPosition,bool isGlobleUI,
            float mindis,float maxDis, float minYOffset, float maxYOffset)
        {
            Transform root;
            Dictionary<int, Transform> rootDic = isGlobleUI ? globleRootUIDic : worldRootUIDic;

            // The career-based offset is added to both bounds, so the allowed height band moves up
            // without changing its width.
            minYOffset += getUIOffset(entity.Career);
            maxYOffset += getUIOffset(entity.Career);
            if (rootDic.TryGetValue(entity.ID, out root))
            {
                if (entity.IsDead)
                {
                    // Dead players keep their UI, but the whole root is moved to
                    // TopUIConstant.LIMITPOS.
                    root.position = TopUIConstant.LIMITPOS;
                    return false;
                }

                // Moving the root to the entity's snapshot position carries every element under it
                // along.
                root.position = position;
                RectTransform rectTransform = isGlobleUI ? GetGlobleUI(uiName) : GetWorldUI(uiName);

                if (rectTransform == null) return false;

                Camera camera = Manager.RenderManager.Instance.FirstPerson.MainCamera;
                if (camera == null) return false;
                // Only the name label is turned to lie along the camera-to-label direction. Every
                // other element copies the label's forward, so "PlayerName" must be registered
                // before any other element is updated, or this line throws.
                if (uiName == "PlayerName")
                    rectTransform.forward =
                        (rectTransform.position - camera.transform.position).normalized;
                else
                    rectTransform.forward = GetGlobleUI("PlayerName").forward;

                rectTransform.anchoredPosition3D = uiPosition;

                // The scale grows with viewer distance, clamped to [mindis, maxDis]. Example with
                // mindis 1200 and maxDis 6000: 3000 gives a scale of 2.5, anything at or under
                // 1200 gives 1, and anything beyond 6000 gives 5.
                float distance = Vector3.Distance(position, myPosition);
                distance = Mathf.Clamp(distance, mindis, maxDis);
                rectTransform.transform.localScale = Vector3.one * distance / mindis;

                // Both height limits start from the z of the career's bounds maximum (index 3),
                // plus the adjusted offsets. Example: bounds z 100 with offsets 60/80 gives a band
                // of 160 to 180 above the entity.
                float dis1 = Model.Move.BoundBoxConfig.getBoundsMaxForPlayer(entity.Career, 3).z + minYOffset;
                float dis2 = Model.Move.BoundBoxConfig.getBoundsMaxForPlayer(entity.Career, 3).z + maxYOffset;
                // Only the world y is corrected, and only when the scaled and offset element falls
                // outside the band. The x and z stay as the anchored position put them.
                if (((rectTransform.position.y - position.y) < dis1))
                {
                    //小于最小距离
                    float tempY = position.y;
                    Vector3 newPos = rectTransform.position;
                    newPos.y = tempY + dis1;
                    rectTransform.position = newPos;
                }
                else if (((rectTransform.position.y - position.y) > dis2))
                {
                    //大于最大距离
                    float tempY = position.y;
                    Vector3 newPos = rectTransform.position;
                    newPos.y = tempY + dis2;
                    rectTransform.position = newPos;
                }
                return true;
            }
            return false;
        }

        public virtual void UpdatePlayerLifeBar()
        {
        }

        /// <summary>
        /// Shows the "Killer" image over the player who killed the local character. Offset -1 puts
        /// it in the centred single-slot position, and it is hidden while that player is dead.
        /// </summary>
        public virtual void UpdatePlayerTitle()
        {
            var info = BattleGameManager.Instance.PlayerInfoList;
            UpdateImageUIWithName("Killer", true, info, check("Killer", info), null,
                110, 130, 1200, 6000, -1, false, TextAnchor.LowerCenter, 0);
        }

        public delegate bool checkFunc();

        /// <summary>
        /// Only "Killer" is handled. Any other name yields false, which makes the
        /// UpdateImageUIWithName caller remove that element.
        /// </summary>
        bool check(string uiName, Model.PlayerInfoListModel info)
        {
            switch(uiName)
            {
                case "Killer":
                    // True when the kill record for the local character names the current entity
                    // as the killer.
                    return info.getKillPlayerID(myEntity.CharacterID) == entity.ID;
            }
            return false;
        }

        /// <summary>
        /// Keeps one image element in sync with checkResult. While the check holds it is created
        /// once and repositioned on every call; when the check fails, or the entity is dead and
        /// updateDeadEntity is false, an existing element is returned to the pool.
        /// </summary>
        public void UpdateImageUIWithName(string uiName,bool isGloble, Model.PlayerInfoListModel info,
            bool checkResult, TextAttribute attribute = null,
            float minYOffset = 80, float maxYOffset = 100, float minDis = 1200,float maxDis = 6000,float offset = 0,bool updateDeadEntity = false, TextAnchor anchor = TextAnchor.LowerCenter, int blinkTimes = 0)
        {
            bool uiIsExist = isGloble ? GetGlobleUI(uiName) != null : GetWorldUI(uiName) != null;
            if (
                checkResult
                && ((!updateDeadEntity && !entity.IsDead) || updateDeadEntity)
                )
            {
                // Creation is guarded by the existence check, because AddGlobleUI and AddWorldUI
                // throw on a duplicate name.
                if (!uiIsExist)
                {
                    if (isGloble)
                        AddGlobleUI(PlayerTopUIManager.AddUIImage("Scenes/scene_battle_asset", uiName, uiName, isGloble, attribute, anchor,blinkTimes).rectTransform);
                    else
                        AddWorldUI(PlayerTopUIManager.AddUIImage("Scenes/scene_battle_asset", uiName, uiName, isGloble, attribute, anchor, blinkTimes).rectTransform);
                }
                UpdateUIPosition(uiName, getPlayerTitlePosition(offset), isGloble,
                        minDis,maxDis, minYOffset, maxYOffset);
            }
            else
            {
                if (uiIsExist)
                {
                    if (isGloble)
                        CleanPlayerGlobleUIWithName(uiName);
                    else
                        CleanPlayerWorldUIWithName(uiName);
                }
            }
        }

        /// <summary>
        /// Text counterpart of UpdateImageUIWithName. It ignores the entity's death state:
        /// visibility depends only on checkResult.
        /// </summary>
        public void UpdateTextUIWithName(string uiName,string textInfo,bool isGloble
            , Model.PlayerInfoListModel info,bool checkResult
            , Vector2 pivot,Color32 color,TextAnchor textAnchor,float minYOffset = 80, float maxYOffset = 100, float minDis = 1200, float maxDis = 2400,float offset = 0)
        {
            bool uiIsExist = isGloble ? GetGlobleUI(uiName) != null : GetWorldUI(uiName) != null;
            if (
             checkResult
             )
            {
                UnityEngine.UI.Text text;
                // Pivot, colour and alignment are applied only when the label is created. Later
                // calls change only its string.
                if (!uiIsExist)
                {
                    if (isGloble)
                        AddGlobleUI(PlayerTopUIManager.AddUIText(textInfo, uiName,true).rectTransform);
                    else
                        AddWorldUI(PlayerTopUIManager.AddUIText(textInfo, uiName, false).rectTransform);
                    // The cast relies on the component registered under this name being a Text.
                    // Any other type gives null, and the next line throws.
                    text = 
                        (isGloble ? GetGlobleUIComponent(uiName) : GetWorldUIComponent(uiName))
                        as UnityEngine.UI.Text;
                    text.rectTransform.pivot = pivot;
                    text.color = color;
                    text.alignment = textAnchor;
                }

                // The text is fetched again and reassigned every call, so a changed textInfo such
                // as a renamed player shows up on the next frame.
                text = 
                    (isGloble ? GetGlobleUIComponent(uiName) : GetWorldUIComponent(uiName))
                    as UnityEngine.UI.Text;
                text.text = textInfo;

                UpdateUIPosition(uiName, getPlayerTitlePosition(offset), isGloble,
                        minDis, maxDis, minYOffset, maxYOffset);
            }
            else
            {
                if (uiIsExist)
                {
                    if (isGloble)
                        CleanPlayerGlobleUIWithName(uiName);
                    else
                        CleanPlayerWorldUIWithName(uiName);
                }
            }
        }

        public virtual void UpdatePlayerName()
        {
            // Offset -1 keeps the name centred and resets totalTitleCount to 1. It also decrements
            // titleIndex, which UpdateTotalTitleCount sets again before the titles are placed.
            UpdateTextUIWithName("PlayerName",
                entity.PlayerName,true, null, true, new Vector2(0.5f,0.5f), Color.green, TextAnchor.MiddleCenter,
                50, 70, 1200, 6000, -1);

            // An observer sees every name unless BattleConfig.ShowName is off.
            if (Manager.ClientEntityManager.Instance.isObserver)
            {
                if (!BattleConfig.ShowName)
                {
                    UnityEngine.UI.Text text = globleUIComponentDic[entity.ID]["PlayerName"] as UnityEngine.UI.Text;
                    if (text != null)
                    {
                        text.text = "";
                    }
                }
            }
            else
            {
                // A player hides the names of the other team and of their own character. Only
                // teammates' names stay visible.
                if (entity.Team != myEntity.Team || entity.CharacterID == myEntity.CharacterID)
                {
                    UnityEngine.UI.Text text = globleUIComponentDic[entity.ID]["PlayerName"] as UnityEngine.UI.Text;
                    if (text != null)
                    {
                        text.text = "";
                    }
                }
            }
        }
        /// <summary>
        /// In the rob-chicken rule there is always one slot, and titleIndex is left unchanged.
        /// Otherwise each title flag set for this player adds one slot. Example: MVP plus HasC4
        /// gives 2, and titleIndex starts at 2.
        /// </summary>
        public virtual void UpdateTotalTitleCount()
        {
            if (Rule.isRobChickenRule(Manager.BattleGameManager.Instance.RaceType))
            {
                totalTitleCount = 1;
            }
            else
            {
                totalTitleCount = 0;
                var info = BattleGameManager.Instance.PlayerInfoList;
                long cid = info.getCidFromId(entity.ID);
                if (info.getAce1(cid)) totalTitleCount++;
                if (info.getAce2(cid)) totalTitleCount++;
                if (info.getAce3(cid)) totalTitleCount++;
                if (info.getKD(cid)) totalTitleCount++;
                if (info.getMvp(cid)) totalTitleCount++;
                if (info.getHasC4(cid)) totalTitleCount++;
                if (info.getBigheadKing(cid)) totalTitleCount++;
                if (info.getKillBigheadKing(cid)) totalTitleCount++;
                if (info.getWet(cid)) totalTitleCount++;
                if (info.getGoldHunter(cid)) totalTitleCount++;
                titleIndex = totalTitleCount;
            }
        }

        /// <summary>
        /// Returns TITLEPOS shifted sideways along the name label's right vector. For n slots, slot
        /// i lands at (2i − n − 1) × step, so the slots sit symmetrically about the centre, 2 ×
        /// step apart. Counts outside 1 to 6 give no shift.
        /// </summary>
        Vector3 getPlayerTitlePosition(float offset = 0)
        {
            var posY = TopUIConstant.TITLEPOS;
            var rDir = GetGlobleUI("PlayerName").right;
            var distance = Vector3.Distance(position, myPosition);
            distance = Mathf.Clamp(distance, 1200, 4800);
            // The slot spacing grows with distance, clamped to [1200, 4800]. Example: at 2400 the
            // step is 40 × 2400 / 1200 = 80, so with 3 slots, slot 1 moves 160 to the left.
            var step = 40.0f * distance / 1200.0f;
            // Offset -1 marks a single centred element. The step is cancelled, and totalTitleCount
            // is overwritten, which also affects later calls until UpdateTotalTitleCount recounts.
            if (offset == -1)
            {
                step = 0;
                totalTitleCount = 1;
            }
            switch (totalTitleCount)
            {
                case 1:
                    break;
                case 2:
                    if (titleIndex == 1)
                    {
                        posY -= step * rDir;
                    }
                    if (titleIndex == 2)
                    {
                        posY += step * rDir;
                    }
                    break;

                case 3:
                    if (titleIndex == 1)
                    {
                        posY -= 2 * step * rDir;
                    }
                    if (titleIndex == 2)
                    {

                    }
                    if (titleIndex == 3)
                    {
                        posY += 2 * step * rDir;
                    }
                    break;

                case 4:
                    if (titleIndex == 1)
                    {
                        posY -= 3 * step * rDir;
                    }
                    if (titleIndex == 2)
                    {
                        posY -= step * rDir;
                    }
                    if (titleIndex == 3)
                    {
                        posY += step * rDir;
                    }
                    if (titleIndex == 4)
                    {
                        posY += 3 * step * rDir;
                    }
                    break;

                case 5:
                    if (titleIndex == 1)
                    {
                        posY -= 4 * step * rDir;
                    }
                    if (titleIndex == 2)
                    {
                        posY -= 2 * step * rDir;
                    }
                    if (titleIndex == 3)
                    {

                    }
                    if (titleIndex == 4)
                    {
                        posY += 2 * step * rDir;
                    }
                    if (titleIndex == 5)
                    {
                        posY += 4 * step * rDir;
                    }
                    break;

                case 6:
                    if (titleIndex == 1)
                    {
                        posY -= 5 * step * rDir;
                    }
                    if (titleIndex == 2)
                    {
                        posY -= 3 * step * rDir;
                    }
                    if (titleIndex == 3)
                    {
                        posY -= 1 * step * rDir;
                    }
                    if (titleIndex == 4)
                    {
                        posY += 1 * step * rDir;
                    }
                    if (titleIndex == 5)
                    {
                        posY += 3 * step * rDir;
                    }
                    if (titleIndex == 6)
                    {
                        posY += 5 * step * rDir;
                    }
                    break;
            }
            // Each call uses up one slot. Successive titles in a frame therefore fill the slots
            // from the highest index down to 1.
            titleIndex--;
            // The final sideways shift equals offset, so a centred call with -1 ends one unit left
            // of TITLEPOS.
            return posY + rDir * offset;
        }

        /// <summary>
        /// Slot for the next title placed by getPlayerTitlePosition. UpdateTotalTitleCount sets it
        /// to the slot count, and each placement decrements it.
        /// </summary>
        public int titleIndex = 0;

        /// <summary>
        /// The order matters. UpdatePlayerName registers "PlayerName" before the titles need its
        /// orientation, and UpdateTotalTitleCount resets the slot counters just before
        /// UpdatePlayerTitle uses them.
        /// </summary>
        public void Update()
        {
            // The flag is true only for the local player's own character when not observing. That
            // character gets all its overhead UI removed instead of updated.
            bool immortality = entity.CharacterID == myEntity.CharacterID && !ClientEntityManager.Instance.isObserver;

            if (!immortality)
            {
                UpdatePlayerName();
                UpdatePlayerLifeBar();
                UpdateTotalTitleCount();
                UpdatePlayerTitle();
            }
            else
            {
                CleanPlayerGlobleUI();
                CleanPlayerWorldUI();
            }
        }

        /// <summary>
        /// Global-canvas elements, keyed by entity ID and then by element name. The two world
        /// dictionaries below use the same layout.
        /// </summary>
        public static Dictionary<int, Dictionary<string, RectTransform>> globleUIDic = new Dictionary<int, Dictionary<string, RectTransform>>();
        public static Dictionary<int, Dictionary<string, Component>> globleUIComponentDic = new Dictionary<int, Dictionary<string, Component>>();
        public static Dictionary<int, Dictionary<string, RectTransform>> worldUIDic = new Dictionary<int, Dictionary<string, RectTransform>>();
        public static Dictionary<int, Dictionary<string, Component>> worldUIComponentDic = new Dictionary<int, Dictionary<string, Component>>();
        /// <summary>
        /// One root Transform per entity ID on each canvas; the elements are parented under it so
        /// they follow the player together.
        /// </summary>
        public static Dictionary<int, Transform> globleRootUIDic = new Dictionary<int, Transform>();
        public static Dictionary<int, Transform> worldRootUIDic = new Dictionary<int, Transform>();
    }
}
