/*
 * Drives the lobby's training-field screen: a scrollable chapter selector, MaxLevelNum level
 * buttons for the chosen chapter, the selected level's description and three star targets, a
 * chapter progress bar and rank letter, and a panel of per-chapter star rewards. Player star
 * records and claimed-reward flags live in static fields filled by server calls (GetLevelStar,
 * InitRewardInfo), so they outlast any one instance of the screen. Changes travel as named events:
 * assigning currentChapter, currentLevelInChapter or playerChapterStar raises UpdateChapter,
 * UpdateLevel or UpdatePlayerChapterStar, and the [GenEventable] handlers redraw the matching
 * parts. Awake builds the widgets and, after a short delay, picks the starting chapter and level;
 * Init ties the screen to the lobby scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SSJJ.Event;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Util;
using Loader;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Sound;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Pve;
using SSJJ.UI.View;
using DG.Tweening;


namespace SSJJ.Lobby
{
    /// <summary>
    /// Expects a Canvas on the same GameObject; Awake enables it and Init points it at the scene's
    /// main camera.
    /// </summary>
    public class TrainFieldUI : MonoBehaviour
    {
        #region class
        /// <summary>
        /// Wraps one of the three star-target rows of the selected level: a star icon, the target
        /// text and a finished label, each found by child name.
        /// </summary>
        class Target
        {
            public Image starIcon { get; private set; }
            public Text target { get; private set; }
            public Text isFinish { get; private set; }

            public Target(GameObject obj)
            {
                starIcon = obj.transform.FindChild("starIcon").GetComponent<Image>();
                target = obj.transform.FindChild("Target").GetComponent<Text>();
                isFinish = obj.transform.FindChild("IsFinish").GetComponent<Text>();
            }

            /// <summary>
            /// Lights or darkens the row's star from the screen's sprite bundle and sets the label
            /// to the finished text in green or the plain unfinished text, wrapped in parentheses.
            /// </summary>
            public void SetFinish(bool finish)
            {
                var sprite=AssetManager.GetSprite( bundleName,finish?"TargetStarLight":"TargetStarDark");
                starIcon.sprite = sprite;
                isFinish.text = "(" + (finish ? getString(1561).MakeColor("#2ce92b") : getString(3838)) + ")";
            }

            /// <summary>
            /// Format strings for the five target types, fetched once when the class is first used;
            /// position k-1 holds type k.
            /// </summary>
            static List<string> targetTypeStringList = new List<string>()
            {
                getString(3806),
                getString(3807),
                getString(3808),
                getString(3809),
                getString(3868),
            };
            /// <summary>
            /// target is a pair from the level template: target[0] is the 1-based type and
            /// target[1] is passed to string.Format as its single argument. For [2, 30] the second
            /// format string receives 30. A type outside 1 to 5, or a list shorter than two, makes
            /// the indexing throw.
            /// </summary>
            public static string GetTargetString(List<int> target)
            {
                return string.Format(targetTypeStringList[target[0] - 1], target[1]);
            }
        }

        /// <summary>
        /// Holds the parts of one level button, found by child name; the three star images are
        /// taken by child index 0 to 2 under TargetStars, so that group needs at least three
        /// children.
        /// </summary>
        class LevelBtn
        {
            public Button btn { get; private set; }
            public Image btnImage { get; private set; }
            public Image icon { get; private set; }
            public Image levelId { get; private set; }
            public GameObject targetStarGroup { get; private set; }
            public List<Image> targetStars { get; private set; }
            public Text title { get; private set; }
            public GameObject locked { get; private set; }
            public GameObject finished { get; private set; }

            /// <summary>
            /// Half-grey tint that UpdateLevelInfo puts on the button and its id image while the
            /// level is locked.
            /// </summary>
            public static readonly Color dark = new Color(0.5f, 0.5f, 0.5f);

            public LevelBtn(GameObject levelBtn)
            {
                btn = levelBtn.GetComponent<Button>();
                btnImage = levelBtn.GetComponent<Image>();
                var t = levelBtn.transform;
                icon = t.FindChild("Icon").GetComponent<Image>();
                levelId = t.FindChild("levelId").GetComponent<Image>();
                var targetStarGroupPar = t.FindChild("TargetStars");
                targetStarGroup = targetStarGroupPar.gameObject;
                targetStars = new List<Image>
                {
                    targetStarGroupPar.GetChild(0).GetComponent<Image>(),
                    targetStarGroupPar.GetChild(1).GetComponent<Image>(),
                    targetStarGroupPar.GetChild(2).GetComponent<Image>(),
                };
                title = t.FindChild("Title").GetComponent<Text>();
                locked = t.FindChild("Loaked").gameObject;
                finished = t.FindChild("Finished").gameObject;
            }

            /// <summary>
            /// Lights the first star images and darkens the rest: star 2 lights indices 0 and 1 and
            /// darkens 2. Values of 3 or more light all three; 0 or less light none.
            /// </summary>
            public void SetStar(int star)
            {
                for (int i = 0; i < 3; i++)
                {
                    var sprite = AssetManager.GetSprite(TrainFieldUI.bundleName, (i<star)?"TargetStarLight":"TargetStarDark");
                    targetStars[i].sprite = sprite;
                }
            }
        }

        /// <summary>
        /// One row of the reward panel: a star threshold, the items it grants and a claim button
        /// whose look SetGot decides.
        /// </summary>
        class RewardListItem
        {
            /// <summary>
            /// The threshold this row stands for, as keyed in the chapter template's Reward map.
            /// </summary>
            public int starNum { get; private set; }

            public Text rewardItemTitle { get; private set; }
            public Text rewardItemStar { get; private set; }
            public Button getRewardItemBtn { get; private set; }
            public Transform itemContent { get; private set; }

            private List<RewardItem> rewardItemList = new List<RewardItem>();

            public RewardListItem(GameObject go)
            {
                rewardItemTitle = go.transform.FindComponentInChild<Text>("RewardItemTitle");
                rewardItemStar = go.transform.FindComponentInChild<Text>("RewardItemStar");
                getRewardItemBtn = go.transform.FindComponentInChild<Button>("GetRewardItemBtn");
                itemContent = go.transform.FindObjectInChild("RewardItemContent").transform;
            }

            /// <summary>
            /// Fills the row for one threshold. The click handler reads this.starNum at click time,
            /// so it sends the threshold assigned just below; OnGetReward receives it through the
            /// OnGetPVEReward event. Every call adds another listener, and UpdateList calls it once
            /// on each freshly created row, so each button carries one.
            /// </summary>
            public void Init(TrainFieldUIView v, tpl_pve_chapter chapterData, int starNum, int rewardId)
            {
                getRewardItemBtn.onClick.AddListener(() =>
                {
                    // 获得星级奖励
                    EventDispatcher.TriggerEvent<object>("OnGetPVEReward", this.starNum);
                });

                this.starNum = starNum;
                rewardItemTitle.text = chapterData.ChapterName+getString(3811);
                rewardItemStar.text=starNum+"x";

                // Clears earlier items, then builds one RewardItem per entry of the reward pack,
                // each cloned from the view's template and appended in order.
                rewardItemList.Clear();
                itemContent.DeleteAllChild();
                var shops = TplManager.Instance.getShopPackItemListByID(rewardId);

                foreach (var shopItem in shops)
                {                   
                    var itemGo = GameObject.Instantiate(v.goRewardItemTemp);
                    itemGo.transform.SetParent(itemContent);
                    rewardItemList.Add(new RewardItem(itemGo, shopItem));
                    itemGo.transform.SetAsLastSibling();
                }
            }

            /// <summary>
            /// Picks one of three button states, checked in this order: already claimed (grey,
            /// disabled), threshold not reached (grey, disabled, another label), or claimable
            /// (yellow, enabled). CheckLobbyGuide recognizes the claimable state by comparing the
            /// label with string 366, so the two must stay in step.
            /// </summary>
            public void SetGot(bool got,bool canGet)
            {
                var buttonImg=getRewardItemBtn.gameObject.GetComponent<Image>();
                var buttonText = getRewardItemBtn.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>();
                var yellow=AssetManager.GetSprite("Scenes/scene_lobby_trainfield", "ButtonBG_Yellow");
                var grey=AssetManager.GetSprite("Scenes/scene_lobby_trainfield", "ButtonBG_Grey");

                if (got)
                {                  
                    buttonImg.sprite = grey;
                    buttonText.text = SSJJ.Lobby.TrainFieldUI.getString(1582);
                    getRewardItemBtn.interactable = false;
                }
                else if (!canGet)
                {
                    buttonImg.sprite = grey;
                    buttonText.text = getString(3841);
                    getRewardItemBtn.interactable = false;
                }
                else
                {
                    buttonImg.sprite = yellow;
                    buttonText.text = getString(366);
                    getRewardItemBtn.interactable = true;
                }
            }
        }
        /// <summary>
        /// One reward entry inside a row: icon, duration, count and name, taken from the item
        /// template matched by the pack entry's type and tid.
        /// </summary>
        class RewardItem
        {
            private TplShopBase itemInfo;
            public Image icon { get; private set; }

            public Text time { get; private set; }
            public Text num { get; private set; }
            public Text name { get; private set; }

            public RewardItem(GameObject go, TplManager.ShopPackItem shopItem)
            {
                icon = go.transform.FindComponentInChild<Image>("Icon");
                time = go.transform.FindComponentInChild<Text>("Time");
                num = go.transform.FindComponentInChild<Text>("Number");
                name = go.transform.FindComponentInChild<Text>("Name");

                itemInfo = TplManager.Instance.getBaseInfoByTypeAndTid(shopItem.type, shopItem.tid);

                // long2ItemTime turns the pack entry's time value into display text.
                time.text = LobbyTimeManager.long2ItemTime(shopItem.time);
                // For the item whose template name equals this literal, the count stays x1 and the
                // '1' in the name is replaced by the pack quantity, so a quantity of 50 shows x1
                // with 50 in the name. Every other item shows the quantity as its count and keeps
                // its name.
                if (itemInfo.name == "1钻石")
                {
                    num.text = "x" + 1;
                    name.text = itemInfo.name.Replace("1", shopItem.num.ToString());
                }
                else
                {
                    num.text = "x" + shopItem.num;
                    name.text = itemInfo.name;
                }
                icon.sprite = itemInfo.sprite;
                icon.transform.localScale = new Vector2(1, 1);
            }
        }

        class ChapterItem
        {
            public int chapterId { get; private set; }
            public GameObject chapterItem { get; private set; }
            public GameObject child { get; private set; }
            public GameObject context { get; private set; }
            public GameObject view { get; private set; }
            public Image iconOn { get; private set; }
            public Image iconOff { get; private set; }
            public Text title { get; private set; }

            /// <summary>
            /// True while a centering move runs; SetCenter ignores new requests until it clears.
            /// </summary>
            private bool isSetting = false;

            public ChapterItem(int chapterId, GameObject go, GameObject context)
            {
                chapterItem = go;
                child = go.transform.FindObjectInChild("ChildItem").gameObject;
                this.context = context;
                // view is the content's parent, the scroll viewport; its position sets the
                // reference line used by SetPosition and SetCenter.
                view = context.transform.parent.gameObject;
                iconOn = go.transform.FindComponentInChild<Image>("GunImg");
                iconOff = go.transform.FindComponentInChild<Image>("GunImgOff");
                title = go.transform.FindComponentInChild<Text>("Text");
            }

            /// <summary>
            /// Called on every scroll change. dis is the entry's vertical offset from the reference
            /// line; the child moves right by (0.2·dis)², its local y is set to dis, and the alpha
            /// is (50 − |dis|)/50, floored at 0. With dis = 10 the child moves 4 units right and
            /// fades to 0.8; at |dis| ≥ 50 it vanishes. The bright icon shows only above 0.9 alpha,
            /// that is |dis| below 5.
            /// </summary>
            public void SetPosition()
            {
                var dis = chapterItem.transform.position.y - (view.transform.position.y - 8.0f);
                child.transform.localPosition = new Vector3(Mathf.Abs(0.2f * dis * 0.2f * dis), dis, 0);
                // Keeps the entry's own z at 0, leaving x and y to layout.
                chapterItem.transform.localPosition = new Vector3(chapterItem.transform.localPosition.x, chapterItem.transform.localPosition.y, 0);

                float closeF = Mathf.Max((50.0f - Mathf.Abs(dis)) / 50.0f, 0.0f);

                iconOn.gameObject.SetActive(closeF > 0.9f);
                iconOn.color = new Color(1, 1, 1, closeF);
                iconOff.color = new Color(1, 1, 1, closeF);
                title.color = new Color(title.color.r, title.color.g, title.color.b, closeF);
            }

            /// <summary>
            /// Scrolls the content so this entry lands on the reference line, by shifting the
            /// content's y by −dis. While isSetting is true any new request returns at once, so
            /// calls during the 0.5 s tween are dropped.
            /// </summary>
            public void SetCenter(bool isNow = false)
            {
                if (isSetting) return;
                isSetting = true;

                var dis = chapterItem.transform.position.y - (view.transform.position.y - 8.0f);
                var newContextY = context.transform.position.y - dis;
                // The immediate path also pins the content's local x to 0 and clears the flag at
                // once; the animated path clears it only when the tween completes.
                if (isNow)
                {
                    context.transform.position = new Vector3(context.transform.position.x, newContextY, 0);
                    context.transform.localPosition = new Vector3(0, context.transform.localPosition.y, 0);
                    isSetting = false;
                }
                else
                {
                    context.transform.DOMoveY(newContextY, 0.5f).OnComplete(() => { isSetting = false; });
                }
            }
        }
        #endregion
        /// <summary>
        /// The three target rows in order, matched to StarRequire1 to 3 and to star flags 0 to 2 in
        /// UpdateTarget.
        /// </summary>
        private List<Target> targetViewList = new List<Target>();
        /// <summary>
        /// Level buttons; index i is level i+1 of the current chapter.
        /// </summary>
        private List<LevelBtn> levelBtnList = new List<LevelBtn>();
        /// <summary>
        /// Chapter entries in table order; the code indexes it with chapterId - 1, so position i
        /// must hold chapter i+1.
        /// </summary>
        private List<ChapterItem> chapterItemList = new List<ChapterItem>();

        private tpl_pve_level _levelData = null;
        private tpl_pve_chapter _chapterData=null;

        private bool hasAwakeInit = false;
        private TrainFieldUIScrollView rightSelector;
        private SSJJ.UI.UIEventListener rightSelectorListener;

        private GameObject rightContent;
        private LobbyScene scene;

        /// <summary>
        /// Chapter id to its button in the reward panel's chapter list; rebuilt by InitRewardListUI
        /// and read by UpdateRewardList to mark the selection.
        /// </summary>
        private Dictionary<int, Button> chapterRewardBtnDict = new Dictionary<int, Button>();
        public static string bundleName = "Scenes/scene_lobby_trainfield";

        /// <summary>
        /// Levels per chapter; it sizes the button list, the id range of a chapter and the star
        /// maximum.
        /// </summary>
        public static int MaxLevelNum = 11;
        /// <summary>
        /// Chapter and level last selected or entered, static so a later opening of the screen can
        /// restore them; -1 means nothing recorded yet.
        /// </summary>
        private static int lastChapterEnter = -1;
        private static int lastLevelEnter = -1;

        /// <summary>
        /// Three stars per level times MaxLevelNum gives the stars a chapter can actually earn, so
        /// the progress bar fills exactly when every level has all its stars.
        /// </summary>
        private static readonly int MaxStarNum = 3 * MaxLevelNum;

        /// <summary>
        /// Static, so the selection outlives the component.
        /// </summary>
        private static int _currentChapter = 1;
        private static int _currentLevelInChapter = 1;
        private static int currentChapter { get {
                return _currentChapter; }
            // Stores the chapter, records it as last entered and resets the level to the chapter's
            // newest one before raising UpdateChapter. The reset writes the backing field
            // directly, so no UpdateLevel fires and UpdateChapter handlers must cover the level
            // too. newestLevelInChapter reads currentChapter, so the assignment has to come first.
            set {
                _currentChapter = value;
                lastChapterEnter = currentChapter;
                _currentLevelInChapter = newestLevelInChapter;
                EventDispatcher.TriggerEvent("UpdateChapter");
            } }
        private static int currentLevelInChapter {
            get
            {
                return _currentLevelInChapter;
            }
            // Records the level as last entered and raises UpdateLevel, which redraws the
            // description, targets and selection frame.
            set
            {
                _currentLevelInChapter = value;
                lastLevelEnter = currentLevelInChapter;
                EventDispatcher.TriggerEvent("UpdateLevel");
            }
        }
        /// <summary>
        /// First level of the current chapter with no star record in playerChapterStar, or
        /// MaxLevelNum when every level has one. In chapter 2 with records for 101 to 104 this
        /// gives 5. playerChapterStar must be loaded before this is read.
        /// </summary>
        private static int newestLevelInChapter {
            get {
                for (int i = 1;i<=MaxLevelNum;i++)
                {
                    if (!playerChapterStar.Contains((GetLevelId(currentChapter, i)).ToString())) return i;
                }
                return MaxLevelNum;
            }
        }

        /// <summary>
        /// Combined id of the selection: chapter 3, level 7 gives 207.
        /// </summary>
        private int currentLevelId { get { return GetLevelId(currentChapter, currentLevelInChapter); } }

        /// <summary>
        /// Looks the level up again on every read and keeps the last result in _levelData.
        /// </summary>
        private tpl_pve_level levelData =>
            _levelData = tpl_pve_level.datamapWithLevelId[currentLevelId];

        /// <summary>
        /// Reloads from the chapter table only when the cached entry's id differs from
        /// currentChapter.
        /// </summary>
        private tpl_pve_chapter chapterData
        {
            get
            {
                if (_chapterData == null || _chapterData.id != currentChapter)
                {
                    _chapterData = XmlData<tpl_pve_chapter>.dataMap[currentChapter];
                }
                return _chapterData;
            }
        }


        /// <summary>
        /// When set before the screen opens, Awake's delayed callback selects the level after the
        /// one last entered and then clears the flag.
        /// </summary>
        public static bool gotoNextLevel = false;

        /// <summary>
        /// Fill amounts of the progress mask for zero stars and for MaxStarNum stars.
        /// </summary>
        private readonly static float startProgress = 0.362f;
        private readonly static float endProgress = 0.635f;
        private static bool initedChapterSelector = false;

        /// <summary>
        /// Level id, as a string, to that level's star record; null until GetLevelStar returns.
        /// Assigning it raises UpdatePlayerChapterStar.
        /// </summary>
        private static System.Collections.Hashtable _playerChapterStar = null;
        public static  System.Collections.Hashtable playerChapterStar { get { return _playerChapterStar; } set {
                _playerChapterStar = value;
                EventDispatcher.TriggerEvent("UpdatePlayerChapterStar");
            } }

        /// <summary>
        /// Chapter id to (star threshold to claimed flag), filled by InitRewardInfo and marked true
        /// in OnGetReward.
        /// </summary>
        private static Dictionary<int, Dictionary<int, bool>> gotRewardStarDict = new Dictionary<int, Dictionary<int, bool>>();

        public static Dictionary<int, Dictionary<int, bool>> gotRewardStar { get { return gotRewardStarDict; } }

        public TrainFieldUIView v { get; private set; }

        /// <summary>
        /// Builds the widgets before any state event can reach them. The chapter selector must
        /// exist before the first UpdateChapter, since the handlers of that event use rightContent
        /// and chapterItemList.
        /// </summary>
        private void Awake()
        {
            v = new SSJJ.UI.View.TrainFieldUIView();
            v.Init(this);

            var c = gameObject.GetComponent<Canvas>();
            c.enabled = true;

            // Paired with ClearEvent in OnDestroy, like the EventManager subscription at the end
            // of Awake.
            EventBehavior.GenEvent(this);

            levelBtnList.Clear();
            for (int i = 1; i <= MaxLevelNum; i++) {
                // Copies the loop variable so each button's handler keeps its own level number; a
                // click sets currentLevelInChapter and so raises UpdateLevel.
                int level = i;
                var levelGo = v.GetUIByName<Button>("SelectLevel" + i + "Btn");
                levelBtnList.Add(new LevelBtn(levelGo.gameObject));
                levelGo.onClick.AddListener(()=> currentLevelInChapter = level);
            }
            v.btnEnterLevel.onClick.AddListener(OnEnterLevel);
            v.btnRewardBtn.onClick.AddListener(OnRewardBtn);
            v.btnCloseRewardUIBtn.onClick.AddListener(OnCloseRewardUIBtn);
            targetViewList.Add(new Target(v.goTarget1));
            targetViewList.Add(new Target(v.goTarget2));
            targetViewList.Add(new Target(v.goTarget3));

            // Builds the selector, then raises UpdateChapter tagged with this instance so the
            // level field and description draw once from the current static selection.
            InitChapterSelectorUI();
            EventDispatcher.TriggerEventWithTag("UpdateChapter", this);

            // Waits 0.3 s before choosing the starting selection; par is read only here, after
            // Init has had time to store it. Choices in priority order: an explicit [chapter,
            // level] pair, the level after the last entered one, the last entered pair, or chapter
            // 1 at its newest level. The chapter is always set before the level, because the
            // chapter setter overwrites the level.
            MonoSingleton<CoroutineTaskManager>.Instance.WaitSecondTodo(() =>
            {
                if (par!=null&&par.Length==2) {
                    currentChapter = par[0];
                    chapterItemList[currentChapter - 1].SetCenter(false);
                    currentLevelInChapter = par[1];
                }
                else if (gotoNextLevel)
                {
                    currentChapter = lastChapterEnter;
                    chapterItemList[currentChapter - 1].SetCenter(false);
                    // Next level unless already at the last one. Moving on also needs at least one
                    // star on the last entered level: level 4 with a star gives 5, level 4 without
                    // stays 4, and level 11 stays 11.
                    var tmpLevel = lastLevelEnter < MaxLevelNum ? lastLevelEnter + 1 : lastLevelEnter;
                    if (tmpLevel != lastLevelEnter && GetLevelStarSum(GetLevelId(lastChapterEnter, lastLevelEnter)) > 0)
                    {
                        currentLevelInChapter = tmpLevel;
                    }
                    else
                    {
                        currentLevelInChapter = lastLevelEnter;
                    }
                    gotoNextLevel = false;
                }
                else if (lastChapterEnter != -1 && lastLevelEnter != -1)
                {
                    currentChapter = lastChapterEnter;
                    chapterItemList[currentChapter - 1].SetCenter(false);
                    currentLevelInChapter = lastLevelEnter;
                }
                else
                {
                    currentChapter = 1;
                    chapterItemList[currentChapter - 1].SetCenter(false);
                    currentLevelInChapter = newestLevelInChapter;
                }
                // Clears the parameters so a later opening does not reuse them, and marks the
                // first selection as done.
                par = null;
                hasAwakeInit = true;
            }, 0.3f);

            // Shows any training-guide prompt that applies on entry.
            CheckLobbyGuide();

            EventManager.Instance.Event += eventHandler;
        }

        private void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
            EventManager.Instance.Event -= eventHandler;
        }

        int[] par = null;
        /// <summary>
        /// Ties the screen to the lobby scene: hides the scene background, plays the top bar's open
        /// animation, takes and clears the scene's pending parameters, renders the canvas with the
        /// scene camera, and sets the title and the back action.
        /// </summary>
        public void Init( LobbyScene scene)
        {
            scene.openBG(false);
            scene.PlayTopUIOpenAni();
            this.scene = scene;

            this.par = scene.gotoScenePara;
            scene.gotoScenePara = null;

            var c = gameObject.GetComponent<Canvas>();
            c.worldCamera = scene.MainCamera;

            scene.setTopTitle(getString(3787));
            // Back plays its sound, returns the lobby to Idle with the level-up popup allowed, and
            // plays the top bar's close animation.
            scene.SetTopUIExit(() =>
            {
                scene.playBtnSound(BtnSounds.Back);
                scene.AutoPopLvUp = true;
                scene.GotoUISync(global::SSJJ.Manager.LobbyState.Idle, 0.0f, false);
                scene.PlayTopUICloseAni();
            });
        }

        /// <summary>
        /// Fetches the player's star records, stores them (which raises UpdatePlayerChapterStar)
        /// and then runs callBack, which is invoked without a null check.
        /// </summary>
        public static void GetLevelStar(Action callBack)
        {
            LobbyManager.Instance.callRemoteAndWaitForResponse("getUserPVELevelStar", new System.Collections.ArrayList(), "onGetUserPVELevelStar",
                (array) =>
                {
                    var selectedCharacter = array[0].GetType().Name;
                    playerChapterStar = array[0] as System.Collections.Hashtable;

                    callBack();
                });
        }

        /// <summary>
        /// Runs callBack at once when the chapter already has an entry in gotRewardStarDict;
        /// otherwise refetches reward info for every chapter, which replaces the whole dictionary.
        /// </summary>
        private static void GetRewardInfo(Action callBack, int chapterId)
        {
            if (gotRewardStarDict.ContainsKey(chapterId))
            {
                var rewardDict = gotRewardStarDict[chapterId];
                callBack();
                return;
            }

            InitRewardInfo(callBack);
        }

        /// <summary>
        /// Resets the last entered pair to chapter 1, level 1 and fetches reward info. With that
        /// pair recorded, Awake's third branch picks level 1 rather than the newest level, unless
        /// parameters or gotoNextLevel take precedence.
        /// </summary>
        public static void InitData(Action callback=null)
        {
            lastChapterEnter = 1;
            lastLevelEnter = 1;
            InitRewardInfo(callback);
        }

        private void InitProgress()
        {
            // Maps the chapter's star count linearly onto the bar's visible fill range: 0 stars
            // gives 0.362, all 33 give 0.635, 22 stars give 0.362 + (2/3)*0.273 = 0.544.
            float newProgress=(float)(GetChapterStarSum(currentChapter))/MaxStarNum*(endProgress-startProgress)+startProgress;

            // Tweens from the current fill over 0.5 s, so repeated updates animate from wherever
            // the bar stands.
            DOTween.To(() => v.imgProgressBarMask.fillAmount,
                    (x) => { v.imgProgressBarMask.fillAmount=x; },
            newProgress,0.5f);
        }

        /// <summary>
        /// Asks the server for claimed rewards. The reply's first element maps chapter-id strings
        /// to maps of threshold strings to claimed flags. The dictionary is replaced, not merged,
        /// then UpdateGotRewardStar fires and the optional callback runs.
        /// </summary>
        public static void InitRewardInfo(Action callback=null)
        {        
            LobbyManager.Instance.callRemoteAndWaitForResponse("FullPVEUserRewardInfo", new System.Collections.ArrayList(), "onFullPVEUserRewardInfo",
                (array) => {
                    var rewardInfo = array[0] as System.Collections.Hashtable;                    
                    gotRewardStarDict = new Dictionary<int, Dictionary<int, bool>>();

                    foreach (var chapter in rewardInfo.Keys)
                    {
                        // The chapter is added before the null check, so a chapter whose value is
                        // null still gets an empty entry.
                        gotRewardStarDict.Add((chapter as string).GetValue<int>(), new Dictionary<int, bool>());
                        if (!(rewardInfo.Contains(chapter)&&rewardInfo[chapter]!=null))
                        {                           
                            continue;
                        }

                        foreach(var chapterReward in (rewardInfo[chapter] as System.Collections.Hashtable).Keys)
                        {
                            gotRewardStarDict[(chapter as string).GetValue<int>()].Add((chapterReward as string).GetValue<int>(), (bool)(rewardInfo[chapter] as System.Collections.Hashtable)[chapterReward]);
                        }                      
                    }
                    EventDispatcher.TriggerEvent("UpdateGotRewardStar");

                    if (callback != null)
                        callback();
                });
        }
        private static string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Level ids reserve 100 slots per chapter: chapter 1 uses 1 to 11, chapter 2 uses 101 to
        /// 111, and id % 100 gives the level within its chapter.
        /// </summary>
        private static int GetLevelId(int chapterId, int levelId)
        {
            return (chapterId - 1) * 100 + levelId;
        }

        public bool isRewardInfoInit = false;
        /// <summary>
        /// Builds the panel's chapter list; OnRewardBtn runs it once per instance through
        /// isRewardInfoInit. DetachChildren unparents old entries without destroying them, and the
        /// template is switched on only while being cloned so the clones come out active. A
        /// repeated chapter id would make the dictionary Add throw.
        /// </summary>
        private void InitRewardListUI()
        {
            v.goChapterRewardListContent.transform.DetachChildren();
            chapterRewardBtnDict = new Dictionary<int, Button>();

            v.goChapterRewardBtnTemp.SetActive(true);
            foreach (var c in tpl_pve_chapter.dataMap.Values)
            {
                var newRewardBtnGo = GameObject.Instantiate(v.goChapterRewardBtnTemp);
                newRewardBtnGo.transform.FindChild("Text").GetComponent<Text>().text = c.ChapterName;
                var button = newRewardBtnGo.GetComponent<Button>();

                chapterRewardBtnDict.Add(c.ChapterId, button);

                button.onClick.RemoveAllListeners();
                // The foreach variable is fresh per iteration, so each button selects its own
                // chapter and then refreshes the list through both reward events.
                button.onClick.AddListener(() =>
                {
                    selectedChapterId = c.ChapterId;

                    EventDispatcher.TriggerEvent("UpdateGotRewardStar");
                    EventDispatcher.TriggerEventWithTag("UpdatePVERewardList", this);
                });

                newRewardBtnGo.transform.SetParent(v.goChapterRewardListContent.transform);
                newRewardBtnGo.transform.localScale = Vector2.one;
                newRewardBtnGo.transform.localPosition = Vector2.zero;  
            }

            var rt = v.goChapterRewardListContent.GetComponent<RectTransform>();
            // 160 units of height per chapter button, so the list can scroll over all of them.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 160 * v.goChapterRewardListContent.transform.childCount);
            v.goChapterRewardBtnTemp.SetActive(false);


            // Starts with the current chapter selected and draws its rewards.
            selectedChapterId = currentChapter;
            EventDispatcher.TriggerEventWithTag("UpdatePVERewardList", this);
        }

        /// <summary>
        /// Chapter shown in the reward panel; it can differ from currentChapter once another
        /// chapter is picked there.
        /// </summary>
        private int  selectedChapterId = 1;

        /// <summary>
        /// Sets the scroll view to vertical dragging without inertia, then clones one selector
        /// entry per chapter in table order. Each entry's click calls ClickChapter with its chapter
        /// id, and its sprites are looked up as chapterN_on and chapterN_off.
        /// </summary>
        private void InitChapterSelectorUI()
        {
            rightSelector = v.goRightChapterSelector.GetOrCreateComponent<TrainFieldUIScrollView>();
            rightSelector.viewport = v.goRightChapterSelector.transform.GetChild(0).gameObject.GetComponent<RectTransform>();
            rightSelector.content = rightSelector.viewport.GetChild(0).gameObject.GetComponent<RectTransform>();
            rightSelector.vertical = true;
            rightSelector.horizontal = false;
            rightSelector.inertia = false;
            rightContent = rightSelector.transform.FindObjectInChild("Content").gameObject;
            rightContent.transform.DeleteAllChild();

            chapterItemList.Clear();
            v.goChapterItem.SetActive(true);
            var i = 0;
            foreach (var c in tpl_pve_chapter.dataMap.Values)
            {
                var newGo = GameObject.Instantiate(v.goChapterItem);
                chapterItemList.Add(new ChapterItem(c.ChapterId, newGo, rightContent));
                var btn = chapterItemList[i].chapterItem.GetComponent<Button>();
                var tmpi = i;
                btn.onClick.AddListener(() =>
                        {
                            ClickChapter(c.ChapterId);
                        });
                chapterItemList[i].title.text = c.ChapterName;
                chapterItemList[i].iconOn.sprite = AssetManager.GetSprite("Scenes/scene_lobby_trainfield", "chapter" + c.ChapterId + "_on");
                chapterItemList[i].iconOff.sprite = AssetManager.GetSprite("Scenes/scene_lobby_trainfield", "chapter" + c.ChapterId + "_off");

                newGo.transform.SetParent(rightContent.transform);
                
                var rt = newGo.GetComponent<RectTransform>();
                rt.anchorMax = new Vector2(0.5f, 0.5f);
                rt.anchorMin = new Vector2(0.5f, 0.5f);
                rt.pivot = new Vector2(0.5f, 0.5f);
                // Deactivating and reactivating the clone after reparenting runs its components'
                // OnDisable and OnEnable again under the new parent.
                newGo.SetActive(false);
                newGo.SetActive(true);
                i++;
            }

            var crt = rightContent.GetComponent<RectTransform>();
            // 110 units per chapter sets the scrollable height.
            crt.sizeDelta = new Vector2(crt.sizeDelta.x, 110 * chapterItemList.Count);

            // Centers the current chapter at once, with no tween, while building.
            chapterItemList[currentChapter - 1].SetCenter(true);

            // Each scroll movement recomputes the offset, fade and icon of every entry.
            rightSelector.onValueChanged.AddListener((vec2) =>
                {
                    for (int ci=0;ci<chapterItemList.Count;ci++)
                    {                        
                        chapterItemList[ci].SetPosition();
                    }
                });

            v.goChapterItem.SetActive(false);
            initedChapterSelector = true;

            // Finally anchors the content to the left edge, stretched vertically, with a top-left
            // pivot.
            rightContent.transform.localPosition = new Vector3(0, rightContent.transform.localPosition.y, 0);
            var rt1 = rightContent.GetComponent<RectTransform>();
            rt1.anchorMin = new Vector2(0, 0);
            rt1.anchorMax = new Vector2(0, 1);
            rt1.pivot = new Vector2(0, 1);
        }

        /// <summary>
        /// Shows only the clicked entry's bright icon, scrolls it to the reference line (animated
        /// unless isNow), then makes it the current chapter, which resets the level and raises
        /// UpdateChapter. chapterId - 1 must be a valid index into chapterItemList.
        /// </summary>
        private void ClickChapter(int chapterId, bool isNow=false)
        {
            foreach (var item in chapterItemList)
            {                
                item.iconOn.gameObject.SetActive(false);
            }
            chapterItemList[chapterId - 1].iconOn.gameObject.SetActive(true);

            chapterItemList[chapterId - 1].SetCenter(isNow);

            currentChapter = chapterId;
        }

        /// <summary>
        /// 修改所有关卡
        /// </summary>
        public IEnumerator UpdateLevelInfo()
        {
            // Updates one button per frame. A level's icon shows while it is open with fewer than
            // three stars, and the finished mark shows at exactly three. Locked levels hide their
            // stars and take the dark tint.
            for (int i = 0; i < levelBtnList.Count; i++)
            {
                levelBtnList[i].title.text = tpl_pve_level.datamapWithLevelId[GetLevelId(currentChapter, i+1)].LevelName;
                levelBtnList[i].title.gameObject.SetActive(true);

                var isOpen= IsLevelOpen(GetLevelId(currentChapter, i + 1));
                levelBtnList[i].icon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_trainfield", "Chapter" + currentChapter + "LevelIcon");
                levelBtnList[i].locked.SetActive(!isOpen);

                var starSum = GetLevelStarSum(GetLevelId(currentChapter, i + 1));
                levelBtnList[i].icon.gameObject.SetActive(starSum<3&&isOpen);              
                levelBtnList[i].targetStarGroup.SetActive(isOpen);
                levelBtnList[i].btnImage.color = isOpen ? Color.white : LevelBtn.dark;
                levelBtnList[i].levelId.color = isOpen ? Color.white : LevelBtn.dark;
                levelBtnList[i].finished.SetActive(starSum == 3);
                yield return null;
            }
        }

        /// <summary>
        /// Adds up the true flags of every star record in the chapter's id range, such as 101 to
        /// 111 for chapter 2; levels without a record add nothing.
        /// </summary>
        private int GetChapterStarSum(int chapter)
        {
            var levelIdMin = GetLevelId(chapter, 1);
            var levelIdMax = GetLevelId(chapter, MaxLevelNum);

            var sum = 0;
            for (int i = levelIdMin;i<=levelIdMax;i++)
            {
                if (playerChapterStar.Contains(i.ToString()))
                {
                    var levelStrStar = playerChapterStar[i.ToString()].ToString();
                    // The record is split with '|' and ':' into a list of flags, and each true
                    // flag is one star.
                    sum += levelStrStar.GetValue<List<bool>>('|', ':').CountOf(v => v);
                }
            }
            return sum;
        }

        /// <summary>
        /// Star count of one level, 0 when it has no record.
        /// </summary>
        private int GetLevelStarSum(int levelId)
        {
            var sum = 0;
            if (playerChapterStar.Contains(levelId.ToString()))
            {
                var levelStrStar = playerChapterStar[levelId.ToString()].ToString();
                sum += levelStrStar.GetValue<List<bool>>('|', ':').CountOf(v => v);
            }
            return sum;
        }

        /// <summary>
        /// Open when the level table marks it open and it is either the first level of its chapter
        /// (id % 100 == 1) or the level before has at least one star; level 103 opens once 102 has
        /// a star.
        /// </summary>
        private bool IsLevelOpen(int levelId)
        {
            return tpl_pve_level.datamapWithLevelId[levelId].IsOpen&&(levelId % 100 == 1 ||  GetLevelStarSum(levelId - 1) > 0);            
        }

        /// <summary>
        /// Maps a chapter's star total to a rank sprite by fixed bands: up to 6 D, 7 to 13 C, 14 to
        /// 20 B, 21 to 26 A, 27 to 31 S, 32 to 34 SS, 35 and above SSS. A chapter with 22 stars
        /// shows A.
        /// </summary>
        private Sprite GetRankSprite(int starNum)
        {
            string rank;
            if (starNum <= 6)
                rank = "D";
            else if (starNum >= 7 && starNum <= 13)
                rank = "C";
            else  if (starNum >= 14 && starNum <= 20)
                rank = "B";
            else if (starNum >= 21 && starNum <= 26)
                rank = "A";
            else if (starNum >= 27 && starNum <= 31)
                rank = "S";
            else if (starNum >= 32 && starNum <= 34)
                rank = "SS";
            else
                rank = "SSS";

            return AssetManager.GetSprite("Scenes/scene_lobby_trainfield", rank);           
        }

        public void OnEnterRank()
        {
            CommonManager.Instance.popWordY(getString(3871), -100);           
        }

        /// <summary>
        /// Checks in order that the previous level of the chapter has a star and that IsLevelOpen
        /// holds, with a separate message for each failure. On success the selection is recorded as
        /// last entered, so a return to the screen or gotoNextLevel can resume from it, and the
        /// level loads by its combined id.
        /// </summary>
        public void OnEnterLevel()
        {
            if (currentLevelInChapter!=1&&GetLevelStarSum(currentLevelId-1)==0)
            {
                CommonManager.Instance.popWordY(getString(3847),-100);
            }
            else if (!IsLevelOpen(currentLevelId))
            {
                CommonManager.Instance.popWordY(getString(3893), -100);
            }
            else
            {
                lastLevelEnter = currentLevelInChapter;
                lastChapterEnter = currentChapter;
                Singleton<PveLoader>.instance.Init(currentLevelId);
            }           
        }

        /// <summary>
        /// Shows the reward panel for the current chapter, first making sure reward info is loaded
        /// and the chapter list is built once per instance.
        /// </summary>
        public void OnRewardBtn()
        {
            selectedChapterId = currentChapter;
            GetRewardInfo(() => {
                if (!isRewardInfoInit)
                {
                    InitRewardListUI();
                    isRewardInfoInit = true;
                }

                v.goRewardListUI.SetActive(true);
                selectedChapterId = currentChapter;
                EventDispatcher.TriggerEventWithTag("UpdatePVERewardList", this); 
            }, selectedChapterId);
        }
        
        /// <summary>
        /// Handles the OnGetPVEReward event sent by a row's claim button; arg is that row's star
        /// threshold. The reward pack is looked up before the request, so the pack panel can list
        /// its items once the server replies.
        /// </summary>
        [GenEventable(new string[] { "OnGetPVEReward" })]
        public void OnGetReward(object arg)
        {
            var starNum = (int)arg;
            Debug.Log(starNum);
            var rewardId = tpl_pve_chapter.datamapWithChapterId[selectedChapterId].Reward[starNum];  
            var shopInfo=TplManager.Instance.getShopPackByID(rewardId);
            // 点击领取奖励协议
            LobbyManager.Instance.callRemoteAndWaitForResponse("PVEUserGetReward", new System.Collections.ArrayList() { selectedChapterId, starNum }, "onPVEUserGetReward",
               (array) =>
               {
                   // Advances the training guide from step 5 to 6 when a reward is claimed during
                   // it.
                   if (LobbyGuideManager.Instance.getGuideStateStep(GuideState.Training) == 5)
                       LobbyGuideManager.Instance.setGuideStateStep(GuideState.Training, 6);

                   // The reply's first element is the threshold the server granted; it is marked
                   // claimed, creating the chapter entry if needed, and UpdateGotRewardStar
                   // redraws the panel while it is open.
                   var gotStar = (int)array[0];
                   if (!gotRewardStarDict.ContainsKey(selectedChapterId))
                   {
                       gotRewardStarDict.Add(selectedChapterId, new System.Collections.Generic.Dictionary<int, bool>());
                   }
                   gotRewardStarDict[selectedChapterId][gotStar] = true;

                   SSJJ.Manager.LobbyManager.Instance.Scene.showGetNewPackPanel(shopInfo.getItemString());
                   
                   EventDispatcher.TriggerEventWithTag("UpdateGotRewardStar", this);
               });
        }

        public void OnCloseRewardUIBtn()
        {
            v.goRewardListUI.SetActive(false);
        }

        public void OnCloseRuleUIBtn()
        {
            v.goRulePanel.SetActive(false);
        }

        public void OnOpenRuleBtn()
        {
            v.goRulePanel.SetActive(true);
        }

        /// <summary>
        /// Runs when a drag on the selector ends: finds the entry nearest the reference line, by
        /// the same distance SetPosition uses, and snaps it there. The chapter is reassigned only
        /// when it changed, since every assignment resets the level and redraws the field.
        /// </summary>
        [GenEventable(new string[] { "EndDragTrainFieldSelector" })]
        public void OnEndDragSelector()
        {
            int ct = 1;
            float dis = float.MaxValue;
            for (int i=0;i<chapterItemList.Count;i++)
            {
                var item = chapterItemList[i];
                var lDis = Mathf.Abs(item.chapterItem.transform.position.y - (item.view.transform.position.y - 8.0f));
                if (lDis<dis)
                {
                    dis = lDis;
                    ct = i + 1;
                }            
            }

            if (currentChapter != ct)
            {
                currentChapter = ct;
            }
            Debug.Log("aaaaaaaaaaaaaaaaaa");
            chapterItemList[currentChapter - 1].SetCenter(false);
        }

        /// <summary>
        /// Redraws everything that depends on the chapter or the star records: progress bar, level
        /// buttons, weapon icon, rank letter and gun caption.
        /// </summary>
        [GenEventable(new string[] { "UpdateChapter", "UpdatePlayerChapterStar" })]
        public void UpdateLevelField()
        {
            // A star coroutine still running is stopped below, so the newest chapter and star data
            // always replace it.
            InitProgress();
            rightContent.transform.localPosition = new Vector3(0, rightContent.transform.localPosition.y, 0);

            if (updateLevelInfoTask != null) updateLevelInfoTask.Stop();
            updateLevelInfoTask = MonoSingleton<CoroutineTaskManager>.Instance.AddTask(UpdateLevelInfo(), null, this);

            // The weapon sprite name pads ids below 100 with one leading zero: 7 gives weapon_07,
            // 45 gives weapon_045, 123 gives weapon_123.
            var str = levelData.GunList[0]<100?"0"+levelData.GunList[0]:""+ levelData.GunList[0];
            v.imgGunIcon.sprite = AssetManager.GetSprite("Scenes/scene_lobby_weapon", "weapon_" + str);
            v.imgGunIcon.SetNativeSize();
            v.imgRateLetter.sprite = GetRankSprite(GetChapterStarSum(currentChapter));
            v.imgRateLetter.SetNativeSize();
            v.txtRateGunText.text = tpl_pve_chapter.datamapWithChapterId[currentChapter].GunName+getString(3901);
            if (updateLevelStarFieldTask != null) updateLevelStarFieldTask.Stop();
            updateLevelStarFieldTask=MonoSingleton<CoroutineTaskManager>.Instance.AddTask(UpdateAllLevelStarField(), null, this);
        }
        /// <summary>
        /// Handles of running coroutines, kept so each redraw can stop its predecessor.
        /// </summary>
        CoroutineTaskManager.CoroutineTask updateLevelInfoTask = null;
        CoroutineTaskManager.CoroutineTask updateLevelStarFieldTask = null;
        CoroutineTaskManager.CoroutineTask updatePVERewardTask = null;
        /// <summary>
        /// 修改所有关卡星星
        /// </summary>
        public IEnumerator UpdateAllLevelStarField()
        {
            // Sets one button's stars per frame from the true-flag count of its record, or zero
            // stars when the level has no record.
            var starDict = playerChapterStar;
            for (int levelIndex = 1; levelIndex <= levelBtnList.Count; levelIndex++)
            {
                var levelId = GetLevelId(currentChapter, levelIndex);
                {
                    if (starDict.ContainsKey(levelId.ToString()))
                    {
                        var starString = starDict[levelId.ToString()].ToString();
                        var starList = starString.GetValue<List<bool>>('|', ':');
                        var starCount = starList.CountOf(v => v);
                        levelBtnList[levelIndex - 1].SetStar(starCount);
                    }
                    else
                    {
                        levelBtnList[levelIndex - 1].SetStar(0);
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// 修改描述和目标
        /// </summary>
        [GenEventable(new string[] { "UpdateChapter", "UpdateLevel" })]
        public void UpdateIntroduce()
        {
            // Runs on chapter or level changes: title, description with its tip in green, the
            // three targets, then the selection frame under the selected button.
            v.txtLevelTitle.text = levelData.LevelName;
            v.txtLevelIntroduce.text = levelData.LevelDescription+"("+ levelData.LevelTip.MakeColor("#6cc034") + ")";

            UpdateTarget();

            // Reparenting the frame to the selected button and zeroing its local position and
            // scale centers it on that button at normal size.
            v.goSelectedLevelOut.transform.SetParent(levelBtnList[currentLevelInChapter-1].btn.gameObject.transform);
            v.goSelectedLevelOut.transform.localPosition = Vector2.zero;
            v.goSelectedLevelOut.transform.localScale = Vector2.one;
        }

        /// <summary>
        /// Fills the three target rows from StarRequire1 to 3 of the selected level. With a star
        /// record, flags 0 to 2 mark each target finished, so the record needs at least three
        /// flags; without one, all three show unfinished.
        /// </summary>
        [GenEventable(new string[] { "UpdatePlayerChapterStar" })]
        public void UpdateTarget()
        {
            var starDict = playerChapterStar;

            if (starDict.Contains(currentLevelId.ToString()))
            {
                var starString = starDict[currentLevelId.ToString()].ToString();
                var starList = starString.GetValue<List<bool>>('|', ':');
  
                targetViewList[0].target.text = Target.GetTargetString(levelData.StarRequire1);

                targetViewList[0].SetFinish(starList[0]);

                targetViewList[1].target.text = Target.GetTargetString(levelData.StarRequire2);
                targetViewList[1].SetFinish(starList[1]);
                targetViewList[2].target.text = Target.GetTargetString(levelData.StarRequire3);
                targetViewList[2].SetFinish(starList[2]);
            }
            else
            {
                targetViewList[0].target.text = Target.GetTargetString(levelData.StarRequire1);
                targetViewList[0].SetFinish(false);

                targetViewList[1].target.text = Target.GetTargetString(levelData.StarRequire2);
                targetViewList[1].SetFinish(false);

                targetViewList[2].target.text = Target.GetTargetString(levelData.StarRequire3);
                targetViewList[2].SetFinish(false);
            }            
        }

        /// <summary>
        /// Highlights the selected chapter in the panel's list, clears the old rows, writes the
        /// chapter's star total and rebuilds the rows in a coroutine, stopping any rebuild still
        /// running. selectedChapterId must have a button in chapterRewardBtnDict.
        /// </summary>
        [GenEventable(new string[] { "UpdatePVERewardList" })]
        public void UpdateRewardList()
        {
            foreach (Button item in chapterRewardBtnDict.Values)
            {
                item.transform.FindChild("SelectedImage").gameObject.SetActive(false);
            }
            chapterRewardBtnDict[selectedChapterId].transform.FindChild("SelectedImage").gameObject.SetActive(true);

            v.goShowChapterRewardListContent.transform.DeleteAllChild();

            var selectedChapterData = tpl_pve_chapter.dataMap[selectedChapterId];
            v.txtShowRightGotStarTitle.text = selectedChapterData.ChapterName+getString(2630)+":";
            v.txtShowGotStarText.text = GetChapterStarSum(selectedChapterId).ToString();
            if (updatePVERewardTask != null) updatePVERewardTask.Stop();
            updatePVERewardTask=MonoSingleton<CoroutineTaskManager>.Instance.AddTask(UpdateList(selectedChapterData), null, this);
        }

        private Dictionary<int, RewardListItem> rewardListItemDict = new Dictionary<int, RewardListItem>();
        /// <summary>
        /// Builds one row per entry of the chapter's Reward map (star threshold to reward pack id),
        /// one per frame. A threshold counts as reached when the chapter's stars are at least that
        /// many: with 15 stars, a 10-star row is claimable unless already claimed, and a 20-star
        /// row shows as not reached.
        /// </summary>
        IEnumerator UpdateList(tpl_pve_chapter selectedChapterData)
        {
            rewardListItemDict.Clear();
            foreach (var item in selectedChapterData.Reward)
            {
                var rewardStar = item.Key;
                GameObject newListItemGo = null;
                newListItemGo = GameObject.Instantiate(v.goShowRewardListItemTemp);
                newListItemGo.transform.SetParent(v.goShowChapterRewardListContent.transform);
                rewardListItemDict[rewardStar]=new RewardListItem(newListItemGo);
                rewardListItemDict[rewardStar].Init(v, selectedChapterData, rewardStar, item.Value);

                // Disabling and re-enabling the layout group makes it lay out the new row.
                var cg = v.goShowChapterRewardListContent.GetComponent<VerticalLayoutGroup>();
                cg.enabled = false;
                cg.enabled = true;

                var reached = rewardStar <= GetChapterStarSum(selectedChapterId);              
                // A threshold with no claimed flag is treated as unclaimed.
                if (gotRewardStarDict.ContainsKey(selectedChapterId)
                    && gotRewardStarDict[selectedChapterId].ContainsKey(rewardStar))
                {
                    if (!gotRewardStarDict.ContainsKey(selectedChapterId)
                        ||!gotRewardStarDict[selectedChapterId].ContainsKey(rewardStar))
                    {
                        rewardListItemDict[rewardStar].SetGot(false, reached);
                    }
                    else
                    {
                        rewardListItemDict[rewardStar].SetGot(gotRewardStarDict[selectedChapterId][rewardStar], reached);
                    }                   
                }
                else
                {                   
                    rewardListItemDict[rewardStar].SetGot(false, reached);
                }
               
                newListItemGo.transform.localScale = Vector2.one;
                newListItemGo.transform.localPosition = Vector2.zero;
                yield return null;
            }
            var oldSizeDelta = v.goShowChapterRewardListContent.GetComponent<RectTransform>();

            // The list content gets a fixed height of 2188 whatever the row count.
            oldSizeDelta.sizeDelta = new Vector2(oldSizeDelta.sizeDelta.x, 2188);

            // Checked after the rows exist, because guide step 4 reads the first row's button.
            CheckLobbyGuide();
        }

        /// <summary>
        /// Star updates and claim updates both rebuild the reward list only while the panel is
        /// visible.
        /// </summary>
        [GenEventable(new string[] { "UpdatePlayerChapterStar" })]
        public void UpdateRewardListWhenPlayerChapterStarUpdate()
        {
            if (v.goRewardListUI.activeSelf)
                UpdateRewardList();
        }

        [GenEventable(new string[] { "UpdateGotRewardStar" })]
        public void UpdateRewardListWhenPVEUserRewardInfoUpdate()
        {
            if (v.goRewardListUI.activeSelf)
                UpdateRewardList();
        }

        /// <summary>
        /// Rechecks the guide when the pack panel shown after a claim closes, so the guide can
        /// reach its next step.
        /// </summary>
        void eventHandler(string name, object para)
        {
            if (name == "PackPanelClose")
            {
                CheckLobbyGuide();
            }
        }

        /// <summary>
        /// Opens the guide prompt for the player's step. New users are pointed at the enter-level
        /// button, step 3 at the reward button. At step 4, if the first reward row shows the
        /// claimable label the prompt points there and stops; otherwise the step jumps to 8 and, in
        /// the same call, on to 9 with the prompt on the close button. Step 4 needs at least one
        /// reward row.
        /// </summary>
        void CheckLobbyGuide()
        {
            if (LobbyGuideManager.Instance.checkNewUser())
            {
                LobbyGuideManager.Instance.OpenGuideButton(v.btnEnterLevel.gameObject, GuideEvent.ClickGotoTrainBtn,false);
            }
            else if (LobbyGuideManager.Instance.getGuideStateStep(GuideState.Training) == 3)
            {
                LobbyGuideManager.Instance.OpenGuideButton(v.btnRewardBtn.gameObject, GuideEvent.ClickEnterTrainRewardBtn,false);
            }
            else
            {
                if (LobbyGuideManager.Instance.getGuideStateStep(GuideState.Training) == 4)
                {
                    var firstChild = v.goShowChapterRewardListContent.transform.GetChild(0).Find("GetRewardItemBtn");
                    bool gotReward = firstChild.GetChild(0).GetComponent<Text>().text == getString(366);
                    if (gotReward)
                    {
                        LobbyGuideManager.Instance.OpenGuideButton(firstChild.gameObject, GuideEvent.ClickGetTrainRewardBtn,false);
                        return;
                    }
                    else
                        LobbyGuideManager.Instance.setGuideStateStep(GuideState.Training, 8);
                }

                if (LobbyGuideManager.Instance.getGuideStateStep(GuideState.Training) == 8)
                {
                    LobbyGuideManager.Instance.setGuideStateStep(GuideState.Training, 9);
                    LobbyGuideManager.Instance.OpenGuideButton(v.btnCloseRewardUIBtn.gameObject, GuideEvent.ClickGetRewardCloseBtn,false);
                }
            }
        }
    }
}
