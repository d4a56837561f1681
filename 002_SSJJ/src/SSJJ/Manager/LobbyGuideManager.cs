/*
 * Drives the lobby's step-by-step new-player guide: an overlay object, loaded lazily from an asset
 * bundle, highlights one lobby button or shows a text bubble, then advances when the player taps.
 * OpenGuideButton and OpenGuide record the current step in StateNow and lay out the overlay.
 * ScreenAction is the single tap handler: it branches on StateNow, sends a stat event, raises the
 * next "GuideEvent" through EventManager or closes the overlay. Progress that must outlive the
 * session is kept in PlayerPrefs under a per-user key. Buttons borrowed into the overlay must go
 * through MoveBackBtn before closeGuide, or closeGuide destroys them.
 */
using UnityEngine;
using UnityEngine.UI;
using SSJJ.UI;
using SSJJ.Lobby;
using System.Collections.Generic;
using System.Text;
using Loader;
using System;

namespace SSJJ.Manager {
    public class LobbyGuideManager {
        /// <summary>
        /// Eagerly created singleton; the private constructor keeps Instance the only way in.
        /// </summary>
        private static LobbyGuideManager instance = new LobbyGuideManager();
        public static LobbyGuideManager Instance
        {
            get
            {
                return LobbyGuideManager.instance;
            }
        }

        public LobbyGuideUI guideUI;
        public bool isShowPopWindow = false;


        private bool isloadingBundle = false;
        /// <summary>
        /// Current guide step; ScreenAction reads it to decide what a tap means, and several
        /// branches overwrite it.
        /// </summary>
        public GuideEvent StateNow = GuideEvent.IDLE;
        private string StateName;
        private GuideState State;
        /// <summary>
        /// Caches the PlayerPrefs key per GuideState so getGuideKey builds each string only once.
        /// </summary>
        private Dictionary<GuideState, string> keycache = new Dictionary<GuideState, string>();

        private LobbyGuideManager() { }

        private GameObject _GuideUIObj;
        /// <summary>
        /// Lazy accessor: the first read calls loadGuideUI. A destroyed Unity object compares equal
        /// to null, so a destroyed overlay is reloaded on the next read.
        /// </summary>
        private GameObject GuideUIObj
        {
            get
            {
                if (_GuideUIObj == null)
                {
                    loadGuideUI();
                }
                return _GuideUIObj;
            }
        }

        /// <summary>
        /// The button currently shown inside the overlay, either a clone or a borrowed original;
        /// null when nothing is highlighted.
        /// </summary>
        private GameObject PopButton;
        /// <summary>
        /// Saved layout of a borrowed button, written only when OpenGuideButton runs without
        /// cloning, so MoveBackBtn can put it back exactly.
        /// </summary>
        private Vector2 BtnAnchorMin;
        private Vector2 BtnAnchorMax;
        private Transform BtnParent;
        private Vector3 BtnPos;
        private Vector3 BtnScale;

        /// <summary>
        /// Destroys whatever PopButton holds, so a borrowed original must already have been
        /// detached by MoveBackBtn.
        /// </summary>
        void DestroyPopButton()
        {
            if (PopButton != null)
            {
                GameObject.Destroy(PopButton);
                PopButton = null;
            }
        }
        /// <summary>
        /// Instantiates the overlay prefab from the lobby bundle and attaches LobbyGuideUI,
        /// resolved by type name through AssemblyManager. The overlay starts inactive, and callers
        /// activate it themselves.
        /// </summary>
        void loadGuideUI()
        {
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_lobby_asset");
            GameObject prefab = bundle.LoadAsset<GameObject>("CommonGuideUI");
            _GuideUIObj = GameObject.Instantiate(prefab);
            Type guideType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.LobbyGuideUI");
            guideUI = _GuideUIObj.AddComponent(guideType) as LobbyGuideUI;
            guideUI.Scene = LobbyManager.Instance.Scene;
            _GuideUIObj.gameObject.SetActive(false);
        }

        /// <summary>
        /// Records everything MoveBackBtn restores: anchors, parent, 3D anchored position and
        /// scale.
        /// </summary>
        void SaveTranform(RectTransform rectt)
        {
            BtnAnchorMin = rectt.anchorMin;
            BtnAnchorMax = rectt.anchorMax;
            BtnParent = rectt.parent;
            BtnPos = rectt.anchoredPosition3D;
            BtnScale = rectt.localScale;
        }

        /// <summary>
        /// Returns a borrowed button to its saved parent and layout and unhooks ScreenAction.
        /// Clearing PopButton afterwards keeps a following closeGuide from destroying the original.
        /// </summary>
        void MoveBackBtn()
        {
            if (PopButton == null) return;

            RectTransform rectT = PopButton.transform as RectTransform;
            // The parent is restored before anchors and position, so the saved values apply in the
            // original parent's frame.
            rectT.SetParent(BtnParent);
            rectT.anchorMin = BtnAnchorMin;
            rectT.anchorMax = BtnAnchorMax;
            rectT.localScale = BtnScale;
            rectT.anchoredPosition3D = BtnPos;

            var button = PopButton.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.RemoveListener(ScreenAction);
            }
            PopButton = null;
        }

        /// <summary>
        /// Highlights a lobby button for one guide step. With needClone the original stays in place
        /// and a copy goes into the overlay; without it, the original is moved into the overlay
        /// after its layout is saved.
        /// </summary>
        public void OpenGuideButton(GameObject button, GuideEvent gevent, bool needClone = false)
        {
            GuideUIObj.SetActive(true);
            // Any button left from an earlier step is destroyed before the new one is taken.
            if (PopButton != null)
                GameObject.Destroy(PopButton);

            if (needClone)
            {
                PopButton = GameObject.Instantiate(button);
            }
            else
            {
                RectTransform rectTransform = button.transform as RectTransform;
                SaveTranform(rectTransform);
                PopButton = button;
            }
            // Moving the button under the overlay draws it above the dimmed guide layer; the scale
            // is reset because the new parent's scale may differ.
            PopButton.transform.SetParent(GuideUIObj.transform);
            PopButton.transform.localScale = Vector3.one;
            StateNow = gevent;
            // Each branch places the button, hides the avatar bubble, sets the hint text and the
            // highlight rectangle. Most branches then advance on a click of the highlighted
            // button; a few advance on any tap through SetScreenAction.
            if (gevent == GuideEvent.ShowLobbyMasteryBtn)//大厅天赋按钮
            {
                // Receives the original button, which is the same object as PopButton only when
                // needClone is false.
                ShowLobbyMasteryBtn(button);
            }
            else if (gevent == GuideEvent.ShowMasteryOneBtn)//第一个天赋按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.anchoredPosition3D = new Vector3(1, 122, 0);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(296, 124, 0), "点击选择想要升级的天赋", 3, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(1, 122), new Vector2(88, 124), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowMasteryStudyBtn)//学习天赋按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.anchoredPosition3D = new Vector3(440, -260, 0);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(146, -260, 0), "点击学习该天赋", 1, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(443, -260), new Vector2(156, 85), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ClickMasteryStudyBtn)//返回按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.anchoredPosition3D = new Vector3(0, 0, 0);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(330, -57, 0), "点击返回主界面", 3, AnchorPresets.TopLeft);
                guideUI.changeEffect(new Vector2(65, -37), new Vector2(130, 85), AnchorPresets.TopLeft);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowLobbyBattleBtn)//大厅战斗模式按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                // SetAnchor re-anchors to the preset and applies the two offsets, so these
                // coordinates are measured from that anchor rather than from the centre.
                rectT.SetAnchor(AnchorPresets.MiddleRight, -41, 129);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(-950, 137, 0), "进入战斗大厅，选择喜欢的模式战斗吧", 1, AnchorPresets.MiddleRight);
                guideUI.changeEffect(new Vector2(-308, 130), new Vector2(529, 126), AnchorPresets.MiddleRight);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowLobbyRaceBtn)//大厅天梯按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleRight, -305, 5);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(-850, 0, 0), "点击进入天梯联赛", 1, AnchorPresets.MiddleRight);
                guideUI.changeEffect(new Vector2(-455, 0), new Vector2(278, 126), AnchorPresets.MiddleRight);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowRaceMatchBtn)//点击天梯比赛开始按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleCenter, 460, -296);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(0, -294, 0), "点击开始匹配，进入战斗", 1, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(460, -298), new Vector2(274, 90), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowRaceResultDesc)//天梯战斗奖励说明界面
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleCenter, 569, 256);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(209, -56, 0), "恭喜完成一场评级赛，完成5场评级赛可获得段位勋章", 4, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(338, 141), new Vector2(463, 193), AnchorPresets.MiddleCenter);
                // This step highlights an explanation panel rather than a button, so any tap on
                // the overlay advances.
                guideUI.SetScreenAction(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowLobbyTrainingBtn)//显示训练场按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleCenter, 90, 83);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(-300, 84, 0), "点击进入“训练场”", 1, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(4,84), new Vector2(133, 90), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
                // Clearing the screen action leaves the button click as the only way forward.
                guideUI.SetScreenAction(null);
            }
            else if (gevent == GuideEvent.ClickGotoTrainBtn)//点击挑战按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleCenter, 307, -159);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(-40, -156, 0), "点击“挑战”进入第一关", 1, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(307, -158), new Vector2(133, 90), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ClickEnterTrainRewardBtn)//点击领取奖励按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleCenter, -85, 66);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(300, 66, 0), "点击“领取奖励”打开奖励界面", 3, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(-85, 66), new Vector2(100, 45), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ClickGetTrainRewardBtn)//点击奖励领取按钮
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleCenter, 334, 73);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(20, 66, 0), "点击“领取”获得奖励", 1, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(334, 73), new Vector2(100, 45), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
            else if (gevent == GuideEvent.ClickGetItemPanleCloseBtn)
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.BottonCenter, 0, 34);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(0, 140, 0), "点击屏幕任意位置关闭", 2, AnchorPresets.BottonCenter);
                // The highlight width follows the element's Text.preferredWidth, so this step
                // requires a Text component on PopButton.
                guideUI.changeEffect(new Vector2(0, 34), new Vector2(PopButton.GetComponent<Text>().preferredWidth, 40), AnchorPresets.BottonCenter);
                // Any tap closes, as the hint text asks.
                guideUI.SetScreenAction(ScreenAction);
            }
            else if (gevent == GuideEvent.ClickGetRewardCloseBtn)//关闭奖励界面
            {
                RectTransform rectT = PopButton.transform as RectTransform;
                rectT.SetAnchor(AnchorPresets.MiddleCenter, 428, 223);
                guideUI.closeAvatar();
                guideUI.changeText(new Vector3(155, 223, 0), "点击关闭此界面", 1, AnchorPresets.MiddleCenter);
                guideUI.changeEffect(new Vector2(428, 223), new Vector2(50, 60), AnchorPresets.MiddleCenter);
                PopButton.GetComponent<Button>().onClick.AddListener(ScreenAction);
            }
        }

        /// <summary>
        /// Text-only steps: the avatar bubble shows a message and any tap calls ScreenAction. Other
        /// events only update StateNow.
        /// </summary>
        public void OpenGuide(GuideEvent gevent)
        {
            StateNow = gevent;
            if (gevent == GuideEvent.ShowMasteryFreeGP)
            {
                GuideUIObj.SetActive(true);
                ShowText("　　天赋系统可以消耗天赋点和GP全面提升角色能力，这里是30000GP，体验一下天赋的能力吧", new Vector2(-400, 0));
                guideUI.SetScreenAction(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowRacePopText)
            {
                GuideUIObj.SetActive(true);
                ShowText("　　天梯战斗可以让您不断提升段位，和实力相当的对手对战", new Vector2(-400, 0));
                guideUI.SetScreenAction(ScreenAction);
            }
            else if (gevent == GuideEvent.ShowLobbyNewUserInfo)
            {
                GuideUIObj.SetActive(true);
                ShowText("　　你已经掌握了战斗要领，先到“训练场”中试试身手吧", new Vector2(-400, 0));
                guideUI.SetScreenAction(ScreenAction);
            }
        }

        /// <summary>
        /// One tap handler for every step. Chained steps raise the next GuideEvent; closing steps
        /// call MoveBackBtn before closeGuide so borrowed buttons survive; some steps store a
        /// progress number for Training or Race in PlayerPrefs.
        /// </summary>
        private void ScreenAction()
        {
            Debug.Log("GuideEvent" + StateNow.ToString());
            if (StateNow == GuideEvent.ShowLobbyMasteryBtn)//天赋按钮
            {
                MoveBackBtn();
                closeGuide();
                AnalyzeManager.SendStatEvent(50);
            }
            else if (StateNow == GuideEvent.ShowMasteryFreeGP)//天赋免费GP界面
            {
                AnalyzeManager.SendStatEvent(51);
                LobbyManager.Instance.masteryPoxy.getMasteryGP();
                // Swaps in the no-op handler so repeated taps do nothing. On the early return
                // below this no-op stays installed, because the final SetScreenAction(null) is
                // skipped.
                guideUI.SetScreenAction(nothing);
                if (!LobbyManager.Instance.masteryPoxy.isNowPlayer())
                {
                    closeGuide();
                    return;
                }
                EventManager.Instance.RaiseEvent("GuideEvent", GuideEvent.ShowMasteryOneBtn);
            }
            else if (StateNow == GuideEvent.ShowMasteryOneBtn)//天赋点击第一个天赋
            {
                AnalyzeManager.SendStatEvent(52);
                DestroyPopButton();
                EventManager.Instance.RaiseEvent("GuideEvent", GuideEvent.ShowMasteryStudyBtn);
            }
            else if (StateNow == GuideEvent.ShowMasteryStudyBtn)//天赋学习按钮
            {
                AnalyzeManager.SendStatEvent(53);
                EventManager.Instance.RaiseEvent("GuideEvent", GuideEvent.ClickMasteryStudyBtn);
            }
            else if (StateNow == GuideEvent.ClickMasteryStudyBtn)//天赋返回按钮
            {
                AnalyzeManager.SendStatEvent(54);
                closeGuide();
                EventManager.Instance.RaiseEvent("GuideEvent", GuideEvent.ClickBackToLobby);
                // Set after the event is raised, so the next tap takes the battle-button branch
                // whatever the event handlers left in StateNow.
                StateNow = GuideEvent.ShowLobbyBattleBtn;
            }
            else if (StateNow == GuideEvent.ShowLobbyBattleBtn)//战斗模式
            {
                StateNow = GuideEvent.IDLE;
                MoveBackBtn();
                closeGuide();
            }
            else if (StateNow == GuideEvent.ShowLobbyRaceBtn)//大厅天梯按钮
            {
                AnalyzeManager.SendStatEvent(55);
                MoveBackBtn();
                closeGuide();
            }
            else if (StateNow == GuideEvent.ShowRacePopText)//天梯引导开始
            {
                EventManager.Instance.RaiseEvent("GuideEvent", GuideEvent.ShowRaceMatchBtn);
            }
            else if (StateNow == GuideEvent.ShowRaceMatchBtn)//天梯开始匹配比赛
            {
                AnalyzeManager.SendStatEvent(56);
                setGuideStateStep(GuideState.Race, 1);
                MoveBackBtn();
                closeGuide();
            }
            else if (StateNow == GuideEvent.ShowLobbyNewUserInfo)//训练场引导开始
            {
                AnalyzeManager.SendStatEvent(13);
                EventManager.Instance.RaiseEvent("GuideEvent", GuideEvent.ShowLobbyTrainingBtn);
            }
            else if (StateNow == GuideEvent.ShowLobbyTrainingBtn)//点击训练场
            {
                AnalyzeManager.SendStatEvent(14);
                MoveBackBtn();
                closeGuide();
            }
            else if (StateNow == GuideEvent.ClickGotoTrainBtn)//点击挑战按钮
            {
                AnalyzeManager.SendStatEvent(15);
                // Only the step is stored here; the overlay stays open.
                setGuideStateStep(GuideState.Training, 2);
            }
            else if (StateNow == GuideEvent.ClickEnterTrainRewardBtn)//点击领取奖励按钮
            {                
                setGuideStateStep(GuideState.Training, 4);
                MoveBackBtn();
                closeGuide();
            }
            else if(StateNow == GuideEvent.ClickGetTrainRewardBtn)//点击奖励领取按钮
            {
                setGuideStateStep(GuideState.Training, 5);
                MoveBackBtn();
                closeGuide();
            }
            else if(StateNow == GuideEvent.ClickGetItemPanleCloseBtn)//关闭购买界面
            {
                setGuideStateStep(GuideState.Training, 8);
                MoveBackBtn();
                closeGuide();
                // After the guide closes, the new-buy confirm panel is also closed through the
                // lobby scene.
                LobbyManager.Instance.Scene.closeNewBuyConfirmPanel(false);
            }
            else if(StateNow == GuideEvent.ClickGetRewardCloseBtn)//关闭奖励界面
            {
                MoveBackBtn();
                closeGuide();
            }
            else if(StateNow == GuideEvent.ShowRaceResultDesc)//关闭天梯奖励说明界面
            {
                setGuideStateStep(GuideState.Race, 5);
                MoveBackBtn();
                closeGuide();
            }
            // Reached by every branch except the early return, so screen taps stop advancing until
            // a step installs a handler again.
            guideUI.SetScreenAction(null);
        }

        /// <summary>
        /// Switches the lobby to the activity state and calls setGotoScene(false) on the scene.
        /// </summary>
        private void GotoActivity()
        {
            LobbyManager.Instance.State = LobbyState.Activity;
            LobbyManager.Instance.Scene.setGotoScene(false);
        }

        private void nothing() { }

        /// <summary>
        /// Shows the avatar bubble with the text at pos and hides the moving hint text and button
        /// effect, so only the message is visible.
        /// </summary>
        public void ShowText(string str, Vector2 pos)
        {
            GuideUIObj.SetActive(true);
            guideUI.changeAvatar(pos, str);
            guideUI.CloseMoveText();
            guideUI.CloseButtonEffect();
        }

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Positions the given object directly and hooks its click, taking the hint from
        /// LanguageManager rather than a literal.
        /// </summary>
        private void ShowLobbyMasteryBtn(GameObject tempObj)
        {
            RectTransform battleBtntran = tempObj.transform as RectTransform;
            battleBtntran.anchoredPosition3D = new Vector3(364.8f, 40.3f, 0);
            guideUI.closeAvatar();
            guideUI.changeText(new Vector3(365, 161, 0), getStr(3557), 2, AnchorPresets.BottomLeft);
            guideUI.changeEffect(new Vector2(364, 46), new Vector2(88, 62), AnchorPresets.BottomLeft);
            tempObj.GetComponent<Button>().onClick.AddListener(ScreenAction);
        }

        /// <summary>
        /// Hides the overlay and destroys PopButton if one is still held.
        /// </summary>
        private void closeGuide()
        {
            GuideUIObj.SetActive(false);
            DestroyPopButton();
        }

        /// <summary>
        /// New-user check: level below 2 and the Training step stored as exactly 1. A user with no
        /// stored Training step reads 0 and does not qualify.
        /// </summary>
        public bool checkNewUser()
        {
            return LobbyManager.Instance.userInfo.lv < 2 && getGuideStateStep(GuideState.Training) == 1;
        }

        /// <summary>
        /// Moves Training from step 2 to 3 only; any other stored step is left unchanged.
        /// </summary>
        public void TrainingBack()
        {
            if(getGuideStateStep(GuideState.Training) == 2)
                setGuideStateStep(GuideState.Training, 3);
		}

        public bool checkMastery()
        {
			if(LobbyManager.Instance.userInfo.lv >= 5 && LobbyManager.Instance.masteryPoxy.isNowPlayer())
            {
					return true;
			}
			return false;
		}

        /// <summary>
        /// Requires level 8 or more, a rank score of exactly 100, and no Race progress (missing key
        /// or 0). For example, a level-9 player with score 100 and Race step 1 returns false.
        /// </summary>
        public bool CheckRace()
        {
            if (LobbyManager.Instance.userInfo.lv >= 8 && LobbyManager.Instance.userInfo.rankBean.rankScore == 100 && getGuideStateStep(GuideState.Race) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// A missing key yields 0, so "never started" and "stored 0" look the same.
        /// </summary>
        public int getGuideStateStep(GuideState state)
        {
            string key = getGuideKey(state);
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetInt(key);
            }
            return 0;
        }

        public void setGuideStateStep(GuideState state, int Step)
        {
            string key = getGuideKey(state);
            // Saved right away so progress survives an unexpected quit.
            PlayerPrefs.SetInt(key, Step);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Key is the enum name followed by the userId, for example Training and userId 12345 give
        /// "Training12345". It is built on first request and then reused from keycache, so it keeps
        /// the userId read at that moment.
        /// </summary>
        public string getGuideKey(GuideState state)
        {
            if (!keycache.ContainsKey(state))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(state.ToString());
                sb.Append(LobbyManager.Instance.userInfo.userId);
                keycache[state] = sb.ToString();
            }
            return keycache[state];
        }
    }
}
