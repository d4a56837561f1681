/*
 * Drives the spectator overlay during a battle. Each frame it picks the viewed player, refreshes
 * the name, HP, kill and death readouts for that player, and splits MyPlayerManager's kill list
 * into a left and a right roster. Each roster row is a TeamMateUI widget, kept across frames and
 * filled from a TeamMateInfo snapshot. CurIndex is the shared cursor into the kill list: its
 * setter wraps the value around and refreshes CurInfo, and the roster builders read CurInfo to
 * mark the selected row, so ChangeCurInfo has to run before the rosters are rebuilt. Buttons
 * toggle panel animations, the name display and the camera mode, and the ExitBattle event
 * disconnects from the server and loads another scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Manager;

namespace SSJJ.Battle
{
    public class ObserverModeUI : MonoBehaviour
    {
        public GameObject LeftTeamInfo;
        public GameObject LeftItem;//蓝队item的预制体
        public GameObject LeftTeamContent;//蓝队item父物体

        public GameObject LeftSelectItem;//左边选择框

        public Button LeftButton;//左边按钮
        public Animator LeftAnimator;

        public GameObject RightTeamInfo;
        public GameObject RightItem;//红队item的预制体
        public GameObject RightTeamContent;//红队item父物体

        public GameObject RightSelectItem;//右边选择框

        public Button RightButton;//右边按钮
        public Animator RightAnimator;

        public Button PriorOne;//上一个
        public Button LastOne;//下一个
        public Button ObserverSetting;//观战设置
        public Animator SettingAnimator;

        public Button Perspective;
        public Button HideName;//隐藏玩家名字
        public Image HideNameCheckBox;//隐藏玩家名字 CheckBox

        public GameObject CurrentObserverInfo;//当前玩家信息
        public Text PlayerName;//玩家名字
        public Image HpBloodBar;//血条
        public Text HP;//血量
        public Text MyKillNum;//击杀人数
        public Text MyDeadNum;//被击杀人数

        public Button ChangeMode; //切换视角

        /// <summary>
        /// Each click handler flips one of these flags before it picks a trigger, so after a click,
        /// true means the Show trigger was the last one sent.
        /// </summary>
        public bool leftShow = true;
        public bool rightShow = true;
        public bool SettingShow = true;

        #region 字段
        /// <summary>
        /// Scratch counter that ChooseDefaultPlayer reuses to track its position while it walks the
        /// kill list.
        /// </summary>
        private int tempCount = 0;

        /// <summary>
        /// Row widgets for each roster are kept across frames and reused by position, while the
        /// info lists below are rebuilt from scratch on every refresh.
        /// </summary>
        private List<TeamMateUI> blueList = new List<TeamMateUI>();
        private List<TeamMateUI> redList = new List<TeamMateUI>();
        private List<TeamMateInfo> blueInfoList = new List<TeamMateInfo>();
        private List<TeamMateInfo> redInfoList = new List<TeamMateInfo>();
        #endregion
        /// <summary>
        /// CurInfo is the snapshot at CurIndex and PreInfo the one before it, wrapping to the last
        /// entry; ChangeCurInfo replaces both.
        /// </summary>
        private TeamMateInfo PreInfo;
        private TeamMateInfo CurInfo;

        /// <summary>
        /// 当前观察玩家
        /// </summary>
        private int curIndex = 0;
        /// <summary>
        /// Setting a new value stores it, wraps it into the kill list's range and then refreshes
        /// CurInfo; with 5 entries, -1 becomes 4 and 5 becomes 0. Assigning the value it already
        /// holds does nothing, so no refresh happens.
        /// </summary>
        public int CurIndex
        {
            get { return curIndex; }
            set
            {
                if (curIndex != value)
                {
                    curIndex = value;
                    if (value < 0)
                    {
                        curIndex = MyPlayerManager.Instance.AllKillInfo.Count - 1;
                    }
                    if (value >= MyPlayerManager.Instance.AllKillInfo.Count)
                    {
                        curIndex = 0;
                    }
                    ChangeCurInfo();
                }
            }
        }

        private void Awake()
        {
            // The item prefabs come from the observer-mode asset bundle and replace any inspector
            // assignment only when the load returns an asset.
            AssetBundle ab = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_observermode");
            if(BattleUtility.LoadAsset(ab, "LeftItem", "") != null)
            {
                LeftItem = (BattleUtility.LoadAsset(ab, "LeftItem", "") as GameObject);
            }
            if(BattleUtility.LoadAsset(ab, "RightItem", "") != null)
            {
                RightItem = (BattleUtility.LoadAsset(ab, "RightItem", "") as GameObject);
            }

            // The remaining references are looked up by object name in the loaded scene, and each
            // button is wired to its handler here, so these names must match the scene hierarchy.
            LeftTeamInfo = Loader.ObjectUtility.FindObject("LeftTeamInfo");
            LeftTeamContent = Loader.ObjectUtility.FindObject("LeftTeamContent");
            LeftSelectItem = Loader.ObjectUtility.FindObject("LeftSelectItem");
            LeftButton = SSJJ.Utility.UIUtility.FindButton("LeftButton", OnClickLeftButton);
            LeftAnimator = LeftTeamInfo.GetComponent<Animator>();

            RightTeamInfo = Loader.ObjectUtility.FindObject("RightTeamInfo");
            RightTeamContent = Loader.ObjectUtility.FindObject("RightTeamContent");
            RightSelectItem = Loader.ObjectUtility.FindObject("RightSelectItem");
            RightButton = SSJJ.Utility.UIUtility.FindButton("RightButton", OnClickRightButton);
            RightAnimator = RightTeamInfo.GetComponent<Animator>();


            PriorOne = SSJJ.Utility.UIUtility.FindButton("PriorOne", OnClickPriorOne);
            LastOne = SSJJ.Utility.UIUtility.FindButton("LastOne", OnClickLastOne);
            ObserverSetting = SSJJ.Utility.UIUtility.FindButton("ObserverSetting", OnClickObserverSetting);
            SettingAnimator = ObserverSetting.GetComponent<Animator>();
            Perspective = SSJJ.Utility.UIUtility.FindButton("Perspective", OnClickPerspective);
            HideName = SSJJ.Utility.UIUtility.FindButton("HideName", OnClickHideName);
            HideNameCheckBox = Loader.ObjectUtility.FindComponentInChild<Image>(HideName.transform, "HideNameCheckBox");
            // The checkbox mark means names are hidden, so it is enabled when
            // BattleConfig.ShowName is false.
            HideNameCheckBox.enabled = !BattleConfig.ShowName;
            CurrentObserverInfo = Loader.ObjectUtility.FindObject("CurrentObserverInfo");
            PlayerName = Loader.ObjectUtility.FindComponentInChild<Text>(CurrentObserverInfo.transform, "PlayerName");
            HP = Loader.ObjectUtility.FindComponentInChild<Text>(CurrentObserverInfo.transform, "HP");
            MyKillNum = Loader.ObjectUtility.FindComponentInChild<Text>(CurrentObserverInfo.transform, "MyKillNum");
            MyDeadNum = Loader.ObjectUtility.FindComponentInChild<Text>(CurrentObserverInfo.transform, "MyDeadNum");
            ChangeMode = SSJJ.Utility.UIUtility.FindButton("ChangeMode", OnClickChangeMode);
        }

        public void OnEnable()
        {
            // Registers the methods tagged with GenEventable as event handlers while the component
            // is enabled; OnDisable removes them again.
            Event.EventBehavior.GenEvent(this);
        }

        public void OnDisable()
        {
            Event.EventBehavior.ClearEvent(this);
        }

        [Event.GenEventable("OnPacket_AllKillInfo")]
        public void OnPacketAllKillInfo(object args)
        {
        }

        [Event.GenEventable("ExitBattle")]
        public void OnExitBattle(object args)
        {
            // QuitBattle guards the teardown, so it runs only once even if ExitBattle arrives
            // again.
            if (!Login.LoginManager.QuitBattle)
            {
                Login.LoginManager.isInGameing = false;
                Login.LoginManager.QuitBattle = true;
                ControlManager.Instance.ControlEnabled = true;
                BattleGameManager.Instance.Server.Disconnect();
                BattleScene.ClearCache();

                // Test logins go back to the Map scene with the login bundles; other logins load
                // the Lobby with the lobby bundles.
                if (Login.LoginManager.IsTestLogin)
                    StartCoroutine(Loader.SceneManager.LoadingToScene("Map", Scene.SceneResource.LoginSceneBundleList, this, "Loading"));
                else
                    StartCoroutine(Loader.SceneManager.LoadingToScene("Lobby", Scene.SceneResource.LobbySceneBundleList, this, "Loading"));
            }
        }

        /// <summary>
        /// Order matters here: the default player is chosen and CurInfo refreshed before the
        /// readouts and the rosters read CurInfo.
        /// </summary>
        public void Update()
        {
            ChooseDefaultPlayer();
            ChangeCurInfo();
            ShowCurInfo();
            OnTeamInfoChange();
        }

        /// <summary>
        /// While the local entity exists, this sets CurIndex to the position of that entity's entry
        /// in the kill list. If the Id appears more than once, the last match wins; with no match
        /// the index stays unchanged. Because Update calls this every frame, the cursor returns to
        /// the local player on each frame the entity is present.
        /// </summary>
        private void ChooseDefaultPlayer()
        {
            if (MyPlayerManager.Instance.MyEntity != null)
            {
                tempCount = 0;
                foreach (var item in MyPlayerManager.Instance.AllKillInfo)
                {
                    if (item.Id == MyPlayerManager.Instance.MyEntity.ID)
                    {
                        CurIndex = tempCount;
                    }
                    tempCount++;
                }
            }
        }

        #region UI响应
        /// <summary>
        /// 左侧隐藏及显示
        /// </summary>
        private void OnClickLeftButton()
        {
            leftShow = !leftShow;
            if(leftShow)
            {
                LeftAnimator.SetTrigger("ShowLeft");
            }
            else
            {
                LeftAnimator.SetTrigger("HideLeft");
            }
        }

        /// <summary>
        /// 右侧隐藏及显示
        /// </summary>
        private void OnClickRightButton()
        {
            rightShow = !rightShow;
            if (rightShow)
            {
                RightAnimator.SetTrigger("ShowRight");
            }
            else
            {
                RightAnimator.SetTrigger("HideRight");
            }
        }

        /// <summary>
        /// 当前观察目标上一个
        /// </summary>
        private void OnClickPriorOne()
        {
            // The CurIndex setter wraps the index and refreshes CurInfo before the selection is
            // sent, so the ID passed belongs to the newly chosen player; stepping back from 0 with
            // 4 entries lands on 3.
            CurIndex--;
            BattleGameManager.Instance.SelectPlayerID(CurInfo.ID);
        }

        /// <summary>
        /// 当前观察目标下一个
        /// </summary>
        private void OnClickLastOne()
        {
            // Stepping past the last entry wraps to 0 through the CurIndex setter, and CurInfo is
            // already updated when SelectPlayerID reads it.
            CurIndex++;
            BattleGameManager.Instance.SelectPlayerID(CurInfo.ID);
        }

        /// <summary>
        /// 设置图片处于显示还是隐藏状态
        /// </summary>
        private void OnClickObserverSetting()
        {
            SettingShow = !SettingShow;
            if (SettingShow)
            {
                SettingAnimator.SetTrigger("ShowSetting");
            }
            else
            {
                SettingAnimator.SetTrigger("HideSetting");
            }
        }

        /// <summary>
        /// 切换人称
        /// </summary>
        private void OnClickPerspective()
        {
            
        }

        /// <summary>
        /// 是否显示Name
        /// </summary>
        private void OnClickHideName()
        {
            // Flips the global name setting and keeps the checkbox in step with it.
            BattleConfig.ShowName = !BattleConfig.ShowName;
            HideNameCheckBox.enabled = !BattleConfig.ShowName;
        }

        /// <summary>
        /// 切换视角
        /// </summary>
        private void OnClickChangeMode()
        {
            // Toggles between mode 1 and mode 2; any value other than 1 switches to 1.
            if (ClientEntityManager.Instance.observerMode == 1)
            {
                //切换至任意视角
                ClientEntityManager.Instance.observerMode = 2;
            }
            else
            {
                //切换至第一人称
                ClientEntityManager.Instance.observerMode = 1;
            }
        }
        #endregion

        #region 界面显示
        /// <summary>
        /// 蓝队顺序父物体VerticalLayoutGroup，设置SpaceAfter为-10像素，两个Item间会重合10像素
        /// </summary>
        public void ShowBlueTeamInfo()
        {
            // Rows are reused by position. An info entry beyond the current row count instantiates
            // a new LeftItem under LeftTeamContent; any other entry only refreshes the existing
            // row. Each row is marked selected when its ID equals CurInfo.ID.
            int num = 0;
            foreach (var info in blueInfoList)
            {
                if (blueList.Count <= num)
                {
                    GameObject go = Object.Instantiate(LeftItem);
                    go.transform.SetParent(LeftTeamContent.transform);
                    // Scale and depth are reset after parenting so the new row sits flat at unit
                    // scale inside the UI content.
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
                    TeamMateUI item = new TeamMateUI(go.transform);
                    item.OnTeamInfoChange(info, this, CurInfo.ID == info.ID);
                    blueList.Add(item);
                }
                else
                {
                    if (blueList.Count > num)
                    {
                        blueList[num].OnTeamInfoChange(info, this, CurInfo.ID == info.ID);
                    }
                }
                num++;
            }
            //如果队伍人数少了，则删除多余的
            if (blueList.Count > blueInfoList.Count)
            {
                int listNum = blueList.Count;
                for (int i = Mathf.Max(0, blueInfoList.Count - 1); i < listNum; i++)
                {
                    if (blueList.Count > i)
                    {
                        blueList[i].Clear();
                        blueList.RemoveAt(i);
                    }
                }
            }
            // The content height is 69 units per row, so 5 rows give 345.
            LeftTeamContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, blueList.Count * 69);
        }
        /// <summary>
        /// 红队顺序父物体VerticalLayoutGroup，设置SpaceAfter为23像素，两个Item间会重合10像素
        /// </summary>
        public void ShowRedTeamInfo()
        {
            // Uses the same reuse-by-position scheme as the blue roster, with RightItem rows under
            // RightTeamContent.
            int num = 0;
            foreach (var info in redInfoList)
            {
                if (redList.Count <= num)
                {
                    GameObject go = Object.Instantiate(RightItem);
                    go.transform.SetParent(RightTeamContent.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
                    TeamMateUI item = new TeamMateUI(go.transform);
                    item.OnTeamInfoChange(info, this, CurInfo.ID == info.ID);
                    redList.Add(item);
                }
                else
                {
                    if (redList.Count > num)
                    {
                        redList[num].OnTeamInfoChange(info, this, CurInfo.ID == info.ID);
                    }
                }
                num++;
            }
            if (redList.Count > redInfoList.Count)
            {
                int listNum = redList.Count;
                for (int i = Mathf.Max(0, redInfoList.Count - 1); i < listNum; i++)
                {
                    if (redList.Count > i)
                    {
                        redList[i].Clear();
                        redList.RemoveAt(i);
                    }
                }
            }
            RightTeamContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, redList.Count * 69);
        }

        /// <summary>
        /// 展示当前观察者信息
        /// </summary>
        private void ShowCurInfo()
        {
            // Nothing is written until ChangeCurInfo has produced a snapshot; the values come from
            // the TeamMateInfo rebuilt on each refresh.
            if (CurInfo != null)
            {
                PlayerName.text = CurInfo.Name;
                HP.text = "HP:" + CurInfo.HP;
                MyKillNum.text = "击杀:" + CurInfo.KillNum;
                MyDeadNum.text = "死亡:" + CurInfo.DeadNum;
            }
        }
        /// <summary>
        /// 当前杀敌信息改变，序号自增
        /// </summary>
        private void OnTeamInfoChange()
        {
            // Both info lists are rebuilt from the kill list on every frame. In personal race
            // types the first 8 entries go left and the rest go right, so 11 players split into 8
            // and 3; otherwise team 1 goes left and every other team value goes right.
            blueInfoList.Clear();
            redInfoList.Clear();
            foreach (var data in MyPlayerManager.Instance.AllKillInfo)
            {
                if (Rule.isPersonal(BattleGameManager.Instance.RaceType))
                {
                    if (blueInfoList.Count < 8)
                    {
                        blueInfoList.Add(new TeamMateInfo(data));
                    }
                    else
                    {
                        redInfoList.Add(new TeamMateInfo(data));
                    }
                }
                else
                {
                    if (data.Team == 1)
                    {
                        blueInfoList.Add(new TeamMateInfo(data));
                    }
                    else
                    {
                        redInfoList.Add(new TeamMateInfo(data));
                    }
                }
            }
            // Refreshing the rows reads CurInfo.ID, so this relies on ChangeCurInfo having already
            // run in the same Update.
            ShowBlueTeamInfo();
            ShowRedTeamInfo();
        }

        /// <summary>
        /// 改变观察者当前玩家
        /// </summary>
        private void ChangeCurInfo()
        {
            // Acts only when CurIndex is a valid position; otherwise the earlier snapshots stay in
            // place. PreInfo takes the entry before CurIndex and wraps from 0 to the last one, so
            // index 0 with 4 entries gives 3.
            if (CurIndex >= 0 && MyPlayerManager.Instance.AllKillInfo.Count > CurIndex)
            {
                int a = CurIndex - 1;
                if (a < 0)
                {
                    a = MyPlayerManager.Instance.AllKillInfo.Count - 1;
                }
                // New TeamMateInfo objects are built on each call, so HP and weapon are read again
                // from the third-person player.
                CurInfo = new TeamMateInfo(MyPlayerManager.Instance.AllKillInfo[CurIndex]);
                PreInfo = new TeamMateInfo(MyPlayerManager.Instance.AllKillInfo[a]);
            }
        }
        #endregion
    }

    /// <summary>
    /// 观察者面板队友显示
    /// </summary>
    public class TeamMateUI
    {
        public Transform Root;
        public Text NameText;
        public Text HPText;
        public Text KillText;
        public Image WeaponIcon;
        public Image SelectImg;
        public TeamMateInfo Info;

        /// <summary>
        /// 为观察者按钮子物体设置引用
        /// </summary>
        public TeamMateUI(Transform root)
        {
            Root = root;
            NameText = Loader.ObjectUtility.FindComponentInChild<Text>(root, "Name");
            HPText = Loader.ObjectUtility.FindComponentInChild<Text>(root, "HP");
            KillText = Loader.ObjectUtility.FindComponentInChild<Text>(root, "Kill");
            WeaponIcon = Loader.ObjectUtility.FindComponentInChild<Image>(root, "WeaponIcon");
            SelectImg = Loader.ObjectUtility.FindComponentInChild<Image>(root, "SelectImg");
            SelectImg.enabled = false;
        }

        /// <summary>
        /// Writes the info into the row texts and loads the weapon icon from a bundle path built
        /// from the weapon name. The icon is hidden when no sprite loads, and the highlight follows
        /// isSel.
        /// </summary>
        public void OnTeamInfoChange(TeamMateInfo info, MonoBehaviour script, bool isSel)
        {
            Info = info;
            NameText.text = Info.Name;
            HPText.text = "HP:" + Info.HP;
            KillText.text = "击杀:" + Info.KillNum;
            Sprite sp = BattleUtility.LoadAsset < Sprite >("Weapons/weapon_" + Info.Weapon, "icon_" + Info.Weapon);
            if (sp) {
                WeaponIcon.sprite = sp;
                WeaponIcon.enabled = true;
            }
            else {
                WeaponIcon.enabled = false;
            }
            SelectImg.enabled = isSel;
        }

        /// <summary>
        /// Destroys the row's whole game object; the roster code also removes the widget from its
        /// list.
        /// </summary>
        public void Clear()
        {
            Object.Destroy(Root.gameObject);
        }
    }

    public class TeamMateInfo
    {
        public int ID;
        public string Name;
        public int HP;
        public int KillNum;
        public int DeadNum;
        public string Weapon;

        /// <summary>
        /// 存储基本信息
        /// </summary>
        public TeamMateInfo(SSJJ.Data.OneKillInfoData data)
        {
            SSJJ.Render.ThirdPerson thirdPerson = ThirdPlayerManager.Instance.getThirdPlayer(data.Id);
            if (thirdPerson == null)
            {
                return;
            }
            SSJJ.Model.Entity.PlayerEntity playerEntity = thirdPerson.entity;

            ID = data.Id;
            Name = data.PlayerName;
            HP = playerEntity.HP;
            KillNum = data.KillNum;
            DeadNum = data.BeKillNum;
            Weapon = playerEntity.CurrentWeaponName;
        }
    }
}
