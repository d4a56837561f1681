/*
 * Drives the on-screen overlay for a stronghold battle mode: five ring progress indicators,
 * world-anchored markers for each stronghold, coloured stronghold floor materials, a main capture
 * bar, and a timed result icon. Events registered in Awake feed StrongholdData into
 * DrawProgressList, which stores team, member counts and fill speed in each ring. Update then
 * animates the rings, projects the markers to the screen, and refreshes the main bar from
 * whichever stronghold the local player stands near. A coroutine fetches the stronghold floor
 * materials two seconds after Awake. Data that arrived before that point is queued and applied to
 * the materials one entry per frame.
 */
using Loader;
using SSJJ;
using SSJJ.Animation;
using SSJJ.Battle;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Render;
using SSJJ.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    /// <summary>
    /// Must sit on the UI root that holds the MainProgress, Tip and TipIcon children, because Awake
    /// resolves them relative to this transform.
    /// </summary>
    public class BattleSceneUI_BladeStronghold : MonoBehaviour
    {
        /// <summary>
        /// Rings keyed 1 to 5, which is a stronghold Id or scene buff level plus one; key 1 is
        /// CircleProgressA.
        /// </summary>
        private Dictionary<int,CricleProgress> progressDictionary = new Dictionary<int, CricleProgress>();
        /// <summary>
        /// Floor materials of Stronghold0 to Stronghold4, stored under keys 1 to 5. The dictionary
        /// stays empty until GetStrongholdModel runs, and code that reads it checks for that.
        /// </summary>
        private Dictionary<int, Material> buffmatDictionary = new Dictionary<int, Material>();
        private Camera mainCamera;
        private Image cProgerssA;
        private Image cProgerssB;
        private Image cProgerssC;
        private Image cProgerssD;
        private Image cProgerssE;
        private Transform mainProgress;
        private Image tIcon;
        private Text tMemberCount;
        private Image tProgress;
        private Image ctIcon;
        private Text ctMemberCount;
        private Image ctProgress;
        private Text tip;
        private Image tipIcon;
        private Text tipIconText;
        /// <summary>
        /// Seconds left before the result icon hides; Update counts it down, and zero means no
        /// timer is running.
        /// </summary>
        private float showIconTime = 0.0f;
        private Sprite tSprite;
        private Sprite ctSprite;
        private Sprite tSprite_gray;
        private Sprite ctSprite_gray;
        private Sprite defenseSprite;
        private Sprite holdSprite;
        private GameObject strongholdPointA;
        private GameObject strongholdPointB;
        private GameObject strongholdPointC;
        private GameObject strongholdPointD;
        private GameObject strongholdPointE;
        /// <summary>
        /// World positions indexed from 0 in effect-list order. Update maps index 0 to marker A
        /// through index 4 to marker E; extra entries get no marker.
        /// </summary>
        public Dictionary<int, Vector3> strongholdVector3s;
        /// <summary>
        /// Scratch colour shared by every method that parses a hex string. It is overwritten on
        /// each parse and read straight afterwards.
        /// </summary>
        private Color color;
        /// <summary>
        /// Stays false until GetStrongholdModel has waited its two seconds; it gates the per-frame
        /// main bar refresh.
        /// </summary>
        private bool isStart = false;
        /// <summary>
        /// Only the first five stronghold updates are queued for the delayed material colouring;
        /// later ones reach the materials directly through DrawProgressList.
        /// </summary>
        private int startCount = 5;
        private List<StrongholdData> startStrongholdDataList = new List<StrongholdData>();
        private Text startTip = null;
        void Awake()
        {
            // Needs a GameObject named Eye with a Camera; Update uses it to project stronghold
            // positions to the screen.
            mainCamera = GameObject.Find("Eye").GetComponent<Camera>();
            cProgerssA = ObjectUtility.FindComponent<Image>("CircleProgressA");
            cProgerssB = ObjectUtility.FindComponent<Image>("CircleProgressB");
            cProgerssC = ObjectUtility.FindComponent<Image>("CircleProgressC");
            cProgerssD = ObjectUtility.FindComponent<Image>("CircleProgressD");
            cProgerssE = ObjectUtility.FindComponent<Image>("CircleProgressE");
            // Ring keys start at 1 so they match the Id + 1 and lv + 1 lookups used elsewhere.
            progressDictionary.Add(1, new CricleProgress(cProgerssA));
            progressDictionary.Add(2, new CricleProgress(cProgerssB));
            progressDictionary.Add(3, new CricleProgress(cProgerssC));
            progressDictionary.Add(4, new CricleProgress(cProgerssD));
            progressDictionary.Add(5, new CricleProgress(cProgerssE));

            mainProgress = transform.FindChild("MainProgress");
            tIcon = ObjectUtility.FindComponent<Image>("TIcon");
            tProgress = ObjectUtility.FindComponent<Image>("Tprogress");
            tMemberCount = transform.FindChild("MainProgress/TMember").GetComponent<Text>();
            ctIcon = ObjectUtility.FindComponent<Image>("CTIcon");
            ctProgress = ObjectUtility.FindComponent<Image>("CTprogress");
            ctMemberCount = transform.FindChild("MainProgress/CTMember").GetComponent<Text>();
            tip = transform.FindChild("Tip").GetComponent<Text>();
            tipIcon = transform.FindChild("TipIcon").GetComponent<Image>();
            tSprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset_bladestronghold", "lt");
            ctSprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset_bladestronghold", "bf");
            tSprite_gray = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset_bladestronghold", "lt_gray");
            ctSprite_gray = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset_bladestronghold", "bf_gray");
            defenseSprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset_bladestronghold", "defensesuccess");
            holdSprite = BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset_bladestronghold", "holdsuccess");
            // The main bar, tip text and icon start hidden; later event handlers and per-frame
            // code turn them on.
            mainProgress.gameObject.SetActive(false);
            tip.gameObject.SetActive(false);
            tipIcon.gameObject.SetActive(false);
            if (tipIconText == null)
            {
                // Builds the caption under the result icon once. The text sits 94 units below the
                // icon because it is parented to the icon's transform.
                TextAttribute textAttribute = new TextAttribute(36, 2512, UnityEngine.FontStyle.Bold, new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#ECD6B4"), GameObjectExt.ConvetFromHtml(default(Color), "#B06D19")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#0a0a0a"), 2f));
                GameObject go = new GameObject();
                tipIconText = go.AddText(textAttribute);
                go.transform.parent = tipIcon.transform;
                go.transform.localPosition = Vector3.up * -94;
            }
            strongholdPointA = ObjectUtility.FindObject("strongholdpointA");
            strongholdPointB = ObjectUtility.FindObject("strongholdpointB");
            strongholdPointC = ObjectUtility.FindObject("strongholdpointC");
            strongholdPointD = ObjectUtility.FindObject("strongholdpointD");
            strongholdPointE = ObjectUtility.FindObject("strongholdpointE");
            // Markers start inactive; Update turns each one on only when a matching position
            // exists.
            strongholdPointA.SetActive(false);
            strongholdPointB.SetActive(false);
            strongholdPointC.SetActive(false);
            strongholdPointD.SetActive(false);
            strongholdPointE.SetActive(false);
            // Registers the GenEventable handlers below; OnDestroy removes them with ClearEvent.
            EventBehavior.GenEvent(this);
            // Materials are gathered after a delay, so events that arrive earlier are queued by
            // OnUpdateStrongholdData.
            StartCoroutine(GetStrongholdModel());
            ReflashStrongholdPoint();
        }

        /// <summary>
        /// Waits the given number of seconds, then runs the action if it is not null.
        /// </summary>
        IEnumerator Delay(float scd,Action action)
        {
            yield return new WaitForSeconds(scd);
            if (action != null)
                action();
        }

        /// <summary>
        /// Waits exactly one frame before running the action.
        /// </summary>
        IEnumerator Delay(Action action)
        {
            yield return null;
            if (action != null)
                action();
        }

        /// <summary>
        /// Fills strongholdVector3s from the Map_40_Effect text asset, but only in the blade
        /// stronghold race type. If the asset or its text is missing, the dictionary stays empty,
        /// or stays null outside the mode, and Update then places no markers.
        /// </summary>
        private void ReflashStrongholdPoint()
        {
            if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
            {
                strongholdVector3s = new Dictionary<int, Vector3>();
                TextAsset strongholdPoint = BattleUtility.LoadAsset<TextAsset>("FX/fx_asset_bladestronghold", "Map_40_Effect");
                if (strongholdPoint != null)
                {
                    string text = strongholdPoint.text;
                    if (text != null)
                    {
                        EffectHelpInfo helpInfo = EffectLoader.Load(text);
                        // Each effect name's index becomes the key and its position becomes the
                        // value. This assumes EffectPositions has at least as many entries as
                        // EffectNames.
                        for (int i = 0; i < helpInfo.EffectNames.Count; i++)
                        {
                            strongholdVector3s.Add(i,TransformUtility.SSJJVector3ToUnityVector3(helpInfo.EffectPositions[i]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After two seconds, enables the main bar refresh and collects the floor material of each
        /// Stronghold0 to Stronghold4 model's Plane child. A missing model or child ends the
        /// coroutine with an exception before the later keys are added.
        /// </summary>
        IEnumerator GetStrongholdModel()
        {
            yield return new WaitForSeconds(2f);
            isStart = true;
            Transform strongholdModel0 = ObjectUtility.FindComponent<Transform>("Stronghold0");
            Transform strongholdModel1 = ObjectUtility.FindComponent<Transform>("Stronghold1");
            Transform strongholdModel2 = ObjectUtility.FindComponent<Transform>("Stronghold2");
            Transform strongholdModel3 = ObjectUtility.FindComponent<Transform>("Stronghold3");
            Transform strongholdModel4 = ObjectUtility.FindComponent<Transform>("Stronghold4");
            buffmatDictionary.Add(1, strongholdModel0.FindChild("Plane").GetComponent<MeshRenderer>().material);
            buffmatDictionary.Add(2, strongholdModel1.FindChild("Plane").GetComponent<MeshRenderer>().material);
            buffmatDictionary.Add(3, strongholdModel2.FindChild("Plane").GetComponent<MeshRenderer>().material);
            buffmatDictionary.Add(4, strongholdModel3.FindChild("Plane").GetComponent<MeshRenderer>().material);
            buffmatDictionary.Add(5, strongholdModel4.FindChild("Plane").GetComponent<MeshRenderer>().material);
            // Devices with DeviceLevel below 2 get static floors: the frame animation on each
            // Plane is switched off.
            if (NewDeviceManager.DeviceLevel < 2)
            {
                strongholdModel0.FindChild("Plane").GetComponent<FrameAnimation>().play = false;
                strongholdModel1.FindChild("Plane").GetComponent<FrameAnimation>().play = false;
                strongholdModel2.FindChild("Plane").GetComponent<FrameAnimation>().play = false;
                strongholdModel3.FindChild("Plane").GetComponent<FrameAnimation>().play = false;
                strongholdModel4.FindChild("Plane").GetComponent<FrameAnimation>().play = false;
            }
            // Colour type 2 matches neither branch in ChangeStrongholdHoleColor, so every floor
            // starts white until team data arrives.
            ChangeStrongholdHoleColor(buffmatDictionary[1], 2);
            ChangeStrongholdHoleColor(buffmatDictionary[2], 2);
            ChangeStrongholdHoleColor(buffmatDictionary[3], 2);
            ChangeStrongholdHoleColor(buffmatDictionary[4], 2);
            ChangeStrongholdHoleColor(buffmatDictionary[5], 2);
        }

        /// <summary>
        /// Runs four jobs each frame: ring animation, the result icon countdown, marker placement,
        /// and the main bar and delayed material refresh.
        /// </summary>
        void Update()
        {
            foreach (KeyValuePair<int,CricleProgress> item in progressDictionary)
            {
                // Fill moves by speed per second, up or down depending on its sign. For example, a
                // speed of 0.25 takes an empty ring to full in 4 seconds; the value is then
                // clamped to the 0 to 1 range.
                item.Value.progress.fillAmount += item.Value.speed * Time.deltaTime;
                if(item.Value.progress.fillAmount > 1)
                {
                    item.Value.progress.fillAmount = 1;
                }
                if(item.Value.progress.fillAmount < 0)
                {
                    item.Value.progress.fillAmount = 0;
                }
            }
            if(showIconTime > 0)
            {
                showIconTime -= Time.deltaTime;
                // When the countdown crosses zero, it is pinned to 0 so the outer check stops
                // running, and the icon is cleared and hidden.
                if (showIconTime < 0)
                {
                    showIconTime = 0;
                    tipIcon.sprite = null;
                    tipIcon.gameObject.SetActive(false);
                }
            }
            if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
            {
                if (strongholdVector3s != null && strongholdVector3s.Count > 0)
                {
                    for (int i = 0; i < strongholdVector3s.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                strongholdPointA.SetActive(true);
                                // Each marker is aimed 200 world units above its stronghold
                                // position before projection, so it floats over the point.
                                Vector3 A = mainCamera.WorldToViewportPoint(strongholdVector3s[i] + new Vector3(0, 200, 0));
                                SetScreenPosition(A, strongholdPointA.transform);
                                break;
                            case 1:
                                strongholdPointB.SetActive(true);
                                Vector3 B = mainCamera.WorldToViewportPoint(strongholdVector3s[i]+ new Vector3(0, 200, 0));
                                SetScreenPosition(B, strongholdPointB.transform);
                                break;
                            case 2:
                                strongholdPointC.SetActive(true);
                                Vector3 C = mainCamera.WorldToViewportPoint(strongholdVector3s[i]+ new Vector3(0, 200, 0));
                                SetScreenPosition(C, strongholdPointC.transform);
                                break;
                            case 3:
                                strongholdPointD.SetActive(true);
                                Vector3 D = mainCamera.WorldToViewportPoint(strongholdVector3s[i]+ new Vector3(0, 200, 0));
                                SetScreenPosition(D, strongholdPointD.transform);
                                break;
                            case 4:
                                strongholdPointE.SetActive(true);
                                Vector3 E = mainCamera.WorldToViewportPoint(strongholdVector3s[i]+ new Vector3(0, 200, 0));
                                SetScreenPosition(E, strongholdPointE.transform);
                                break;
                        }
                    }
                }
            }
            // Until isStart is set, the main bar keeps the hidden state from Awake.
            if (isStart)
            {
                ReflashBladeStrongholdModeMessage();
            }
            // Drains the startup queue only once materials exist, applying one entry per frame. An
            // entry whose Id + 1 has no material stays in the queue and is checked again every
            // frame.
            if(buffmatDictionary.Count>0 && startStrongholdDataList.Count > 0)
            {
                for (int i = 0; i < startStrongholdDataList.Count; i++)
                {
                    StrongholdData sd = startStrongholdDataList[i];
                    if (buffmatDictionary.ContainsKey(sd.Id + 1))
                    {
                        string s = "#3D4553CC";
                        // Team 2 gives blue, team 1 gives red, and anything else gives white, the
                        // same mapping DrawProgressList uses for the floor.
                        if (sd.Team == 2)
                        {
                            s = "#0ABEFF";
                            ColorUtility.TryParseHtmlString("#0ABEFF", out color);
                        }
                        else if (sd.Team == 1)
                        {
                            s = "#E80005";
                            ColorUtility.TryParseHtmlString("#E80005", out color);
                        }
                        else
                        {
                            ColorUtility.TryParseHtmlString("#FFFFFF", out color);
                        }
                        buffmatDictionary[sd.Id + 1].color = color;
                        // Removing the entry and then breaking keeps the loop index valid after
                        // the list shrinks.
                        startStrongholdDataList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only for race type 26: looks for a scene buff within 200 of the local player. If a
        /// stronghold buff is found, it shows that stronghold's ring in the main bar; if none is
        /// found, it greys out and hides the bar.
        /// </summary>
        private void ReflashBladeStrongholdModeMessage()
        {
            if(26 == BattleGameManager.Instance.RaceType)
            {
                PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
                if (MyPlayerManager.Instance.MyEntity == null)
                    return;
                BSPLib.Math.Vector3 position = new BSPLib.Math.Vector3(entity.X, entity.Y, entity.Z);
                SceneBuffEntity sbe = BattleGameManager.Instance.World.traceInSceneBuf(position, 200f);
                if (sbe != null)
                {
                    if (sbe.bufName == "stronghold")
                    {
                        // The buff level must be 0 to 4; any other value makes the dictionary
                        // indexer throw KeyNotFoundException.
                        CricleProgress cp = progressDictionary[sbe.lv + 1];
                        DrawMainProgress(cp);
                    }
                }
                else
                {
                    // No nearby buff gives the neutral state: grey icons, zero-width bars, and a
                    // hidden bar and tip.
                    tIcon.sprite = tSprite_gray;
                    ctIcon.sprite = ctSprite_gray;
                    tProgress.rectTransform.sizeDelta = Vector2.zero;
                    ctProgress.rectTransform.sizeDelta = Vector2.zero;
                    mainProgress.gameObject.SetActive(false);
                    tip.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Places a screen-space object from a viewport point. Inside the 0 to 1 square and in
        /// front of the camera (z &gt; 0), it scales to pixels; for example, (0.5, 0.25) on a
        /// 1920x1080 screen becomes (960, 270). Otherwise the object is parked at -10000 so it sits
        /// off-screen without being deactivated.
        /// </summary>
        void SetScreenPosition(Vector3 viewposition, Transform objTransform)
        {
            if (viewposition.x >= 0 && viewposition.x <= 1 && viewposition.y >= 0 && viewposition.y <= 1 && viewposition.z > 0)
            {
                objTransform.transform.position = new Vector3(viewposition.x * Screen.width, viewposition.y * Screen.height, 0);
            }
            else
            {
                objTransform.transform.position = new Vector3(-10000,-10000,0);
            }
        }

        /// <summary>
        /// 据点数据更新
        /// </summary>
        /// <param name="args"></param>
        [GenEventable("OnUpdateStrongholdData")]
        public void OnUpdateStrongholdData(object args)
        {
            // args must be a StrongholdData; any other type makes the as-cast return null and
            // DrawProgressList throws.
            StrongholdData sd = args as StrongholdData;
            DrawProgressList(sd);
            // The first five updates are also kept so Update can colour floor materials that were
            // not yet loaded when those updates arrived.
            if (startCount > 0)
            {
                startStrongholdDataList.Add(sd);
                startCount--;
            }
        }

        [GenEventable("OnBladeStrongholdMessage")]
        public void OnBladeStrongholdMessage(object args)
        {
            // args must be a BladeStrongholdMessageData, or data.Type throws on the null cast
            // result.
            BladeStrongholdMessageData data = args as BladeStrongholdMessageData;
            if (data.Type == 0)
            {
                // Type 0 clears only the sprite; the icon object and any running countdown are
                // left as they are.
                tipIcon.sprite = null;
            }
            else
            {
                if(data.Type == 1)
                {
                    tipIcon.gameObject.SetActive(true);
                    tipIcon.sprite = defenseSprite;
                    tipIconText.text = LanguageManager.GetString(2512);
                    // Starts a 3 second countdown that Update uses to hide the icon again.
                    showIconTime = 3.0f;
                }
                else if (data.Type == 2)
                {
                    tipIcon.gameObject.SetActive(true);
                    tipIcon.sprite = holdSprite;
                    tipIconText.text = LanguageManager.GetString(2512);
                    showIconTime = 3.0f;
                }
            }
        }

        [GenEventable("StartNewSection")]
        public void StartNewSection(object args)
        {
            // Called when a new section starts, so every ring's progress is reset together.
            foreach (KeyValuePair<int, CricleProgress> item in progressDictionary)
            {
                item.Value.ResetProgress();
            }
        }

        /// <summary>
        /// 开始文字提示
        /// </summary>
        /// <returns></returns>
        IEnumerator ShowStartTip()
        {
            // The tip text is created lazily once, 200 units above this object, and reused on
            // later calls.
            if(startTip == null)
            {
                TextAttribute textAttribute = new TextAttribute(28, 2511, FontStyle.Normal, new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#73bcf5"), GameObjectExt.ConvetFromHtml(default(Color), "#73bcf5")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#1b2a39"), 1f));
                GameObject go = new GameObject();
                startTip = go.AddText(textAttribute);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.up * 200;
                startTip.gameObject.SetActive(false);
            }
            startTip.gameObject.SetActive(true);
            // Shows the tip for five seconds, then hides it again.
            yield return new WaitForSeconds(5f);
            startTip.gameObject.SetActive(false);
        }

        /// <summary>
        /// 结局据点圆环信息
        /// </summary>
        /// <param name="sd"></param>
        private void DrawProgressList(StrongholdData sd)
        {
            // Ids are zero-based, so Id 0 lands on ring key 1. Unknown ids are ignored.
            int id = sd.Id + 1;
            if (!progressDictionary.ContainsKey(id))
                return;
            CricleProgress circle = progressDictionary[id];
            // Material may still be missing if GetStrongholdModel has not run yet; the ring is
            // updated anyway.
            Material buffMat = null;
            if (buffmatDictionary.ContainsKey(id))
            {
                buffMat = buffmatDictionary[id];
            }
            // Stores team and member counts on the ring, so DrawMainProgress can show them later
            // without new event data.
            circle.progressTeam = sd.ProgressTeam;
            circle.holdTeam = sd.Team;
            circle.tMember = sd.Team2Num;
            circle.ctMember = sd.Team1Num;
            // s sets the ring's inner colour: a translucent dark grey when neither team holds the
            // stronghold, otherwise the holder's colour.
            string s = "#3D4553CC";
            if (sd.Team == 2)
            {
                s = "#0ABEFF";
                ColorUtility.TryParseHtmlString("#0ABEFF", out color);
            }
            else if(sd.Team == 1)
            {
                s = "#E80005";
                ColorUtility.TryParseHtmlString("#E80005", out color);
            }
            else
            {
                ColorUtility.TryParseHtmlString("#FFFFFF", out color);
            }
            if(null != buffMat)
            {
                buffMat.color = color;
            }
            // text sets the progress fill colour from ProgressTeam, falling back to white when
            // neither team is progressing.
            string text = "#FFFFFF";
            if(sd.ProgressTeam == 2)
            {
                text = "#0ABEFF";
            }
            else if(sd.ProgressTeam == 1)
            {
                text = "#E80005";
            }

            // speed is the reciprocal of sd.Speed, which Update multiplies by deltaTime; a Speed
            // of 0 is mapped to a speed of 0 so there is no division by zero and the ring stands
            // still.
            if(sd.Speed == 0)
            {
                circle.speed = 0;
            }
            else
            {
                circle.speed = 1 / sd.Speed;
            }

            // Only the ends snap the fill directly; other Progress values leave the current fill
            // for Update to animate.
            if(sd.Progress == 100)
            {
                circle.progress.fillAmount = 1;
            }
            else if(sd.Progress == 0)
            {
                circle.progress.fillAmount = 0;
            }

            ColorUtility.TryParseHtmlString(s, out color);
            circle.inner.color = color;
            ColorUtility.TryParseHtmlString(text, out color);
            circle.progress.color = color;
        }

        /// <summary>
        /// Shows the main bar for one ring. The tip appears only when the ring's holder is the
        /// local player's team, and the holding team's icon is coloured and scaled to 1.5.
        /// </summary>
        private void DrawMainProgress(CricleProgress cp)
        {
            // This reads MyEntity without a null check; it relies on the caller having already
            // returned when MyEntity is null.
            if(cp.holdTeam == MyPlayerManager.Instance.MyEntity.Team)
            {
                tip.text = LanguageManager.GetString(2409);
                tip.gameObject.SetActive(true);
            }
            else
            {
                tip.gameObject.SetActive(false);
            }

            if(cp.holdTeam == 1)
            {
                tIcon.sprite = tSprite_gray;
                ctIcon.sprite = ctSprite;
                ctIcon.rectTransform.localScale = Vector3.one * 1.5f;
                tIcon.rectTransform.localScale = Vector3.one;
            }
            else if(cp.holdTeam == 2)
            {
                tIcon.sprite = tSprite;
                ctIcon.sprite = ctSprite_gray;
                tIcon.rectTransform.localScale = Vector3.one * 1.5f;
                ctIcon.rectTransform.localScale = Vector3.one;
            }
            else
            {
                tIcon.sprite = tSprite_gray;
                ctIcon.sprite = ctSprite_gray;
                tIcon.rectTransform.localScale = Vector3.one ;
                ctIcon.rectTransform.localScale = Vector3.one ;
            }
            tMemberCount.text = cp.tMember.ToString();
            ctMemberCount.text = cp.ctMember.ToString();
            if (cp.progressTeam == 1)
            {
                // Bar width is 463 times the ring fill at a fixed height of 34, so a fill of 0.5
                // gives 231.5 wide. Only the progressing team's bar is drawn; a ProgressTeam other
                // than 1 or 2 leaves both bars at their previous sizes.
                ctProgress.rectTransform.sizeDelta = new Vector2(463 * cp.progress.fillAmount, 34);
                tProgress.rectTransform.sizeDelta = Vector2.zero;
            }
            if (cp.progressTeam == 2)
            {
                tProgress.rectTransform.sizeDelta = new Vector2(463 * cp.progress.fillAmount, 34);
                ctProgress.rectTransform.sizeDelta = Vector2.zero;
            }
            // The bar is made visible on every call, even when the tip is hidden.
            mainProgress.gameObject.SetActive(true);
        }

        /// <summary>
        /// 改变占领洞的颜色
        /// </summary>
        /// <param name="mat"></param>
        /// <param name="colorType"></param>
        private void ChangeStrongholdHoleColor(Material mat, int colorType)
        {
            string s = "#FFFFFF";
            if(colorType == 0)
            {
                s = "#0ABEFF";
            }
            else if(colorType == 1)
            {
                s = "#E80005";
            }
            ColorUtility.TryParseHtmlString(s, out color);
            mat.color = color;
        }

        /// <summary>
        /// Unregisters the handlers added by GenEvent in Awake.
        /// </summary>
        void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }
    }
}
