/*
 * Runs a two-page gift-pack panel. A horizontally draggable Content strip, kept between x 0 and
 * -685, decides which of two packs is showing, and each pack has its own buy button. Awake wires
 * the buttons, the arrows and a drag handler added to Content at runtime, and joins the shared
 * event bus. Start looks up the activity template by ActID, so ActID must be set before Start
 * runs. Each frame, Update sets arrow visibility from the Content position, then sets button
 * states from those arrows, and after a drag it glides Content to the nearer end. Purchase results
 * come back through eventHandler, which writes PlayerPrefs keys that showCurrentState reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    public class ActivityType28 : MonoBehaviour
    {
        public int ActID; //当前活动的Id
        /// <summary>
        /// Read once in Start from the user's activity id list and never changed afterwards;
        /// purchases made while the panel is open are tracked through the PlayerPrefs keys instead.
        /// </summary>
        private bool flag28A;
        private bool flag28B;
        private Button buyButtonA;
        private Text btnTextA;
        private Button buyButtonB;
        private Text btnTextB;
        private Button leftArrow;
        private Button rightArrow;
        private bool isDrag = false;
        private Image point01;
        private Image point02;
        private Transform Content;
        /// <summary>
        /// Accumulates frame time so the countdown text refreshes about once a second instead of
        /// every frame.
        /// </summary>
        private float deltaT = 0;
        public DateTime OpenDay;
        private DateTime tomorrow;
        private Text restTime;
        /// <summary>
        /// Set when a drag ends and cleared by autoMove once Content reaches or passes either end.
        /// </summary>
        private bool autoMoveFalg = false;
        private TplActivityList actInfo;
        private TplActivity acts;

        public void Awake()
        {

            buyButtonA = ObjectUtility.FindComponent<Button>("buyButtonA");
            buyButtonA.onClick.AddListener(getReward);
            btnTextA = ObjectUtility.FindComponentInChild<Text>(buyButtonA.transform, "Text");


            buyButtonB = ObjectUtility.FindComponent<Button>("buyButtonB");
            buyButtonB.onClick.AddListener(getReward);
            btnTextB = ObjectUtility.FindComponentInChild<Text>(buyButtonB.transform, "Text");

            restTime = ObjectUtility.FindComponent<Text>("restTime");


            leftArrow = ObjectUtility.FindComponent<Button>("leftFlag");
            leftArrow.onClick.AddListener(startMoveleft);
            rightArrow = ObjectUtility.FindComponent<Button>("rightFlag");
            rightArrow.onClick.AddListener(startMoveright);

            point01 = ObjectUtility.FindComponent<Image>("point01");
            point02 = ObjectUtility.FindComponent<Image>("point02");
            Content = ObjectUtility.FindComponentInChild<Transform>(transform, "Content");

            // The handler type is resolved by name through AssemblyManager and added to Content;
            // the listener wiring below relies on the added component being a DragUIHandler.
            Type DragScriptType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.UI.DragUIHandler");
            DragUIHandler DragScript = Content.gameObject.AddComponent(DragScriptType) as DragUIHandler;

            DragScript.onPress.AddListener(dragStart);
            DragScript.onUp.AddListener(dragEnd);
            DragScript.OnDragEvent.AddListener(OnDrag);


            // OnDestroy removes this subscription, so purchase results stop reaching a destroyed
            // panel.
            EventManager.Instance.Event += eventHandler;
        }

        public void Start()
        {
            DateTime day = OpenDay.AddDays(1);
            tomorrow = new DateTime(day.Year, day.Month, day.Day);

            List<TplActivityList> activityList = TplManager.Instance.getActivityList();
            // Linear search for the list entry whose id equals ActID; if none matches, actInfo
            // stays null and the template lookup below throws.
            for (int i = 0; i < activityList.Count; i++)
            {
                if (activityList[i].id == ActID)
                {
                    actInfo = activityList[i];
                    break;
                }
            }

            acts = new TplActivity();
            // The first id in actInfo.activity keys the activity template table; acts supplies the
            // endTime used by the countdown.
            acts = TplManager.Instance.getActivityInfo()[actInfo.activity[0]];
            flag28A = LobbyManager.Instance.userInfo.activityIds.Contains("641-1");
            flag28B = LobbyManager.Instance.userInfo.activityIds.Contains("642-1");

            // Initial refresh so the buttons and countdown are filled before the first Update.
            showCurrentState();
            showRestTime();

        }

        public void Update()
        {
            deltaT += Time.deltaTime;
            // Example: at 60 fps about 60 frames accumulate before deltaT passes 0.99 and resets.
            if (deltaT > 0.99f)
            {
                deltaT = 0;
                showRestTime();
            }

            // Must run before showCurrentState, which picks the visible button from the arrows'
            // active state.
            drawArrowFree();
            showCurrentState();
            if (autoMoveFalg)
                autoMove();
        }

        /// <summary>
        /// Both buy buttons share this handler, so the pack is inferred from the arrows rather than
        /// from the clicked button: left arrow only (Content at the right end) requests 642, right
        /// arrow only requests 641.
        /// </summary>
        private void getReward()
        {
            int currentMoney = LobbyManager.Instance.userInfo.money;
            // With a balance below 168 only the not-enough-money prompt is shown and no request is
            // sent.
            if (currentMoney < 168)
            {
                LobbyManager.Instance.Scene.dontHavaEnoughMoney();
            }
            else
            {
                ArrayList arrList = new ArrayList();
                if (leftArrow.isActiveAndEnabled && !rightArrow.isActiveAndEnabled)
                {
                    arrList.Add(642); //第二项
                }
                else if (!leftArrow.isActiveAndEnabled && rightArrow.isActiveAndEnabled)
                {
                    arrList.Add(641); //第一项
                }
                // The server's answer arrives as an "onGetActReward" event handled in
                // eventHandler.
                LobbyManager.Instance.callRemote("buyActivityPack", arrList);
            }
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private void showRestTime()
        {
            DateTime nowTime = LobbyTimeManager.Instance.getServerTime();
            TimeSpan Time = acts.endTime - nowTime;
            // With under half a second left, a fixed language string replaces the countdown.
            if (Time.TotalSeconds < 0.5f)
            {
                restTime.text = LanguageManager.GetString(2938);
                return;
            }
            // Each TimeSpan component is followed by its localized unit and the numbers are
            // wrapped in a rich-text colour tag; for 1 day 2:03:04 left it appends 1, 2, 3 and 4.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(LanguageManager.GetString(2462));
            strBuilder.Append("<color=#FECA39FF>");
            strBuilder.Append(Time.Days);
            strBuilder.Append(LanguageManager.GetString(437));
            strBuilder.Append(Time.Hours);
            strBuilder.Append(LanguageManager.GetString(547));
            strBuilder.Append(Time.Minutes);
            strBuilder.Append(LanguageManager.GetString(549));
            strBuilder.Append(Time.Seconds);
            strBuilder.Append(LanguageManager.GetString(551));
            strBuilder.Append(LanguageManager.GetString(3088)); //之前购买
            strBuilder.Append("</color>");
            restTime.text = strBuilder.ToString();
        }
        /// <summary>
        /// Expects args as an ArrayList of result code, item string and activity id, and the casts
        /// throw on any other shape. A result of 1 for 641 or 642 stores a PlayerPrefs key so that
        /// showCurrentState greys out that button.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "onGetActReward")
            {
                ArrayList arrList = args as ArrayList;
                int ret = (int)arrList[0];
                string itemString = arrList[1] as string;
                int activityId = (int)arrList[2];
                if (ret == -2)
                {
                    CommonManager.Instance.popWordY("您已购买过本活动礼包", -100);
                }
                if (ret == 1 && activityId == 641)
                {
                    PlayerPrefs.SetInt("hasFinish28A", 1);
                    showCurrentState();
                }
                if (ret == 1 && activityId == 642)
                {
                    PlayerPrefs.SetInt("hasFinish28B", 1);
                    showCurrentState();
                }
            }
        }
        /// <summary>
        /// Example: at 0 only the right arrow shows, at -685 only the left arrow shows, and at -340
        /// both show. In that middle range showCurrentState and getReward match no single page.
        /// </summary>
        private void drawArrowFree()
        {
            float width = Content.GetComponent<RectTransform>().sizeDelta.x;
            float offset = Content.transform.localPosition.x;
            if (offset > (-680))
            {
                rightArrow.gameObject.SetActive(true);
                point01.enabled = true;
            }
            else
            {
                rightArrow.gameObject.SetActive(false);
                point01.enabled = false;
            }

            if (offset > (-9.0f))
            {
                leftArrow.gameObject.SetActive(false);
                point02.enabled = false;
            }
            else
            {
                leftArrow.gameObject.SetActive(true);
                point02.enabled = true;
            }
        }
        /// <summary>
        /// The first two blocks choose the visible button: right arrow only means page one (A),
        /// left arrow only means page two (B). While both arrows show, neither branch matches and
        /// the buttons keep their last state. The last two checks then override with the grey done
        /// look.
        /// </summary>
        private void showCurrentState()
        {
            if (flag28A && !leftArrow.isActiveAndEnabled && rightArrow.isActiveAndEnabled) //购买过左侧，而且当前显示第一项，显示右侧
            {
                buyButtonB.gameObject.SetActive(false);
                buyButtonA.gameObject.SetActive(true);
                btnTextA.text = getStr(2888);
                buyButtonA.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
            }
            else if (!flag28B && leftArrow.isActiveAndEnabled && !rightArrow.isActiveAndEnabled)
            {
                buyButtonB.gameObject.SetActive(true);
                buyButtonB.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow");
                btnTextB.text = getStr(2466);
                buyButtonA.gameObject.SetActive(false);
            }

            if (flag28B && leftArrow.isActiveAndEnabled && !rightArrow.isActiveAndEnabled) //购买过右侧,而且当前显示第二项，显示左侧
            {
                buyButtonA.gameObject.SetActive(false);
                buyButtonB.gameObject.SetActive(true);
                btnTextB.text = getStr(2888);
                buyButtonB.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
            }
            else if (!flag28A && !leftArrow.isActiveAndEnabled && rightArrow.isActiveAndEnabled)
            {
                buyButtonA.gameObject.SetActive(true);
                buyButtonA.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow");
                btnTextA.text = getStr(2466);
                buyButtonB.gameObject.SetActive(false);
            }

            // GetInt returns 0 for a missing key, so an unset key counts as not bought.
            if (PlayerPrefs.GetInt("hasFinish28A") == 1 || flag28A)
            {
                buyButtonA.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                btnTextA.text = getStr(2888);
                // Disabling the Button component ignores clicks while leaving the grey button
                // visible.
                buyButtonA.enabled = false;
            }
            if (PlayerPrefs.GetInt("hasFinish28B") == 1 || flag28B)
            {
                buyButtonB.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                btnTextB.text = getStr(2888);
                buyButtonB.enabled = false;
            }

        }

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        private void dragStart()
        {
            isDrag = true;
        }
        private void dragEnd()
        {
            isDrag = false;


            // From now on Update calls autoMove each frame until Content settles at an end.
            autoMoveFalg = true;
        }
        /// <summary>
        /// Moves 3 units per frame toward the nearer page. Between -685 and -340 it moves left, and
        /// between -340 and 0 it moves right. At or past either end, or at exactly -340, it stops.
        /// Example: released at -400, it steps left until x is at or below -685, possibly
        /// overshooting by a few units.
        /// </summary>
        private void autoMove()
        {
            float localPostionX = Content.transform.localPosition.x;
            if (localPostionX < (-340.0f) && localPostionX > -685.0f)
            {
                Content.transform.Translate(new Vector3(-3.0f, 0, 0));
            }
            else if (localPostionX > -340.0f && localPostionX < 0)
            {
                Content.transform.Translate(new Vector3(3.0f, 0, 0));
            }
            else
                autoMoveFalg = false;
        }
        /// <summary>
        /// Applies twice the drag delta. A move that would leave the range from -685 to 0 is
        /// dropped whole, not clamped: at -680, a delta of -4 would give -688, so nothing moves.
        /// </summary>
        private void OnDrag(Vector2 vec2)
        {
            if ((Content.localPosition.x + vec2.x * 2) < (-685.0f))
            {
                return;
            }

            if ((Content.localPosition.x + vec2.x * 2) > (0))
            {
                return;
            }
            Content.localPosition += new Vector3(vec2.x * 2, 0, 0);
        }

        private void startMoveright()
        {
            // The right arrow jumps straight to page two; autoMove is not involved.
            Content.transform.localPosition = new Vector2(-685, 0);

        }

        private void startMoveleft()
        {
            Content.transform.localPosition = new Vector2(0, 0);
        }
    }
}
