/*
 * Drives the lobby's monthly sign-in panel: a grid of day cells for the server's current month,
 * each marked as signed, filled by a re-sign, or missed, plus five reward medals unlocked by
 * cumulative signed days. Awake caches the UI pieces and starts two coroutines that paint the grid
 * and the medals from the sign-in data held by LobbyManager's signInProxy. The sign-in and re-sign
 * buttons send remote calls and open a loading overlay. The replies arrive as named events in
 * eventHandler, which updates or rereads that shared data, repaints both parts and calls
 * checkredpoint. The handler subscribed in Awake is removed, and the scene bundle unloaded, in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System;
using Loader;
using SSJJ.Sound;
using SSJJ.Manager;
using SSJJ.Model;
using Pathfinding;
using SSJJ.UI;

namespace SSJJ.Lobby
{
    public class SignInUI : MonoBehaviour
    {
        int OFFSET = 64;   // 每周的左侧位置偏差，方便筛选
        float ROLELENTH = 164.6f;	// 每个角色的距离

        ScrollRect dayList;
        GameObject panelgrid;
        RectTransform panelgridRect;
        int touchID;     // 触摸点id
        int TypeIndex;   // 点击的角色id
        Text OnlineTime; // 开服时间

        Button SignInBtn; // 当日签到按钮
        Button reSignInBtn;   // 当日补签按钮

        int Days;   // 当前月份的天数
        int Month;  // 当前月份
        float listX;	 // 列表滑动的横坐标
        Image[] medal;   // 封包的图片	
        GameObject longPress; // 长按
        GameObject totalDayNum;// 角色按钮的上面第一个勋章图片
        string siginbundleName = "Scenes/scene_lobby_signin";
        int[] packId;   // 累积签到奖励标识符
        float desPosX;  // 目的x轴位置
        int desDay;     // 目的日期

        GameObject SignInUIgo;  // 签到主界面


        LobbyScene Scene;
        Material greyUI;
        Material defaultUI;
        Text AllDays;
        Text resignInTimes;
        Text inbattletime;
        public UnityAction checkredpoint;

        /// <summary>
        /// r_a and r_b are the two numbers shown as "r_a/r_b" in the re-sign counter;
        /// drawSignPanelX recomputes both on every repaint.
        /// </summary>
        int r_a = 0;
        int r_b = 0;

        /// <summary>
        /// Looks up a localized string by its numeric id; every visible label in this class goes
        /// through it.
        /// </summary>
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        public void Awake()
        {
            Scene = LobbyManager.Instance.Scene;
            // Paired with the unsubscribe in OnDestroy, so a destroyed panel stops receiving
            // sign-in replies.
            EventManager.Instance.Event += eventHandler;

            SignInUIgo = transform.GetChild(0).Find("SignInUI").gameObject;
            dayList = ObjectUtility.FindComponent<ScrollRect>("dayList");
            dayList.enabled = true;
            // Every scroll change re-runs setListShowState, so only the rows near the viewport
            // stay active.
            dayList.onValueChanged.AddListener(setListShowState);

            panelgrid = dayList.transform.GetChild(0).gameObject;
            panelgridRect = panelgrid.GetComponent<RectTransform>();

            OnlineTime = ObjectUtility.FindComponent<Text>("OnlineTime");
            reSignInBtn = ObjectUtility.FindComponent<Button>("reSignBtn");
            SignInBtn = ObjectUtility.FindComponent<Button>("signBtn");
            SignInBtn.onClick.AddListener(clickSignIn);
            reSignInBtn.onClick.AddListener(clickReSignIn);
            // Placeholder until a sign-in or re-sign click stores the grid's current x position
            // here.
            listX = -9999;



            // Five medals, found by the names medal1 to medal5, one for each cumulative reward
            // stage handled in changeWeaponX.
            medal = new Image[5];
            for (int i = 0; i < 5; i++)
            {
                medal[i] = ObjectUtility.FindComponent<Image>("medal" + (i + 1).ToString());
            }


            // The grey and default materials are taken from the first medal's child images, so
            // those prefab images must carry the intended materials.
            greyUI = medal[0].transform.Find("topbg").GetComponent<Image>().material;
            defaultUI = medal[0].transform.Find("weaponImage").GetComponent<Image>().material;

            Transform parent = SignInUIgo.transform.Find("staticText");
            AllDays = parent.GetChild(0).GetComponent<Text>();
            resignInTimes = parent.GetChild(1).GetComponent<Text>();
            inbattletime = parent.GetChild(2).GetComponent<Text>();


            // The month length and month come from server time rather than the device clock, so
            // the grid matches the server's calendar.
            DateTime serverNowTime = LobbyTimeManager.Instance.getServerTime();
            Days = DateTime.DaysInMonth(serverNowTime.Year, serverNowTime.Month);
            // A 28-day month fills exactly 7 rows of 4 cells, so the grid is given a fixed smaller
            // height; 29 to 31 days keep the prefab size.
            if (Days == 28) panelgridRect.sizeDelta = new Vector2(826f, 859f);

            Month = serverNowTime.Month;
            // drawSignPanel must start first: a coroutine runs synchronously up to its first
            // yield, so initSignInData fills packId before changeWeaponX reads it.
            drawSignPanel();
            changeWeapon();
            signInInit = 2;
            showDay(serverNowTime.Day);
        }

        bool initflag = false;
        public int signInInit = 0;
        void initSignInData()
        {
            // Guards the template fetch so packId is loaded only once per component, however many
            // repaints follow.
            if (initflag) return;
            initflag = true;
            packId = TplManager.Instance.getSigninPack();
        }


        void setListShowState(Vector2 vec)
        {
            // Turns the vertical scroll offset into a row index at 118 units per row and keeps 20
            // cells (5 rows of 4) active from that row. Example: y = 250 gives row 2, so cells 8
            // to 27 are active and all others inactive. The loop needs at least 31 children under
            // the grid.
            float posy = panelgridRect.anchoredPosition.y;
            int lensq = (int)posy / 118;
            for (int i = 0; i < 31; i++)
            {
                if (i >= lensq * 4 && i < lensq * 4 + 20)
                    panelgridRect.GetChild(i).gameObject.SetActive(true);
                else
                    panelgridRect.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 转换packid服务器时间
        /// </summary>
        /// <param name="pk"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public int[] getPackInfos(Hashtable pk, string field)
        {
            // A null table yields null rather than an empty array.
            if (pk == null)
                return null;

            // The field must hold a string of numbers separated by '|'. Empty pieces stay 0 and
            // non-numeric pieces make int.Parse throw. Example: "3||7" gives [3, 0, 7].
            string str = pk[field] as string;
            string[] list = str.Split('|');
            int[] arr = new int[list.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                if (list[i].Length > 0)
                    arr[i] = int.Parse(list[i]);
            }
            return arr;
        }
        /// <summary>
        /// 根据日期查周几 0-6
        /// </summary>
        /// <param name="days"></param>
        /// <returns></returns>
        int genWeekday(int days)
        {
            // The weekday offset comes from the current server time's DayOfWeek (0 is Sunday).
            // Example: days = 5 with a Wednesday (3) gives (5 - 1 + 3) % 7 = 0.
            DateTime now = LobbyTimeManager.Instance.getServerTime();
            now.AddDays((double)now.Day);
            int weekd = (int)now.DayOfWeek;
            return (days - 1 + weekd) % 7;
        }

        // 移动到当天
        void showDay(int daynum)
        {
            // Days from 17 on clamp to 17, and each 4-cell row is 123 units tall. Example: day 10
            // gives row (10 - 1) / 4 = 2, so y = 246; any day from 17 gives row 4, y = 492.
            int num = daynum >= 17 ? 17 : daynum;
            panelgridRect.anchoredPosition3D = new Vector3(panelgridRect.anchoredPosition.x, ((num - 1) / 4) * 123, 0);
        }
        // 绘制签到界面
        void drawSignPanel()
        {
            // Runs as a coroutine so the first draw can spread cell setup over several frames.
            StartCoroutine(drawSignPanelX());
        }

        bool isfirstX = true;

        IEnumerator drawSignPanelX()
        {
            initSignInData();
            // With no sign-in data nothing is drawn, though packId has already been loaded by the
            // call above.
            ClientSignInBean sginfo = LobbyManager.Instance.signInProxy.signinInfo;
            if (null == sginfo)
                yield break;
            AllDays.supportRichText = true;
            AllDays.text = string.Format(getStr(320) + " : <color=#c8e1ff>{0}" + getStr(437) + "</color>", sginfo.signGiftStatusBean.awardDayCount);
            // The displayed online time is capped at 60, the same threshold that unlocks
            // re-signing below.
            inbattletime.text = string.Format(getStr(2773), sginfo.onlineTime > 60 ? 60 : sginfo.onlineTime);

            // Indexed by day 1..Days: 0 is not signed, 1 is signed, 2 is filled by a re-sign. A
            // day number outside 1..Days in the lists throws IndexOutOfRangeException.
            int[] sitem = new int[Days + 1];

            for (int i = 0; i < sginfo.signInList.Count; i++)
                sitem[(int)sginfo.signInList[i]] = 1;

            int[] resitem = new int[Days + 1];

            // Each re-sign entry marks its own day in resitem, then walks back from the previous
            // day to the nearest unsigned day and marks it 2. Example: signed days {1, 2, 4} and a
            // re-sign on day 5 skip day 4 and fill day 3. Entries are applied in list order, each
            // taking the latest day still open.
            for (int i = 0; i < sginfo.reSignInList.Count; i++)
            {
                resitem[(int)sginfo.reSignInList[i]] = 1;
                for (int number = (int)sginfo.reSignInList[i] - 1; number > 0; number--)
                {
                    if (sitem[number] == 0)
                    {
                        sitem[number] = 2;
                        break;
                    }
                }
            }

            DateTime serverNowTime = LobbyTimeManager.Instance.getServerTime();
            int todayday = serverNowTime.Day;

            // The first child shows the unsigned state and the second the signed state; the button
            // accepts presses only while today is unsigned.
            SignInBtn.transform.GetChild(0).gameObject.SetActive(sitem[todayday] == 0);
            SignInBtn.transform.GetChild(1).gameObject.SetActive(sitem[todayday] == 1);

            SignInBtn.interactable = sitem[todayday] == 0;
            SignInBtn.GetComponent<PressDownEffect>().enabled = sitem[todayday] == 0;

            // Below 60 online time re-signing is always off. Otherwise r_a is 1 only if no re-sign
            // has been used today.
            if (sginfo.onlineTime < 60)
            {
                reSignInBtn.interactable = false;
                reSignInBtn.GetComponent<PressDownEffect>().enabled = false;
                r_a = 0;
            }
            else
            {
                reSignInBtn.interactable = resitem[todayday] == 0;
                reSignInBtn.GetComponent<PressDownEffect>().enabled = resitem[todayday] == 0;
                r_a = resitem[todayday] == 0 ? 1 : 0;
            }

            // Counts past days still missing. Example: today is day 10, 6 signed in total and
            // today unsigned gives 10 - 6 + 0 - 1 = 3. Adding sitem[today] cancels today when it
            // is already in totalCount.
            r_b = todayday - sginfo.totalCount + sitem[todayday] - 1;
            bool otherScope = false;

            // StartServiceTime is multiplied by 1000, turning seconds into the milliseconds
            // long2DateTime expects.
            DateTime serviceStartTime = LobbyTimeManager.Instance.long2DateTime(sginfo.StartServiceTime * 1000L);

            // If the server opened this month, days before its opening can't be missed. Example:
            // opening on day 4 subtracts 3 from r_b.
            if (serviceStartTime.Year == serverNowTime.Year && serviceStartTime.Month == serverNowTime.Month)
            {
                otherScope = true;
                r_b -= serviceStartTime.Day - 1;
            }


            // A zero or negative missed count clamps both numbers to 0, so the counter never shows
            // a negative or an offer with nothing to fill.
            if (r_b <= 0)
            {
                r_b = 0;
                r_a = 0;
            }

            resignInTimes.text = getStr(2774) + " : <color=#e51417>" + r_a + '/' + r_b + "</color>";

            reSignInBtn.transform.GetChild(0).gameObject.SetActive(resitem[todayday] == 0);
            reSignInBtn.transform.GetChild(1).gameObject.SetActive(resitem[todayday] == 1);




            // 周六
            int weektimes = genWeekday(5);

            // With nothing to re-sign, all click listeners, including clickReSignIn from Awake,
            // are replaced by a red popup message. This replacement stays for the life of this
            // component.
            if (r_b <= 0)
            {
                reSignInBtn.onClick.RemoveAllListeners();
                reSignInBtn.onClick.AddListener(delegate ()
                {
                    CommonManager.Instance.setPopWordYW(-100f, 600f);
                    CommonManager.Instance.popWord("没有可以补签的日期", "red", 2f);
                });
            }

            // 创建31天的格子
            Vector2 picture_size = new Vector2(150, 60);
            // The grid holds 31 prebuilt cells. Cells past the month's last day are scaled to zero
            // and skipped, since setListShowState toggles their active state.
            for (int i = 0; i < 31; i++)
            {
                GameObject staticGo = panelgrid.transform.GetChild(i).gameObject;
                RectTransform itemrect = staticGo.transform as RectTransform;
                if (i >= Days)
                {
                    itemrect.localScale = Vector3.zero;
                    continue;
                }


                staticGo.name = "Item" + i;
                Text itemxxx = staticGo.transform.Find("dayNumTxt").GetComponent<Text>();
                itemxxx.text = (i + 1).ToString() + getStr(324);
                Text itemnamexxx = staticGo.transform.Find("itemName").GetComponent<Text>();


                // The per-day template table is keyed by the 1-based day number.
                TplSignInInfoPerDay instem = TplManager.Instance.getSignInPerDay()[i + 1];

                // Resets the cell's overlay and tint before this day's state is applied.
                staticGo.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                staticGo.transform.GetChild(0).GetChild(0).GetComponent<RawImage>().color = Color.white;
                Image weaImagexxx = staticGo.transform.GetChild(1).GetComponent<Image>();


                // Types below 5 are shop items whose sprite and name come from templates, and type
                // 1 also gets a coloured weapon name. Types 5, 6 and 7 use fixed icons, with
                // itemID shown as a quantity.
                if (instem.type < 5)
                {
                    Sprite weaponSprite = SpriteProvider.getSprite(instem.type, instem.itemID, 0);
                    if (weaponSprite != null)
                    {
                        weaImagexxx.sprite = weaponSprite;
                        weaImagexxx.SetNativeSize();
                        SpriteProvider.setImageSize(weaImagexxx, picture_size, true);
                    }

                    TplShopBase shopWeapon = TplManager.Instance.getBaseInfoByTypeAndTid(instem.type, instem.itemID);
                    string weaspeed = shopWeapon.name;
                    //图文混排的名字，颜色分割
                    if (instem.type == 1)
                    {
                        WeaponNameColor.SetColorName(itemnamexxx.gameObject, (shopWeapon as TplShopWeaponItem).color);
                    }

                    // instem.time is in hours. Example: 72 shows as 3 days.
                    itemnamexxx.text = weaspeed + string.Format("({0}{1})", instem.time / 24, getStr(437));
                }
                else if (instem.type == 5)
                {

                    Sprite weaponSprite = SpriteProvider.getSprite(3, 21, 0);
                    if (weaponSprite != null)
                    {
                        weaImagexxx.sprite = weaponSprite;
                        weaImagexxx.SetNativeSize();
                        weaImagexxx.transform.localScale = Vector3.one * 0.8f;
                    }

                    itemnamexxx.text = string.Format("{0}X{1}", getStr(646), instem.itemID);
                }
                else if (instem.type == 6)
                {
                    Sprite weaponSprite = SpriteProvider.getSprite(3, 22, 0);
                    if (weaponSprite != null)
                    {
                        weaImagexxx.sprite = weaponSprite;
                        weaImagexxx.SetNativeSize();
                        SpriteProvider.setImageSize(weaImagexxx, picture_size, true);
                    }

                    itemnamexxx.text = string.Format("{0}X{1}", "GP", instem.itemID);
                }
                else if (instem.type == 7)
                {
                    Sprite weaponSprite = SpriteProvider.getSprite(3, 13, 0);
                    if (weaponSprite != null)
                    {
                        weaImagexxx.sprite = weaponSprite;
                        weaImagexxx.SetNativeSize();
                        SpriteProvider.setImageSize(weaImagexxx, picture_size, true);
                    }

                    itemnamexxx.text = string.Format("{0}X{1}", getStr(358), instem.itemID);
                }


                GameObject resignInItem = staticGo.transform.Find("reSign").gameObject;
                GameObject signInItem = staticGo.transform.Find("Sign").gameObject;

                // 判断补签和签到的图片是否变灰
                if (otherScope && i + 1 < serviceStartTime.Day)
                {
                    itemnamexxx.color = Color.white * 0.7f;
                    weaImagexxx.material = greyUI;
                    itemxxx.color = Color.white * 0.7f;
                    GameObject item = itemnamexxx.gameObject;
                    SSJJ.UI.Gradient grad = item.GetComponent<SSJJ.UI.Gradient>();
                    if (grad != null) grad.enabled = false;

                }
                else if (sitem[i + 1] == 1 || sitem[i + 1] == 2)
                {
                    signInItem.SetActive(true);
                    resignInItem.SetActive(false);

                    itemnamexxx.color = Color.white * 0.7f;
                    weaImagexxx.material = greyUI;
                    itemxxx.color = Color.white * 0.7f;
                    GameObject item = itemnamexxx.gameObject;
                    SSJJ.UI.Gradient grad = item.GetComponent<SSJJ.UI.Gradient>();
                    if (grad != null) grad.enabled = false;
                }
                else if (i < todayday - 1)
                {
                    resignInItem.SetActive(true);
                    signInItem.SetActive(false);
                }

                // Only the first draw yields, once for each even-numbered cell, spreading setup
                // over frames. Later repaints run in a single frame.
                if (isfirstX)
                {
                    if (i % 2 == 0 && i < 31)
                        yield return null;
                }



            }

            isfirstX = false;
        }


        bool isfirst = true;


        void changeWeapon()
        {
            StartCoroutine(changeWeaponX());
        }

        int NeedAniDay = -1;
        /// <summary>
        /// Paints the five cumulative rewards from awardDayCount and the claimed flags. It reads
        /// packId, so initSignInData must already have run.
        /// </summary>
        IEnumerator changeWeaponX()
        {
            Debug.Log("==============changeWeaponX=======");
            int[] weaponstr = { 1575, 1576, 1577, 1578, 554 };
            // Medal i unlocks at packday[i + 1] days, and packday[i] is the lower bound of its
            // in-progress stage. Example with awardDayCount 10: medals 0 and 1 (3 and 7) can be
            // claimed unless already claimed, medal 2 shows 4 days left, and medals 3 and 4 are
            // greyed.
            int[] packday = { 0, 3, 7, 14, 20, 30 };   // 领取红利的5个阶段
            ClientSignInBean sginfo = LobbyManager.Instance.signInProxy.signinInfo;
            bool[] lingqu = new bool[]{
            sginfo.signGiftStatusBean.dayThreeGift,
            sginfo.signGiftStatusBean.daySevenGift,
            sginfo.signGiftStatusBean.dayFourteenGift,
            sginfo.signGiftStatusBean.dayTwentyGift,
            sginfo.signGiftStatusBean.wholeSignGift
            };

            for (int i = 0; i < 5; i++)
            {
                RectTransform rect = medal[i].rectTransform;
                // Only the first entry of each pack drives the medal's picture, name and duration.
                ShopPackInfo shopPack = TplManager.Instance.getShopPackByID(packId[i]);
                // 武器显示
                Image image = rect.Find("weaponImage").GetComponent<Image>();
                drawWeapon(image, shopPack.type[0], shopPack.tid[0], shopPack.time[0]);

                // 文字显示
                Text text = rect.Find("itemName").GetComponent<Text>();
                text.text = getStr(320) + getStr(weaponstr[i]);


                // 天数显示
                Text daytext = rect.Find("weaponTime").GetComponent<Text>();
                rect.GetChild(2).GetComponent<Image>().material = defaultUI;

                // Copying the index gives each click delegate its own value from 1 to 5; capturing
                // i directly would share one variable across iterations.
                int temp = i + 1;

                Transform parent = medal[i].transform;
                Button btn = medal[i].gameObject.GetComponent<Button>(); // 单个奖品的领取按钮
                // Clearing listeners first keeps repeated repaints from stacking duplicate claim
                // handlers.
                btn.onClick.RemoveAllListeners();
                Text itemTime = parent.Find("itemTime").GetComponent<Text>(); // 签到天数字符串


                // 判断显示哪张图片
                if (lingqu[i])
                {
                    parent.Find("canGet").gameObject.SetActive(false);
                    parent.Find("already").gameObject.SetActive(true);
                    itemTime.text = "";
                    btn.enabled = false;
                    daytext.color = new Color(177f / 255f, 192f / 255f, 195f / 255f);
                }
                else
                {
                    parent.Find("already").gameObject.SetActive(false);
                    if (sginfo.signGiftStatusBean.awardDayCount >= packday[i + 1])
                    {
                        itemTime.text = getStr(1581);
                        parent.Find("canGet").gameObject.SetActive(true);
                        btn.onClick.AddListener(delegate()
                        {
                            getSignInReward(temp);
                        });
                        btn.enabled = true;
                        rect.GetComponent<Image>().material = defaultUI;
                        rect.GetChild(1).GetComponent<Image>().material = defaultUI;
                        rect.GetChild(2).GetComponent<Image>().material = defaultUI;
                        rect.GetChild(3).GetComponent<Image>().material = defaultUI;
                        rect.GetChild(4).GetComponent<Image>().material = defaultUI;
                    }
                    else if (sginfo.signGiftStatusBean.awardDayCount < packday[i + 1] && sginfo.signGiftStatusBean.awardDayCount >= packday[i])
                    {
                        parent.Find("canGet").gameObject.SetActive(false);
                        btn.enabled = false;
                        itemTime.text = string.Format(getStr(2953), -sginfo.signGiftStatusBean.awardDayCount + packday[i + 1]);

                        rect.GetComponent<Image>().material = defaultUI;
                        rect.GetChild(1).GetComponent<Image>().material = defaultUI;
                        rect.GetChild(2).GetComponent<Image>().material = defaultUI;
                        rect.GetChild(3).GetComponent<Image>().material = defaultUI;
                        rect.GetChild(4).GetComponent<Image>().material = defaultUI;

                    }
                    else
                    {
                        parent.Find("canGet").gameObject.SetActive(false);
                        btn.enabled = false;
                        itemTime.text = "";
                        rect.GetComponent<Image>().material = greyUI;
                        rect.GetChild(1).GetComponent<Image>().material = greyUI;
                        rect.GetChild(2).GetComponent<Image>().material = greyUI;
                        rect.GetChild(3).GetComponent<Image>().material = greyUI;
                        rect.GetChild(4).GetComponent<Image>().material = greyUI;
                        daytext.color = Color.white * 0.7f;
                    }
                }

                // Only the first run waits a frame after each medal.
                if (isfirst)
                {
                    yield return null;
                }
            }
            isfirst = false;

        }

        void showBackPackReword(int packID)
        {
            // packID is 1-based, matching the medal index sent with getSignInReward.
            LobbyManager.Instance.Scene.showGetNewPackPanel(packId[packID - 1]);
        }


        void drawWeapon(Image img, int type, int tid, int time)
        {
            // Name and colour come from the shop weapon template for tid when type is 1. The
            // sprite is always requested with category 1.
            TplShopWeaponItem weapon = type == 1 ? TplManager.Instance.getShopWeapon()[tid] : null;
            Sprite weaponSprite = SpriteProvider.getSprite(1, tid, 0);
            if (weaponSprite != null)
            {
                img.sprite = weaponSprite;
                img.SetNativeSize();
                SpriteProvider.setImageSize(img, new Vector2(400, 120), true);
            }

            Text name = img.transform.parent.Find("weaponName").GetComponent<Text>();
            name.text = weapon.name;
            Text timeText = img.transform.parent.Find("weaponTime").GetComponent<Text>();
            // The duration is stored in hours and shown in whole days, e.g. 168 becomes 7.
            timeText.text = (time / 24) + getStr(437);
            WeaponNameColor.SetColorName(name.gameObject, weapon.color);
        }

        // 点击当日签到
        void clickSignIn()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            listX = panelgrid.GetComponent<RectTransform>().anchoredPosition.x;
            // The reply comes back as the onSignInByDay event, where the loading overlay is
            // closed.
            LobbyManager.Instance.callRemote("signInPerDay", null);
            CommonManager.Instance.openLoading(2f);
        }

        // 点击补签
        void clickReSignIn()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            listX = panelgrid.GetComponent<RectTransform>().anchoredPosition.x;
            LobbyManager.Instance.callRemote("reSignInOncePerDay", null);
            CommonManager.Instance.openLoading(2f);
        }

        /// <summary>
        /// para[0] is the result code and para[2] the day just signed. Only code 1 is handled: the
        /// local copy of the server data is updated to match, and the day is kept in NeedAniDay for
        /// showReword. Other codes change nothing.
        /// </summary>
        void signInBack(ArrayList para)
        {
            int code = (int)para[0];
            if (code == 1)
            {
                LobbyManager.Instance.signInProxy.signinInfo.totalCount++;
                LobbyManager.Instance.signInProxy.signinInfo.signGiftStatusBean.awardDayCount++;
                LobbyManager.Instance.signInProxy.signinInfo.signInList.Add(para[2]);
                NeedAniDay = (int)para[2];
                drawSignPanel();
                changeWeapon();
                LobbyManager.Instance.signFlag = 0;
            }
        }

        void reSignInBack(ArrayList para)
        {
            int code = (int)para[0];
            if (code == 1)
            {
                // Nothing is updated locally here; the same backward fill as drawSignPanelX is
                // rebuilt only to find the day to pass on.
                ClientSignInBean sginInfo = LobbyManager.Instance.signInProxy.signinInfo;
                int[] signInArr = new int[Days + 1];
                for (int i = 0; i < sginInfo.signInList.Count; i++) signInArr[(int)sginInfo.signInList[i]] = 1;
                int[] resignInArr = new int[Days + 1];

                int minDay = 1;


                for (int i = 0; i < sginInfo.reSignInList.Count; i++)
                {
                    resignInArr[(int)sginInfo.reSignInList[i]] = 1;
                    for (int number = (int)sginInfo.reSignInList[i] - 1; number > 0; number--)
                    {
                        if (signInArr[number] == 0)
                        {
                            signInArr[number] = 2;
                            // minDay ends up as the day filled by the last re-sign entry that
                            // found an open day. It stays 1 if none did.
                            minDay = number;
                            break;
                        }
                    }
                }

                NeedAniDay = minDay;
                drawSignPanel();
                changeWeapon();
            }
        }


        /// <summary>
        /// The string argument is not used. Slot 0 is this day's reward, and slots 1 to 3 are fixed
        /// types 11, 12 and 13 with values 10, 100 and 100.
        /// </summary>
        void showReword(string xx)
        {
            int[] typelist = new int[] { 0, 11, 12, 13 };
            int[] gunidarr = new int[4];

            int[] gundaysarr = new int[4];

            int[] gunvaluearr = new int[] { 0, 10, 100, 100 };

            // NeedAniDay starts at -1, so this depends on a sign-in or re-sign reply having set it
            // first.
            TplSignInInfoPerDay sginfo = TplManager.Instance.getSignInPerDay()[NeedAniDay];
            // Types above 4 shift by 6 into the panel's types and carry itemID as the amount, e.g.
            // type 5 becomes 11.
            if (sginfo.type > 4)
            {
                typelist[0] = sginfo.type + 6;
                gunvaluearr[0] = sginfo.itemID;
            }
            else
            {
                typelist[0] = sginfo.type;
                gunidarr[0] = sginfo.itemID;
                gundaysarr[0] = sginfo.time;
                gunvaluearr[0] = sginfo.amount;
            }

            LobbyManager.Instance.Scene.showGetNewPackPanel(typelist, gunidarr, gunvaluearr, gundaysarr,true);

        }


        void checkLvUp()
        {
            Scene.OpenLvUp(0);
        }


        /// <summary>
        /// weaponIndex is the 1-based medal index captured in changeWeaponX; the reply returns as
        /// onUpdateSignInAddUpGiftStatus.
        /// </summary>
        void getSignInReward(int weaponIndex)
        {
            LobbyManager.Instance.callRemoteParams("getSignInReward", new object[] { weaponIndex });
        }

        public void OnDestroy()
        {
            // Unloading the scene bundle and unsubscribing mirror the setup in Awake.
            AssetManager.UnloadBundle(siginbundleName, true);
            EventManager.Instance.Event -= eventHandler;
        }

        /// <summary>
        /// checkredpoint is invoked without a null check, so the owner must assign it before any
        /// sign-in reply arrives.
        /// </summary>
        void eventHandler(string name, object args)
        {
            if (name == "onSignInByDay")
            {
                CommonManager.Instance.closeLoading();
                ArrayList arr = args as ArrayList;
                signInBack(arr);
                checkredpoint();
            }
            else if (name == "onResignInPerDay")
            {
                CommonManager.Instance.closeLoading();
                ArrayList arr = args as ArrayList;
                reSignInBack(arr);
                checkredpoint();
            }
            else if (name == "onShowGiftForEverySignIn")
            {
                string a = args as string;
                showReword(a);
            }
            else if (name == "onUpdateSignInAddUpGiftStatus")
            {
                // args is the claimed medal index from 1 to 5; the medals are repainted, the pack
                // is shown and the grid is redrawn.
                int idx = (int)args;
                changeWeapon();
                showBackPackReword(idx);
                drawSignPanel();
            }
            else if (name == "PackPanelClose")
            {
                // Runs once the reward pack panel closes, so the level-up view follows the reward
                // display.
                checkLvUp();
            }



        }

    }
}
