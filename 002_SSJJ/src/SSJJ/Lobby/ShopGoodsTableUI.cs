/*
 * Builds and maintains the lobby shop's scrolling grid of goods cells, driven by the
 * "shop_goodstable" and "shop_welfareweaponlist" events from EventManager. The handler decodes
 * three integer selectors, cancels any drawing in progress and starts one or two coroutines. Each
 * coroutine hides every cached cell, creates missing cells from a hidden template one per frame,
 * and restyles and reorders the cells that pass the tab's filter. Cells live in a dictionary keyed
 * by ShopInfo and are reused across tabs rather than destroyed. Scrolling culls each cell's visual
 * child against world-space bounds computed in Awake. While the welfare view is open, Update
 * redraws a server-time countdown about once a minute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Loader;
using SSJJ.Manager;
using SSJJ.UI;

using SSJJ.Model;


namespace SSJJ.Lobby
{
    public class ShopGoodsTableUI : MonoBehaviour
    {
        
        /// <summary>
        /// Proxy supplying the goods lists, welfare purchase records and shop actions; cached from
        /// LobbyManager in Awake.
        /// </summary>
        private ShopProxy shopProxy;
        /// <summary>
        /// Hidden template cell; every cell is a clone of it under the same parent, so clones start
        /// inactive until ShowGoodsItem or a draw routine activates them.
        /// </summary>
        private GameObject goodsItem;
        private Sprite[] AvatarTypeIcon;
        private Text timeCount;

        private ScrollRect scrollRect;
        /// <summary>
        /// True while the welfare countdown is shown; Update refreshes the label only while this is
        /// set, and ShowTimeCount clears it once the deadline has passed.
        /// </summary>
        private bool isShowTimeCount = false;
        /// <summary>
        /// World-space y limits of the visible band, padded by half a cell height on each side; set
        /// once in Awake and read by onScroll.
        /// </summary>
        private float max = 0f; private float min = 0f;
        /// <summary>
        /// Seconds accumulated since the last countdown refresh.
        /// </summary>
        private float addupTime = 0f;

        /// <summary>
        /// Working values for ShowTimeCount; only seconds, day, hour and minute end up in the
        /// label.
        /// </summary>
        private DateTime nowdatetime; 
        private DateTime enddatetime; 
        private TimeSpan nowtimespan; 
        private TimeSpan endtimespan; 
        private TimeSpan timespan;
        private int seconds; private int day = 0; private int hour = 0; private int minute = 0;


        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// These three lookups index the template tables by a ShopInfo's itemId; getTplShopBase
        /// picks among them by kind.
        /// </summary>
        private TplShopWeaponItem getShopWeapon(int id)
        {
        	return TplManager.Instance.getShopWeapon()[id];
        }
        
        private TplShopAvatar getShopAvatar(int id)
        {
            return TplManager.Instance.getShopAvatar()[id];
        }
          
        private TplShopStuffItem getShopItem(int id)
        {
            return TplManager.Instance.getShopStuffItem()[id];
        }
        
        /// <summary>
        /// Caches scene references, hides the template and the countdown label, and computes the
        /// culling bounds. It must run before any shop event arrives, because every draw routine
        /// clones goodsItem and reflashTable uses scrollRect.
        /// </summary>
        void Awake()
        {
            // init
            shopProxy = LobbyManager.Instance.shopProxy;
            // The template sits at a fixed path under GoodsTablePanel; its first child holds the
            // visuals that the draw and cull code reach with GetChild(0).
            goodsItem = ObjectUtility.FindObject("GoodsTablePanel").transform.FindChild("Main/Scroll View/Viewport/Content/Item").gameObject;
            goodsItem.SetActive(false);
            // Index is groupID - 1, so groupID 1 uses the red icon and groupID 2 uses the blue.
            // ShowGoodsItem indexes this array for role cells of type 1 and shows no icon for
            // any other groupID.
            AvatarTypeIcon = new Sprite[2];
            AvatarTypeIcon[1] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvBlueBtn");
            AvatarTypeIcon[0] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvRedBtn");
            timeCount = ObjectUtility.FindObject("TimeCount").GetComponent<Text>();
            timeCount.gameObject.SetActive(false);

            GameObject srectObj = ObjectUtility.FindObject("GoodsTablePanel").transform.FindChild("Main/Scroll View").gameObject;
            scrollRect = srectObj.GetComponent<ScrollRect>();
            scrollRect.onValueChanged.AddListener(this.onScroll);
            Vector2 srectObj_size = srectObj.GetComponent<RectTransform>().rect.size;
            Vector2 Goodsitem_size = goodsItem.transform.GetChild(0).FindChild("bg").GetComponent<RectTransform>().rect.size;
            // Two points on the scroll view's left edge at its top and bottom, each pushed out by
            // half the height of a cell's bg, in the view's local space. Example: a view 600 high
            // and a bg 200 high give local y of +400 and -400.
            Vector3[] corners = new Vector3[]{
                new Vector3(-srectObj_size.x/2, (srectObj_size.y + Goodsitem_size.y)/2, 0),new Vector3(-srectObj_size.x/2, -(srectObj_size.y + Goodsitem_size.y)/2, 0)};
            // Only x and y are copied back from world space; max and min then take the larger and
            // smaller value, so the bounds stay ordered whatever the transform does to y.
            for (var i = 0; i<2; i++){
                var tmp = srectObj.transform.TransformPoint(corners[i]);
                corners[i].x=tmp.x;corners[i].y=tmp.y;};
            max = Mathf.Max(corners[0].y, corners[1].y);
            min = Mathf.Min(corners[0].y, corners[1].y);

            // Paired with the removal in OnDestroy.
            EventManager.Instance.Event += new EventDelegate(eventHandler);
        }
                                                                                                                                      

        /* UI events */
        // below is the animaion functions ////////////////////////////////////////////
        private void onScroll(Vector2 value)
        {
            // Culling: for each shown cell, the visual child is hidden once the cell's world y
            // leaves the (min, max) band and shown again inside it. Only the child is toggled, so
            // the cell itself stays active, and cells hidden by HideAllGoods are skipped. A y
            // exactly equal to max or min matches no branch and keeps its current state.
            foreach (KeyValuePair<ShopInfo, GameObject> item in shopGoodsDic)
            {
                if (item.Value.activeSelf)
                {
                    GameObject realItem = item.Value.transform.GetChild(0).gameObject;
                    if (item.Value.transform.position.y > max && realItem.activeSelf)
                    {
                        realItem.SetActive(false);
                    }
                    else if (item.Value.transform.position.y < max 
                        && item.Value.transform.position.y > min && !realItem.activeSelf)
                    {
                        realItem.SetActive(true);
                    }
                    else if (item.Value.transform.position.y < min && realItem.activeSelf)
                    {
                        realItem.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Jumps to the top, then runs onScroll directly so cells are culled for the new position
        /// even without a scroll event.
        /// </summary>
        private void reflashTable()
        {
            scrollRect.verticalNormalizedPosition = 1;
            onScroll(Vector2.zero);
        }
        // above is the animaion functions ////////////////////////////////////////////

        void Update()
        {
            // addupTime counts up in seconds; once it reaches 60, the next frame resets it and
            // redraws the countdown. The label therefore refreshes about once a minute while
            // isShowTimeCount holds.
            if(isShowTimeCount){
                if(addupTime < 60){
                    addupTime += Time.deltaTime;
                    }else{
                    addupTime = 0;
                    ShowTimeCount();
                    }
            }
        }


        /* event handler */
        private void eventHandler(string name, object args)
        {
            // "shop_goodstable" carries an ArrayList of three ints for ShowGoodsTable; both events
            // start revertShopToLobby on the lobby scene after the draw has begun.
            if (name == "shop_goodstable") 
            { 
                ShowGoodsTable((ArrayList)args);
                StartCoroutine(LobbyManager.Instance.Scene.revertShopToLobby());
            }

            if (name == "shop_welfareweaponlist") 
            { 
                // Cancels any running draw, then draws the welfare goods with first 1 so their
                // buttons reflect the welfare records. The countdown is shown at once instead of
                // waiting for Update's first minute.
                StopDraws();
                StartDraw(DrawWelfareTable(1)); 
                isShowTimeCount = true;
                ShowTimeCount();
                StartCoroutine(LobbyManager.Instance.Scene.revertShopToLobby());
            }
        }


        /* draw table logic begin */
        void ShowGoodsTable(ArrayList args)
        {
            // args must hold at least three boxed ints; first of -1 leaves the current table
            // untouched.
            int first = (int)args[0];
            int second = (int)args[1];
            int third = (int)args[2];

            if (first == -1)
            {
                // do nothing
            }
            else
            {
                // The countdown is hidden first, so only a welfare selection below turns it back
                // on.
                isShowTimeCount = false; ShowTimeCount(isShowTimeCount);
                
                // Stopping earlier draws first keeps two runs from toggling the same cached cells
                // at once.
                StopDraws();
                CommonManager.Instance.openLoading(1);
                // With first 1, the welfare draw is started alongside whatever category draw
                // second selects.
                if (first == 1)
                {
                    StartDraw(DrawWelfareTable(first));
                    isShowTimeCount = true;
                    ShowTimeCount();
                }
                
                // second 0 picks the recommend table, with third 1 to 6 choosing the mark; any
                // other third starts no recommend draw. second 1, 2 and 3 pass all three selectors
                // on to the weapon, role and item draws.
                if (second == 0)
                {
                    if(third == 1){
                    StartDraw(DrawRecommendTable(RecommendMark.recommend));
                    }else if(third == 2){
                    StartDraw(DrawRecommendTable(RecommendMark.sale));
                    }else if(third == 3){
                    StartDraw(DrawRecommendTable(RecommendMark.pack));
                    }else if(third == 4){
                    StartDraw(DrawRecommendTable(RecommendMark.pvp));
                    }else if(third == 5){
                    StartDraw(DrawRecommendTable(RecommendMark.pve));
                    }else if(third == 6){
                    StartDraw(DrawRecommendTable(RecommendMark.novice));
                    }
                }
                else if (second == 1)
                    StartDraw(DrawWeaponTable(first, second, third));
                else if (second == 2)
                    StartDraw(DrawRoleTable(first, second, third));
                else if (second == 3)
                    StartDraw(DrawItemTable(first, second, third));

                // Each StartCoroutine returns once its routine first yields or ends, so
                // closeLoading runs while cells may still be created over later frames.
                CommonManager.Instance.closeLoading();
            }
        }
      
        /// <summary>
        /// Computes the remaining welfare time from the server clock and welfareUpdataTime and
        /// writes it as days, hours and minutes; with isShow false it only hides the label.
        /// </summary>
        private void ShowTimeCount(bool isShow = true){
            if(isShow){
                timeCount.gameObject.SetActive(true);
                nowdatetime = LobbyTimeManager.Instance.getServerTime(); 
                enddatetime = Convert.ToDateTime(LobbyManager.Instance.shopProxy.welfareUpdataTime); 
                nowtimespan = new TimeSpan(nowdatetime.Ticks); 
                endtimespan = new TimeSpan(enddatetime.Ticks); 
                // Duration makes the difference absolute, so a refresh time in the future counts
                // the same as one in the past.
                timespan = nowtimespan.Subtract(endtimespan).Duration();
                // Under one day since the refresh, the label holds at three days. From one day on,
                // it counts down from four days minus the elapsed time, which also gives three
                // days exactly at the boundary. Example: 172800 elapsed seconds give 345600 -
                // 172800 = 172800, shown as 2 days 0 hours 0 minutes.
                if(((int)timespan.TotalSeconds) < 86400){seconds = 259200;}else{
                seconds = 345600 - (int)timespan.TotalSeconds;}

                // Past four days, seconds goes negative: the proxy is asked for fresh welfare data
                // and Update's minute refresh stops, though the label is still written from this
                // value.
                if (seconds<0){
                shopProxy.callServerWelfareShopInfo(); 
                isShowTimeCount = false;
                }

                // Integer division splits seconds into parts. Example: 200000 gives day 2
                // (172800), hour 7 (25200 of the remaining 27200) and minute 33 (1980 of the
                // remaining 2000).
                day = Convert.ToInt16((seconds)/86400);
                hour = Convert.ToInt16((seconds % 86400)/3600);
                minute = Convert.ToInt16((seconds % 86400 % 3600)/60);
                timeCount.text = getString(2886) + ":" + day + getString(437) + hour + getString(547) + minute + getString(125);

            }else{
                timeCount.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the permanent welfare goods and then the rotating welfare goods, in that order and
        /// with no filter. first is forwarded to ShowGoodsItem so goods already in the welfare
        /// records are greyed.
        /// </summary>
        IEnumerator DrawWelfareTable(int first)
        {
			HideAllGoods();

			List<ShopInfo> list = shopProxy.welfareList_permanent;
			foreach (ShopInfo info in list)
            {
                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    // The routine yields one frame after each newly built cell, spreading
                    // instantiation over frames; cells already cached are shown without waiting.
                    yield return null;
                }
                // DrawGoodsItem returns null only for a null ShopInfo, and ShowGoodsItem ignores
                // goods with no stored cell.
                ShowGoodsItem(info, first);
            }
            list = shopProxy.welfareList;
            foreach (ShopInfo info in list)
            {
                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                ShowGoodsItem(info, first);
            }
            // Once every cell has been placed in order, the view is reset to the top and culled.
            reflashTable();
        }

        /// <summary>
        /// Shows weapons that pass IsQualifiedWeapon. With first 1, the source switches to welfare
        /// goods: the permanent list is shown unfiltered, then welfareList is filtered. Otherwise
        /// weaponList is filtered.
        /// </summary>
        IEnumerator DrawWeaponTable(int first, int second, int third)
        {
            HideAllGoods();

            List <ShopInfo> list = shopProxy.weaponList;
            if(first == 1){
                list = shopProxy.welfareList_permanent;
                foreach (ShopInfo info in list)
                {
                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                ShowGoodsItem(info, first);
                }

                list = shopProxy.welfareList;
            }
            foreach (ShopInfo info in list)
            {
                if (!IsQualifiedWeapon(info, first, second, third))
                    continue;

                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                ShowGoodsItem(info, first);
            }
            reflashTable();
        }

        /// <summary>
        /// Same shape as DrawWeaponTable, for roles from avatarList through IsQualifiedRole; a
        /// cached cell is reactivated here before ShowGoodsItem restyles it.
        /// </summary>
        IEnumerator DrawRoleTable(int first, int second, int third)
        {
            HideAllGoods();

            List<ShopInfo> list = shopProxy.avatarList;
            if(first == 1){
                list = shopProxy.welfareList_permanent;
                foreach (ShopInfo info in list)
                {
                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                ShowGoodsItem(info, first);
                }

                list = shopProxy.welfareList;
            }
            foreach (ShopInfo info in list)
            {
                if (!IsQualifiedRole(info, first, second, third))
                    continue;

                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);

                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                else
                {
                    shopGoodsDic[info].SetActive(true);
                }
                ShowGoodsItem(info, first);
            }
            reflashTable();
        }

        /// <summary>
        /// Same shape as DrawWeaponTable, for items from itemList through IsQualifiedItem.
        /// </summary>
        IEnumerator DrawItemTable(int first, int second, int third)
        {
            HideAllGoods();

            List<ShopInfo> list = shopProxy.itemList;
            if(first == 1){
                list = shopProxy.welfareList_permanent;
                foreach (ShopInfo info in list)
                {
                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                ShowGoodsItem(info, first);
                }

                list = shopProxy.welfareList;
            }
            foreach (ShopInfo info in list)
            {
                if (!IsQualifiedItem(info, first, second, third))
                    continue;

                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                ShowGoodsItem(info, first);
            }
            reflashTable();
        }

        /// <summary>
        /// Shows recommendList goods that carry the given mark, always with first 0, so welfare
        /// purchase state is not applied to them.
        /// </summary>
        IEnumerator DrawRecommendTable(RecommendMark mark)
        {
            HideAllGoods();
            List<ShopInfo> list = LobbyManager.Instance.shopProxy.recommendList;
            foreach (ShopInfo info in list)
            {
                if(info.hasMarkInRecommendList(mark))
                {
                    if (!shopGoodsDic.ContainsKey(info))
                    {
                        GameObject item = DrawGoodsItem(info);
                        if (item != null)
                        {
                            shopGoodsDic.Add(info, item);
                        }
                        yield return null;
                    }
                    ShowGoodsItem(info, 0);
                }
            }
            reflashTable();
        }

        /// <summary>
        /// Shows every pack in packList unfiltered; it ends without calling reflashTable, so the
        /// scroll position and culling are left to the next scroll event.
        /// </summary>
        IEnumerator DrawPackTable()
        {
            HideAllGoods();
            List<ShopInfo> list = LobbyManager.Instance.shopProxy.packList;
            foreach (ShopInfo info in list)
            {
                if (!shopGoodsDic.ContainsKey(info))
                {
                    GameObject item = DrawGoodsItem(info);
                    if (item != null)
                    {
                        shopGoodsDic.Add(info, item);
                    }
                    yield return null;
                }
                ShowGoodsItem(info, 0);
            }
        }


        /* check whether item should be switched on */
        bool IsQualifiedWeapon(ShopInfo info, int first, int second, int third)
        {
            // Weapons qualify only under second 1 and for kind 1. first 0 and 1 filter by type
            // alone, first 2 also requires tab 2, and any other first rejects. The template is
            // fetched before first is checked, so itemId must resolve for every kind 1 entry
            // reaching here.
            if (second != 1)
                return false;
            
            if (info.kind != 1)
                return false;

            TplShopWeaponItem tswi = getShopWeapon(info.itemId);
            if (first == 0)
            {         
                return ShopWeaponTypeFilter(tswi, third);
            }
            else if (first == 1)
            {
                return ShopWeaponTypeFilter(tswi, third);
            }
            else if (first == 2)
            {
                if (info.tab == 2)
                {
                    return ShopWeaponTypeFilter(tswi, third);
                }
            }
            return false;
        }

        /// <summary>
        /// The roles tab accepts kind 2 avatars and kind 3 goods, only for first 0 or 1, and leaves
        /// the sub-tab test to ShopRoleTypeFilter.
        /// </summary>
        bool IsQualifiedRole(ShopInfo info, int first, int second, int third)
        {
            if (second != 2)
                return false;

            if (info.kind != 2 && info.kind != 3)
                return false;
            if (first == 0 || first == 1)
            {
                return ShopRoleTypeFilter(info, third);
            }
            return false;
        }

        /// <summary>
        /// The items tab takes every kind 3 good for first 0 or 1 regardless of third. Kind 3 ids
        /// 132, 136 and 137 can therefore also appear under the roles tab.
        /// </summary>
        bool IsQualifiedItem(ShopInfo info, int first, int second, int third)
        {
            if (second != 3)
                return false;

            if (info.kind != 3)
                return false;

            // hack, ignore item 284
            if ((first == 0 || first == 1) && info.id != 284)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Maps the sub-tab to a weapon template field. Rifle, sniper, submachine gun, machine gun
        /// and shotgun test subType 1 to 5 in that order, while secondary, melee and throwing test
        /// type 2 to 4. all passes everything, and any unlisted sub-tab rejects.
        /// </summary>
        bool ShopWeaponTypeFilter(TplShopWeaponItem tswi, int third)
        {
            switch((ThirdButton)third)
            {
                case ThirdButton.all:
                    return true;
                case ThirdButton.rifle:
                    if(tswi.subType == 1)
                    {
                        return true;
                    }
                    break;
                case ThirdButton.sniper:
                    if(tswi.subType == 2)
                    {
                        return true;
                    }
                    break;
                case ThirdButton.machine_gun:
                    if(tswi.subType == 4)
                    {
                        return true;
                    }
                    break;
                case ThirdButton.secondary_weapon:
                    if(tswi.type == 2)
                    {
                        return true;
                    }
                    break;
                case ThirdButton.melee:
                    if(tswi.type == 3)
                    {
                        return true;
                    }
                    break;
                case ThirdButton.threw:
                    if(tswi.type == 4)
                    {
                        return true;
                    }
                    break;
                case ThirdButton.submachine_gun:
                    if(tswi.subType == 3)
                    {
                        return true;
                    }
                    break;
                case ThirdButton.shotgun:
                    if(tswi.subType == 5)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// For kind 2, all passes everything; lt, fb and zombie need a type 1 avatar in group 2, 1
        /// and 3; ornament needs type 2. Kind 3 goods skip the template lookup and pass only under
        /// all or zombie when their shop id is 132, 136 or 137, the same ids DrawGoodsItem renders
        /// as raw images.
        /// </summary>
        bool ShopRoleTypeFilter(ShopInfo info, int third)
        {
            if (info.kind == 2)
            {
                TplShopAvatar tsa = getShopAvatar(info.itemId);
                switch ((ThirdButton)third)
                {
                    case ThirdButton.all:
                        return true;
                    case ThirdButton.lt:
                        if (tsa.type == 1 && tsa.groupID == 2)
                        {
                            return true;
                        }
                        break;
                    case ThirdButton.fb:
                        if (tsa.type == 1 && tsa.groupID == 1)
                        {
                            return true;
                        }
                        break;
                    case ThirdButton.zombie:
                        if (tsa.type == 1 && tsa.groupID == 3)
                        {
                            return true;
                        }
                        break;
                    case ThirdButton.ornament:
                        if (tsa.type == 2)
                        {
                            return true;
                        }
                        break;
                }
            }
            else if (info.kind == 3)
            {
                switch ((ThirdButton)third)
                {
                    case ThirdButton.lt:
                    case ThirdButton.fb:
                    case ThirdButton.ornament:
                        return false;
                    case ThirdButton.all:
                    case ThirdButton.zombie:
                        if (info.id == 132 || info.id == 136 || info.id == 137)
                            return true;
                        break;
                }
            }
            return false;
        }

        /* draw item & info into the table */
        void DrawGoodsTable()
        {       
            // Synchronous variant that shows only weaponList entries with subType 2. It
            // reactivates cached cells and creates missing ones without styling them through
            // ShowGoodsItem.
            HideAllGoods();
            foreach (ShopInfo info in shopProxy.weaponList)
            {
                TplShopWeaponItem tswi = getShopWeapon(info.itemId);
                if (tswi.subType != 2)
                    continue;

                if (shopGoodsDic.ContainsKey(info))
                {
                    shopGoodsDic[info].SetActive(true);
                }
                else
                {
                    GameObject go = DrawGoodsItem(info);
                    
                    if (go != null)
                    {
                        shopGoodsDic.Add(info, go);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one cell from the template: shared parts are reset first, then styled by kind,
        /// then the sale flag and click handlers are wired. It runs once per ShopInfo, and the cell
        /// is reused afterwards, so view-dependent state such as most prices and welfare status is
        /// left to ShowGoodsItem.
        /// </summary>
        GameObject DrawGoodsItem(ShopInfo info)
        {
            if (info == null)
                return null;
         
            GameObject go = GameObject.Instantiate<GameObject>(goodsItem);
            go.name = info.kind + "_" + info.id;
            // Assigning parent keeps the world position, so local position and scale are reset
            // afterwards to seat the clone under the template's parent.
            go.transform.parent = goodsItem.transform.parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            GameObject tempObj = go.transform.GetChild(0).gameObject;
            // Null for kind 4 and unknown kinds; the kind 1 to 3 branches below read tsb.name, so
            // their templates must exist.
            TplShopBase tsb = getTplShopBase(info);

            Image bgImage;
            Image tempImage;
            RawImage tempRawImage;

            // background
            bgImage = tempObj.transform.FindChild("bg").GetComponent<Image>();
            bgImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset","color0_frame");
            // icon
            tempImage = tempObj.transform.FindChild("WeaponIcon").GetComponent<Image>();
            tempImage.sprite = SpriteProvider.getSprite(info.kind, info.itemId, 0);
            // 244x137 scaled by 0.8 gives 195.2x109.6; the weapon and pack branches later replace
            // this with the sprite's native size.
            SpriteProvider.setImageSize(tempImage, new Vector2(244, 137) * 0.8f, true);
            // raw icon
            tempRawImage = tempObj.transform.FindChild("RawImage").GetComponent<RawImage>();
            tempRawImage.gameObject.SetActive(false);
            // name
            Text tempText;
            tempText = tempObj.transform.FindChild("NameIcon/Name").GetComponent<Text>();
            tempText.text = "";
            // Reuses the name text's Shadow if it has one, otherwise adds one.
            Shadow sd = tempText.GetComponent<Shadow>() ?? tempText.gameObject.AddComponent<Shadow>();
            sd.effectColor = Color.black;
            // tip
            Text tipText = tempObj.transform.FindChild("Tip").GetComponent<Text>();
            tipText.gameObject.SetActive(false);

            if (info.kind == 1)
            {
                tempText.text = "";
                tempText.text = tsb.name;

                // background
                TplShopWeaponItem tswi = (TplShopWeaponItem)tsb;
                // Frame by the template's color value: 2 and 3 have their own frames, 4 and 5
                // share color5_frame, and anything else falls back to color0_frame, so sprite_name
                // is never empty after the switch.
                string sprite_name = "";
                switch (tswi.color)
                {
                    case 2:
                        sprite_name = "color2_frame";
                        break;
                    case 3:
                        sprite_name = "color3_frame";
                        break;
                    case 4:
                    case 5:
                        sprite_name = "color5_frame";
                        break;
                    default:
                        sprite_name = "color0_frame";
                        break;
                }
                if (sprite_name != "")
                    bgImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", sprite_name);
                // Native size overrides the earlier setImageSize, and the 0.58 scale then shrinks
                // it.
                tempImage.SetNativeSize();
                tempImage.transform.localScale = Vector3.one * 0.58f;
            }
            else if (info.kind == 2)
            {
                tempText.text = "";
                tempText.text = tsb.name;

                TplShopAvatar tsa = (TplShopAvatar)tsb;
                

                // Type 1 avatars render through the RawImage with the Image hidden; those with
                // priceType 5 get the color3 frame.
                if (tsa.type == 1)
                {
                    tempRawImage.gameObject.SetActive(true);
                    tempImage.gameObject.SetActive(false);
                    Sprite tempSprite = SpriteProvider.getSprite(info.kind, info.itemId, 0);
                    SpriteProvider.setRawImagePivotFromSprite(tempRawImage, tempSprite, 0.6f);
                    
                    if (info.priceType == 5)
                        bgImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color3_frame");
                }
                else if (tsa.type == 2)
                {
                    
                    // Only buffType 1 shows a tip; for example, a buffValue of 10 yields
                    // getString(358) followed by "+10%". Type 2 always uses the color2 frame.
                    if (tsa.buffType == 1)
                    {
                        tipText.gameObject.SetActive(true);
                        tipText.text = getString(358) + "+" + tsa.buffValue+ "%";
                    }
                    bgImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color2_frame");
                }
            }
            else if (info.kind == 3)
            {
                tempText.text = "";
                tempText.text = tsb.name;
                // Only shop ids 132, 136 and 137 among kind 3 goods get the raw image, at scale
                // 1.2 against the avatar's 0.6.
                if (info.id == 132 || info.id == 136 || info.id == 137)
                {
                    tempRawImage.gameObject.SetActive(true);
                    tempImage.gameObject.SetActive(false);
                    Sprite tempSprite = SpriteProvider.getSprite(info.kind, info.itemId, 0);
                    SpriteProvider.setRawImagePivotFromSprite(tempRawImage, tempSprite, 1.2f);
                    if (info.priceType == 5)
                        bgImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color3_frame");
                }
            }
            else if (info.kind == 4)
            {
				// Packs read their own template table, and the icon sprite is "icon_" plus itemId,
				// e.g. itemId 7 loads icon_7. The icon must carry a Shadow, since GetComponent's
				// result is used directly.
				ShopPackInfo spi = TplManager.Instance.getShopPackByID(info.itemId);
				tempText.text = "";
				tempText.text = spi.packName;

				tempImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "icon_" + info.itemId);
				tempImage.SetNativeSize();
                tempImage.transform.localPosition = new Vector3(-.32f, 10.56f, 0);
                tempImage.GetComponent<Shadow>().enabled = false;

                Image priceIcon = tempObj.transform.FindChild("Price/Image").GetComponent<Image>();
				priceIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Money");
				priceIcon.rectTransform.sizeDelta = new Vector2(24.9f, 26.3f);
				Text priceText = tempObj.transform.FindChild("Price/Text").GetComponent<Text>();
				// A pack's price is written here once; ShowGoodsItem only activates kind 4 cells
				// and never restyles them.
				priceText.text = info.getPricebyID(1).ToString();

				tempObj.transform.FindChild("NameIcon").GetComponent<Image>().enabled = false;
                tempObj.transform.FindChild("NameIcon").GetComponent<Image>().rectTransform.sizeDelta = Vector3.zero;
			}

            // sold tag
            Image soldImage = tempObj.transform.FindChild("Flag").GetComponent<Image>();
            soldImage.gameObject.SetActive(false);
            Text origin_text = tempObj.transform.FindChild("OriginalPrice").GetComponent<Text>();
            origin_text.gameObject.SetActive(false);

            // Flags appear only for goods with onShelf 1. Tabs 1 to 3 share the flag_hot_new
            // sprite with different labels, tab 4 uses flag_discount and also shows a derived
            // original price, and other tabs show no flag.
            if (info.onShelf == 1){
            	if(info.tab == 1){
                        soldImage.gameObject.SetActive(true);
                        soldImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_hot_new");
                        soldImage.transform.GetChild(0).GetComponent<Text>().text = getString(452);
            		}else if(info.tab == 2){
                        soldImage.gameObject.SetActive(true);
                        soldImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_hot_new");
                        soldImage.transform.GetChild(0).GetComponent<Text>().text = getString(451);
            		}else if(info.tab == 3){
                        soldImage.gameObject.SetActive(true);
                        soldImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_hot_new");
                        soldImage.transform.GetChild(0).GetComponent<Text>().text = getString(450);
            		}else if(info.tab == 4){
                        soldImage.gameObject.SetActive(true);
                        soldImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_discount");
                        soldImage.transform.GetChild(0).GetComponent<Text>().text = getString(2885);
                        origin_text.gameObject.SetActive(true);
                        // The original price is price divided by discount times ten, truncated to
                        // int; e.g. a price of 80 with a discount of 8 shows 100. This relies on
                        // discount being nonzero for tab 4 goods.
                        origin_text.text = getString(2887) + " " + ((int)(info.getPricebyID(1)/info.discount*10)).ToString();
            		}
            }

            // button
            Button tempButton;
            tempButton = tempObj.transform.FindChild("BuyButton").GetComponent<Button>();
            tempButton.transform.GetChild(0).GetComponent<Text>().text = getString(454);
            Button bmButton;
            // Adds a Button to the visual root if it lacks one, so the whole cell body can be
            // clicked.
            bmButton = tempObj.GetComponent<Button>();
            if(bmButton == null)
            {
                bmButton = tempObj.AddComponent<Button>();
            }
            // Copied to a local so each lambda captures this cell's id.
            int shopid = info.id;
            // Listeners are added only here, once per created cell, because cached cells are
            // reused without running DrawGoodsItem again.
            tempButton.onClick.AddListener(() =>
            {
                showWeaponDetial(shopid);
            });

            // Clicking the body passes a weapon's codeName to Shop3DWeaponView. For avatars, it
            // starts refreshShopWeaponAatar for type 1 or revertShopToLobby2 with the accessory
            // name for type 2, looking the template up at click time. Other kinds open the detail
            // view like the buy button.
            if (info.kind == 1)
            {
                bmButton.onClick.AddListener(() =>
                {
                    TplShopWeaponItem HWI = (TplShopWeaponItem)tsb;
                    shopProxy.Shop3DWeaponView(HWI.codeName, true);                  
                });
            }
            
            else if (info.kind == 2)
            {
                bmButton.onClick.AddListener(() =>
                {
                    TplShopAvatar avatar = getShopAvatar(info.itemId);
                    if (avatar.type == 1)
                    {
                        StartCoroutine(LobbyManager.Instance.Scene.refreshShopWeaponAatar(info.itemId, null, null));
                    }
                    else if (avatar.type == 2)
                    {
                        StartCoroutine(LobbyManager.Instance.Scene.revertShopToLobby2(shopProxy.getAccessoryNameById(info.itemId)));
                    }
                });
            }
            else
            {
                bmButton.onClick.AddListener(() =>
                {
                    showWeaponDetial(shopid);
                });
            }
            return go;
        }

        /// <summary>
        /// Restyles an existing cell for the current view and moves it to the end of its parent, so
        /// cells appear in the order this method is called. It returns with no effect for goods
        /// that have no cell.
        /// </summary>
        void ShowGoodsItem(ShopInfo info, int first)
        {
            if (!shopGoodsDic.ContainsKey(info))
            {
                return;
            }

            GameObject go = shopGoodsDic[info];
            go.transform.SetAsLastSibling();

            if (info.kind == 4)
            {
                DrawPackInfo(info.itemId, go);
            }
            else
            {
                // Each call first clears what an earlier view may have set on this reused cell:
                // the struck-out second price is hidden, the greying turned off, and the name icon
                // disabled at zero size.
                GameObject tempObj = go.transform.GetChild(0).gameObject;
                Image tempImage = tempObj.transform.FindChild("NameIcon").GetComponent<Image>();
                Image priceIcon = tempObj.transform.FindChild("Price/Image").GetComponent<Image>();
                Text priceText = tempObj.transform.FindChild("Price/Text").GetComponent<Text>();
                Text originPrice = tempObj.transform.FindChild("Price/Text/Line").GetComponent<Text>();
                originPrice.gameObject.SetActive(false);
                Image priceIcon2 = tempObj.transform.FindChild("Price/Text/Line/Image").GetComponent<Image>();
                Text priceText2 = tempObj.transform.FindChild("Price/Text/Line/Image/Text").GetComponent<Text>();
                Grey grey = tempObj.transform.FindChild("WeaponIcon").GetComponent<Grey>() ?? tempObj.transform.FindChild("WeaponIcon").gameObject.AddComponent<Grey>();
                grey.enabled = false;
                tempImage.enabled = false;
                tempImage.rectTransform.sizeDelta = Vector3.zero;

                TplShopBase tsb = getTplShopBase(info);
                if (info.kind == 1) // weapon
                {
                    TplShopWeaponItem tswi = (TplShopWeaponItem)tsb;
                    string sprite_name = "";
                    // Only colors 3, 4 and 5 get a badge, WeaponIcon1 to WeaponIcon3; color 2 and
                    // any other value leave the name icon disabled.
                    switch (tswi.color)
                    {
                        case 2:
                            break;
                        case 3:
                            sprite_name = "WeaponIcon1";
                            break;
                        case 4:
                            sprite_name = "WeaponIcon2";
                            break;
                        case 5:
                            sprite_name = "WeaponIcon3";
                            break;
                    }
                    if (sprite_name != "")
                    {
                        tempImage.enabled = true;
                        tempImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", sprite_name);
                        tempImage.SetNativeSize();
                    }
                }
                else if (info.kind == 2) // Role
                {
                    TplShopAvatar tsa = (TplShopAvatar)tsb;
                    // The range check keeps groupID inside AvatarTypeIcon; for example, group 3
                    // avatars get no icon. Each of groups 1 and 2 gets its own badge size.
                    if (tsa.type == 1 && tsa.groupID >= 1 && tsa.groupID <= AvatarTypeIcon.Length)
                    {
                        tempImage.enabled = true;
                        tempImage.sprite = AvatarTypeIcon[tsa.groupID - 1];
                        if (tsa.groupID == 1)
                        {
                            tempImage.rectTransform.sizeDelta = new Vector2(41.7f, 36.4f);
                        }
                        else if (tsa.groupID == 2)
                        {
                            tempImage.rectTransform.sizeDelta = new Vector2(38.6f, 32.5f);
                        }
                    }
                }

                // On sale with priceType 5, the price shows with the Money icon; except for shop
                // id 284, a second line shows the Gold icon and the diamond price. priceType 2
                // shows the price with the GP icon. Other price types leave the price icon and
                // text unchanged by this call.
                if (info.priceType == 5 && info.onShelf == 1)
                {
                    priceIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Money");
                    priceIcon.rectTransform.sizeDelta = new Vector2(27.516f, 28.781f);
                    priceText.text = info.getPricebyID(1).ToString();
                    if(info.id != 284){
                    originPrice.gameObject.SetActive(true);
                    priceIcon2.enabled = true;
                    priceText2.enabled = true;
                    priceIcon2.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Gold");
                    priceIcon2.rectTransform.sizeDelta = new Vector2(34.1f, 31.4f);
                    priceText2.text = info.getDiamonePricebyID(1).ToString();
                    }
                }
                else if (info.priceType == 2 && info.onShelf == 1)// GP
                {
                    priceIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "GP");
                    priceIcon.rectTransform.sizeDelta = new Vector2(27.516f, 28.781f);
                    priceText.text = info.getPricebyID(1).ToString();
                }

                //welfare list
                if (first == 1)
                {
                // On welfare views, goods whose shop id is in welfareShopGoodsRecordList get label
                // 2888, no button image and a greyed icon; the rest get the normal buy label 454.
                Button tempButton = tempObj.transform.FindChild("BuyButton").GetComponent<Button>();
                Text tempText = tempButton.transform.GetChild(0).GetComponent<Text>();
                int shopid = info.id;
                if (shopProxy.welfareShopGoodsRecordList.Contains(shopid))
                {
                    tempButton.image.enabled = false;
                    tempText.text = getString(2888);
                    grey.enabled = true;
                }
                else
                {
                    tempButton.image.enabled = true;
                    tempText.text = getString(454);
                }
                }

                // Goods not on sale hide the price icon and replace the price text with string
                // 3397.
                if (info.onShelf == 0)
                {
                    priceIcon.gameObject.SetActive(false);
                    priceText.text = getString(3397);
                }
                // Activating the cell here is what makes newly cloned cells visible, since they
                // inherit the template's inactive state.
                go.SetActive(true);
            }
        }

        /// <summary>
        /// Selects the template table by kind; kind 4 packs and unknown kinds get null, and callers
        /// test kind before reading the result.
        /// </summary>
        TplShopBase getTplShopBase(ShopInfo info)
        {
            switch (info.kind)
            {
                case 1:
                    return getShopWeapon(info.itemId);
                case 2:
                    return getShopAvatar(info.itemId);
                case 3:
                    return getShopItem(info.itemId);
            }

            return null;
        }

        /// <summary>
        /// Packs need no per-view restyle, so showing one just activates its cell.
        /// </summary>
        private void DrawPackInfo(int id, GameObject goods)
        {
            goods.SetActive(true);
        }

        /// <summary>
        /// Opens the detail view for a shop id, passing a three-entry list with the id first and
        /// two zeros, after calling PushRecord.
        /// </summary>
        void showWeaponDetial(int shopid)
        {
            ArrayList data = new ArrayList();
            data.Add(shopid);
            data.Add(0);
            data.Add(0);
            shopProxy.PushRecord();
            shopProxy.SwitchShopUI(FirstButton.none, SecondButton.none, ThirdButton.detial, data);
        }

        /// <summary>
        /// Deactivates every shown cell but keeps it cached, so each draw routine starts from an
        /// empty table and reactivates only what it shows.
        /// </summary>
        void HideAllGoods()
        {
            foreach (KeyValuePair<ShopInfo, GameObject> item in shopGoodsDic)
            {
                if (item.Value.activeSelf)
                {
                    item.Value.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Removing a new delegate for the same method and instance unsubscribes the handler added
        /// in Awake, because delegates compare equal by target and method.
        /// </summary>
        void OnDestroy()
        {
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
        }
        /* draw table logic end */


        private Dictionary<ShopInfo, GameObject> shopGoodsDic = new Dictionary<ShopInfo, GameObject>();

        /// <summary>
        /// Handles of draw coroutines started through StartDraw; StopDraws stops them and empties
        /// the list.
        /// </summary>
        private List<Coroutine> drawRoutines = new List<Coroutine>();

        private void StartDraw(IEnumerator routine)
        {
            drawRoutines.Add(StartCoroutine(routine));
        }

        /// <summary>
        /// Stops every recorded draw and forgets it, so a new selection cancels partial draws.
        /// Cells those draws already created remain in shopGoodsDic for reuse.
        /// </summary>
        private void StopDraws()
        {
            foreach (Coroutine c in drawRoutines)
            {
                if (c != null)
                    StopCoroutine(c);
            }
            drawRoutines.Clear();
        }
    }
}
