/*
 * Runs the in-battle menu panel: a scoreboard tab, a game-settings tab and a key-settings tab,
 * plus quit, close and restart buttons. Awake finds every widget by name, opens the score canvas
 * and deactivates the panel. EventBehavior.GenEvent and ClearEvent bracket the panel's life,
 * around the methods tagged GenEventable. The "OnSettingButton" event shows the panel and draws
 * the score tab. When PveCharacterController.instance is set, tabs are switched by toggling
 * canvases and the panel is hidden with SetActive; otherwise Animator triggers do both. Scores
 * come from MyPlayerManager.AllKillInfo, at most 16 rows, in either a single ranked list or a
 * two-team layout chosen by race type.
 */
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Pve;
using SSJJ.Utility;
using SSJJ.Data;
using System;

namespace SSJJ.Battle
{
    public class ScoreSettingUI : MonoBehaviour
    {
        /// <summary>
        /// Static visibility flag shared by every instance. It is set true only by OnSettingButton,
        /// and set false by ScoreSettingUI_Hide and BeKill.
        /// </summary>
        public static bool IsShow = false;
        Animator anim;
        /// <summary>
        /// Row slots named ScoreGroup0..15. drawScores uses slots 0-7 for team 1 and slots from 8
        /// up for any other team.
        /// </summary>
        GameObject[] scoreGroups = new GameObject[16];
        /// <summary>
        /// Row slots named BIOScoreGroup0..15, filled one per entry in sorted order for the
        /// single-list modes.
        /// </summary>
        GameObject[] bioScoreGroups = new GameObject[16];
        Text messageText;
        Text messageText1;
        Button scoreButton;
        Button gameSettingButton;
        Button keySettingButton;
        Button quitButton;
        Button closeButton;
        Button ReStartButton;
        public Text ScoreRecord1;
        public Text ScoreRecord2;
        GameObject bioScrollRect;
        Text modeImage;

        /// <summary>
        /// Colours are written as 0-255 channel values divided by 255. The highlight colour marks
        /// the local player's row, and the BIO colour is used for other rows in bio mode.
        /// </summary>
        Color highlightTextColor = new Color(255 / 255f, 197 / 255f, 42 / 255f);
        Color normalTextColor = new Color(240 / 255f, 193 / 255f, 186 / 255f);
        Color normalBIOTextColor = new Color(129 / 255f, 199 / 255f, 121 / 255f);

        public GameObject Mask;

        public GameObject ScoreCanvas;
        public GameObject GameSettingCanvas;
        public GameObject ButtonSettingCanvas;

        public Text KillNumText;
        public Text HitHeadCountText;
        public Text HitTargetRateText;
        public Text HitHeadRateText;
        public Text TotalScoreText;

        /// <summary>
        /// InitUI runs first so the statistics texts are found along with everything else. All
        /// lookups and the initial tab selection happen before the panel is deactivated at the end.
        /// </summary>
        public void Awake()
        {
            InitUI();
            bioScrollRect = ObjectUtility.FindObject("ScoroBIORect");
            scoreButton = UIUtility.FindButton("ScoreButton", onScoreButton);
            setButtonEffect(scoreButton);
            gameSettingButton = UIUtility.FindButton("GameSettingButton", onGameSettingButton);
            keySettingButton = UIUtility.FindButton("KeySettingButton", onKeySettingButton);
            quitButton = UIUtility.FindButton("QuitButton", onQuitButton);
            closeButton = UIUtility.FindButton("CloseButton", onCloseButton);
            // The restart button is found without a callback, and its listener is added only if
            // the button exists, so layouts without it still load.
            ReStartButton = UIUtility.FindButton("ReStartButton",null);
            if (ReStartButton != null)
            {
                ReStartButton.onClick.AddListener(onReStartButton);
            }
            ScoreRecord1 = UIUtility.FindText("ScoreRecord1");
            ScoreRecord2 = UIUtility.FindText("ScoreRecord2");
            modeImage = UIUtility.FindText("ModeImage");

            // Mask is searched under this object's own transform rather than globally, and starts
            // hidden.
            Mask = ObjectUtility.FindObjectInChild(transform, "Mask");
            Mask.SetActive(false);

            messageText = ObjectUtility.FindComponent<Text>("messageText");
            messageText1 = ObjectUtility.FindComponent<Text>("messageText1");

            for(int i=0;i<16;i++)
            {
                scoreGroups[i] = ObjectUtility.FindObject("ScoreGroup" + i);
                bioScoreGroups[i] = ObjectUtility.FindObject("BIOScoreGroup" + i);
            }

            anim = GetComponent<Animator>();

            ScoreCanvas = ObjectUtility.FindObject("ScoreCommonCanvas");
            GameSettingCanvas = ObjectUtility.FindObject("GameSettingCanvas");
            ButtonSettingCanvas = ObjectUtility.FindObject("ButtonSettingCanvas");
            // Sets the score canvas active and the other two inactive, so the panel opens on the
            // scoreboard.
            OnScoreButtonClick();

            gameObject.SetActive(false);

            EventBehavior.GenEvent(this);
        }

        public void OnDestroy()
        { 
            EventBehavior.ClearEvent(this);
        }

        public void Start()
        {
        }

        /// <summary>
        /// Each of these three helpers activates one canvas and deactivates the other two. They are
        /// only reached on the PVE path, where canvases are switched directly instead of through
        /// the Animator.
        /// </summary>
        private void OnGameSettingButtonClick()
        {
            GameSettingCanvas.SetActive(true);
            ScoreCanvas.SetActive(false);
            ButtonSettingCanvas.SetActive(false);
        }

        private void OnKeySettingButtonClick()
        {
            ButtonSettingCanvas.SetActive(true);
            GameSettingCanvas.SetActive(false);
            ScoreCanvas.SetActive(false);
        }

        private void OnScoreButtonClick()
        {
            ScoreCanvas.SetActive(true);
            GameSettingCanvas.SetActive(false);
            ButtonSettingCanvas.SetActive(false);
        }

        /// <summary>
        /// Styles the selected tab's label: max text size 40, top-centred, white. resetButtonEffect
        /// restores size 35, centred, light grey (214/212/212).
        /// </summary>
        private void setButtonEffect(Button btn)
        {
            btn.GetComponentInChildren<Text>().resizeTextMaxSize = 40;
            btn.GetComponentInChildren<Text>().alignment = TextAnchor.UpperCenter;
            btn.GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 1f);
        }

        private void resetButtonEffect(Button btn)
        {
            btn.GetComponentInChildren<Text>().resizeTextMaxSize = 35;
            btn.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
            btn.GetComponentInChildren<Text>().color = new Color(214f / 255f, 212f / 255f, 212f / 255f, 1f);
        }

        /// <summary>
        /// Draws the score tab by one of three paths. In PVE it shows the score canvas and fills
        /// the statistics texts. In the newbie scene with RaceType -1 it opens key settings
        /// instead. Otherwise it picks the list or team layout by race type, then draws rows, mode
        /// label and column headers.
        /// </summary>
        private void onScoreButton()
        {
            int type = Manager.BattleGameManager.Instance.RaceType;
            setButtonEffect(scoreButton);
            resetButtonEffect(gameSettingButton);
            resetButtonEffect(keySettingButton);
            if (PveCharacterController.instance != null)
            {
                OnScoreButtonClick();
                UpdateText();
                modeImage.text = LanguageManager.GetString(3787);
            }
            else if (NewBieScene.instance != null && type == -1)
            {
                onKeySettingButton();
            }
            else
            {
                // The same five rule checks appear in drawScores, and both must stay in sync so
                // the triggered layout matches the row array being filled.
                if (Rule.isBioMode(Manager.BattleGameManager.Instance.RaceType) || Rule.isPersonal(Manager.BattleGameManager.Instance.RaceType) || Rule.isPve(Manager.BattleGameManager.Instance.RaceType) || Rule.isGunKingMode(Manager.BattleGameManager.Instance.RaceType) || Rule.isRobChickenRule(Manager.BattleGameManager.Instance.RaceType))
                {
                    anim.SetTrigger("ScoreBIO");
                    int myIndex = 0;
                    if (Manager.MyPlayerManager.Instance.AllKillInfo != null)
                    {
                        for (int i = 0; i < 16 && i < Manager.MyPlayerManager.Instance.AllKillInfo.Count; i++)
                        {
                            OneKillInfoData data = Manager.MyPlayerManager.Instance.AllKillInfo[i];
                            if (Manager.SnapshotManager.Instance.NowSnapshot != null && data.Id == Manager.SnapshotManager.Instance.NowSnapshot.Self)
                                myIndex = i;
                        }
                    }

                    // The single-list scroll area is put back at y = -236 every time the tab is
                    // opened.
                    bioScrollRect.transform.localPosition = new Vector3(0f, -236, 0f);
                }
                else
                {
                    // Both record headers get the same localized string. Bounty mode and mech mode
                    // each have their own string, and other team modes share a default.
                    if (Rule.IsBountyMode(Manager.BattleGameManager.Instance.RaceType))
                        ScoreRecord1.text = ScoreRecord2.text = LanguageManager.GetString(2403);
                    else if (Rule.isMechRule(Manager.BattleGameManager.Instance.RaceType))
                        ScoreRecord1.text = ScoreRecord2.text = LanguageManager.GetString(2740);
                    else
                        ScoreRecord1.text = ScoreRecord2.text = LanguageManager.GetString(18);

                    anim.SetTrigger("Score");
                }
                // drawScores can return early when the kill list has not changed, leaving previous
                // rows in place, but the mode label and headers are still rewritten.
                drawScores();
                drawRaceType();
                SetMessageText();
            }
        }

        /// <summary>
        /// The object is activated before the score tab is drawn, and player control stays disabled
        /// until onCloseButton or BeKill turns it back on.
        /// </summary>
        private void onSettingButton()
        {
            gameObject.SetActive(true);
            onScoreButton();
            ControlManager.Instance.ControlEnabled = false;
        }

        private void onGameSettingButton()
        {
            setButtonEffect(gameSettingButton);
            resetButtonEffect(scoreButton);
            resetButtonEffect(keySettingButton);
            if (PveCharacterController.instance != null)
            {
                OnGameSettingButtonClick();
            }
            else if (NewBieScene.instance == null)
                anim.SetTrigger("GameSetting");
            else
                anim.SetTrigger("GameSettingNewbie");

            // Raised on every game-settings click regardless of mode.
            EventManager.Instance.RaiseEvent("refreshBattleConfig", null);
        }

        /// <summary>
        /// Mirrors onGameSettingButton with key-settings triggers, and raises its own event after
        /// the switch.
        /// </summary>
        private void onKeySettingButton()
        {
            setButtonEffect(keySettingButton);
            resetButtonEffect(gameSettingButton);
            resetButtonEffect(scoreButton);

            if (PveCharacterController.instance != null)
            {
                OnKeySettingButtonClick();
            }
            else if (NewBieScene.instance == null)
                anim.SetTrigger("ButtonSetting");
            else
                anim.SetTrigger("ButtonSettingNewbie");
            EventManager.Instance.RaiseEvent("ScoreSettingUI_ShowButtonSetting", null);
        }

        /// <summary>
        /// Sends exactly one mode-specific statistic (37 for PVE, 35 for robot mode, 36 otherwise),
        /// then always 34. PVE additionally quits through PveManager before ExitBattle is raised
        /// for every mode.
        /// </summary>
        private void onQuitButton()
        {
            if (Rule.isPve(Manager.BattleGameManager.Instance.RaceType))
                AnalyzeManager.SendStatEvent(37);
            else if (Rule.IsRobotMode(Manager.BattleGameManager.Instance.RaceType))
                AnalyzeManager.SendStatEvent(35);
            else
                AnalyzeManager.SendStatEvent(36);
            AnalyzeManager.SendStatEvent(34);
            if (PveCharacterController.instance != null)
            {
                PveManager.Ins.QuitGame();
            }
            
            EventManager.Instance.RaiseEvent("ExitBattle", null);
        }


        private void onCloseButton()
        {
            // The small-map button event is only raised when RunTimeAvg30_FPS equals 26 and the
            // battle has a small map.
            if (BattleSceneUI.RunTimeAvg30_FPS == 26 && BattleScene.hasSmallMap())
                EventManager.Instance.RaiseEvent("ShowButtonSmallMap", null);

            // Control is re-enabled before hiding, matching the disable in onSettingButton.
            ControlManager.Instance.ControlEnabled = true;

            if (PveCharacterController.instance != null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                anim.SetTrigger("Hide");
            }
        }

        /// <summary>
        /// Only acts in PVE: the running game is ended first (with true), then restarted. In other
        /// modes the click does nothing.
        /// </summary>
        public void onReStartButton()
        {
            if (PveCharacterController.instance != null)
            {
                PveManager.EndPVEGame(true);

                PveManager.Ins.RestartGame();
            }
        }

        /// <summary>
        /// Event entry point for showing the panel; args is not read.
        /// </summary>
        [GenEventable("OnSettingButton")]
        public void OnSettingButton(object args)
        {
            IsShow = true;
            onSettingButton();
        }

        /// <summary>
        /// Bound to both "ScoreSettingUI_Hide" and "EndPVEGame". It hides with SetActive in PVE or
        /// the "Hide" trigger elsewhere.
        /// </summary>
        [GenEventable("ScoreSettingUI_Hide", "EndPVEGame")]
        public void ScoreSettingUI_Hide()
        {
            IsShow = false;
            if (PveCharacterController.instance != null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                anim.SetTrigger("Hide");
            }
        }

        /// <summary>
        /// On the local player's death the panel is hidden through the Animator even in PVE, and
        /// control is restored.
        /// </summary>
        [GenEventable("BeKill")]
        public void BeKill(object args)
        {
            anim.SetTrigger("Hide");
            IsShow = false;
            ControlManager.Instance.ControlEnabled = true;
        }

        /// <summary>
        /// Maps RaceType to a localized mode label. RaceType 5 depends on SubRaceType: 9 gives
        /// string 1749, any other value gives 1539. 1001 and 1002 share one label. A type not
        /// listed leaves the label empty.
        /// </summary>
        private void drawRaceType()
        {
            String str = "";
            switch (Manager.BattleGameManager.Instance.RaceType)
            {
                case 3:
                    {
                        str = LanguageManager.GetString(2066);
                        break;
                    }
                case 4:
                    {
                        str = LanguageManager.GetString(1537);
                        break;
                    }
                case 11:
                    {
                        str = LanguageManager.GetString(1745);
                        break;
                    }
                case 12:
                    {
                        str = LanguageManager.GetString(129);
                        break;
                    }
                case 15:
                    {
                        str = LanguageManager.GetString(128);
                        break;
                    }
                case 19:
                    {
                        str = LanguageManager.GetString(2067);
                        break;
                    }
                case 5:
                    {
                        if(Manager.BattleGameManager.Instance.SubRaceType == 9)
                            str = LanguageManager.GetString(1749); 
                        else
                            str = LanguageManager.GetString(1539);
                        break;
                    }
                case 6:
                    {
                        str = LanguageManager.GetString(89);
                        break;
                    }
                case 14:
                    {
                        str = LanguageManager.GetString(127);
                        break;
                    }
                case 2:
                    {
                        str = LanguageManager.GetString(86);
                        break;
                    }
                case 13:
                    {
                        str = LanguageManager.GetString(2069);
                        break;
                    }
                case 23:
                    {
                        str = LanguageManager.GetString(134);
                        break;
                    }
                case 8:
                    {
                        str = LanguageManager.GetString(1738);
                        break;
                    }
                case 10:
                    {
                        str = LanguageManager.GetString(130);
                        break;
                    }
                case 2003:
                    {
                        str = LanguageManager.GetString(131);
                        break;
                    }
                case 1001:
                case 1002:
                    {
                        str = LanguageManager.GetString(391);
                        break;
                    }
                case 26:
                    {
                        str = LanguageManager.GetString(2296);
                        break;
                    }
                case 27:
                    {
                        str = LanguageManager.GetString(2294);
                        break;
                    }
                case 29:
                    {
                        str = LanguageManager.GetString(2676);
                        break;
                    }
                case 36:
                    {
                        str = LanguageManager.GetString(3325);
                        break;
                    }
                case 35:
                    {
                        str = LanguageManager.GetString(3326);
                        break;
                    }
                case 34:
                    {
                        str = LanguageManager.GetString(3547);
                        break;
                    }
            }
            modeImage.text = str;
        }

        /// <summary>
        /// Fills one scoreboard row with rank colour, name, optional country flag, two stat
        /// columns, career badge, honour icons and the self highlight.
        /// </summary>
        private void drawScore(GameObject group, OneKillInfoData data)
        {
            // Assumes NowSnapshot is set. Self is compared with the entry's Id to decide
            // highlighting.
            bool myself = Manager.SnapshotManager.Instance.NowSnapshot.Self == data.Id;

            group.SetActive(true);

            Text rank = group.transform.FindChild("RankText").GetComponent<Text>();

            Transform nameTextTrans = group.transform.FindChild("NameText");
            Text name = nameTextTrans.FindChild("Name_Text").GetComponent<Text>();
            Image countryFlag = nameTextTrans.FindChild("Name_Image").GetComponent<Image>();

            // Splitting on '[' and ']' turns "[XX]Bob" into ["", "XX", "Bob"]. When the tag XX is
            // in COUNTRY_LOGIN, the row shows "Bob" with sprite countryIcon_XX. A name without
            // brackets splits into one part and is shown whole with the flag hidden.
            string[] s_text = data.PlayerName.Split(new char[] {'[', ']'});
            if (s_text.Length > 2)
            {
                bool b_logined = false;
                for (int i = 0; i < Constant.COUNTRY_LOGIN.Length; i++)
                {
                    if (Constant.COUNTRY_LOGIN[i] == s_text[1])
                        b_logined = true;
                }
                if (b_logined)
                {
                    name.text = s_text[2];
                    countryFlag.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "countryIcon_" + s_text[1], null);
                    countryFlag.gameObject.SetActive(true);
                }
                else
                {
                    name.text = data.PlayerName;
                    countryFlag.gameObject.SetActive(false);
                }
            }
            else
            {
                name.text = data.PlayerName;
                countryFlag.gameObject.SetActive(false);
            }


            Text killBeKill = group.transform.FindChild("KDText").GetComponent<Text>();
            // Bio mode shows deaths only. Chicken-grab mode shows the chicken-section count for
            // the player's CharacterID. Other modes show kills/deaths, e.g. "5/2".
            if (Rule.isBioMode(Manager.BattleGameManager.Instance.RaceType))
                killBeKill.text = data.BeKillNum.ToString();              
            else if (Rule.isRobChickenRule(Manager.BattleGameManager.Instance.RaceType))
            {
                Model.Entity.PlayerEntity player = Manager.SnapshotManager.Instance.NowSnapshot.Entities[data.Id] as Model.Entity.PlayerEntity;
                killBeKill.text = Manager.BattleGameManager.Instance.PlayerInfoList.getChickenSectionNum(player.CharacterID).ToString();
            }
            else
                killBeKill.text = data.KillNum.ToString() + "/" + data.BeKillNum.ToString();

            Text score = group.transform.FindChild("ScoreText").GetComponent<Text>();
            // In bounty mode money is shown only for the local player's teammates, and opponents
            // get a blank. In chicken-grab mode this column holds kills/deaths, matching the
            // headers set in SetMessageText.
            if (Rule.IsBountyMode(Manager.BattleGameManager.Instance.RaceType))
            {
                //新赏金相关
                if (data.Team == SSJJ.Manager.MyPlayerManager.Instance.MyEntity.Team)
                {
                    score.text = data.AllMoney.ToString();
                }
                else
                {
                    score.text = "";
                }
            }
            else if (Rule.isRobChickenRule(Manager.BattleGameManager.Instance.RaceType))
            {
                score.text = data.KillNum.ToString() + "/" + data.BeKillNum.ToString();
            }
            else
            {
                score.text = data.Score.ToString();
            }

            // All four texts share one colour: highlight for self, otherwise the BIO or normal
            // colour by mode.
            if (myself)
            {
                rank.color = highlightTextColor;
                name.color = highlightTextColor;
                killBeKill.color = highlightTextColor;
                score.color = highlightTextColor;
            }
            else
            {
                if (Rule.isBioMode(Manager.BattleGameManager.Instance.RaceType))
                {
                    rank.color = normalBIOTextColor;
                    name.color = normalBIOTextColor;
                    killBeKill.color = normalBIOTextColor;
                    score.color = normalBIOTextColor;
                }
                else
                {
                    rank.color = normalTextColor;
                    name.color = normalTextColor;
                    killBeKill.color = normalTextColor;
                    score.color = normalTextColor;
                }
            }

            // The Doun and Empress branches attach styled text without changing the sprite. Hero
            // also shows the "dead" sprite, with the Image enabled only while dead, and keeps the
            // object active either way. Other dead players get the dead sprite with red styled
            // text. Everyone else has the badge hidden.
            Image career = group.transform.FindChild("CareerImage").GetComponent<Image>();
            if (Model.PlayerCareerConstant.isDoun(data.Career))
            {
                career.gameObject.SetActive(true);
                career.gameObject.AddText(new TextAttribute(22, 157, FontStyle.BoldAndItalic, new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#cdf9ce"), GameObjectExt.ConvetFromHtml(default(Color), "#298539")), new OutLineAttr(Color.black, 2f) }));
            }
            else if (Model.PlayerCareerConstant.isEmpress(data.Career) )
            {
                career.gameObject.SetActive(true);
                career.gameObject.AddText(new TextAttribute(26, 154, FontStyle.BoldAndItalic, new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#e7f84c"), GameObjectExt.ConvetFromHtml(default(Color), "#33790d")), new OutLineAttr(Color.black, 2f) })); 
            }
            else if (Model.PlayerCareerConstant.isHero(data.Career))
            {
                career.gameObject.AddText(new TextAttribute(22, 145, new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#f3fe1f"), GameObjectExt.ConvetFromHtml(default(Color), "#ee7600")), new OutLineAttr(Color.black, 2f) }));

                if (data.IsDead)
                {
                    career.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "dead", null);    
                    career.enabled = true;
                }
                else
                {
                    career.enabled = false;
                }
                career.gameObject.SetActive(true);
            }
            else if (data.IsDead)
            {
                career.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset", "dead", null);
                career.gameObject.AddText(new TextAttribute(22, 25, new BaseAttribute[] { new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#f46060"), GameObjectExt.ConvetFromHtml(default(Color), "#cf1a1a")), new OutLineAttr(Color.black, 1f) }));
                career.gameObject.SetActive(true);
            }
            else
                career.gameObject.SetActive(false);

            Image deputyTag1 = group.transform.FindChild("Ace_1").GetComponent<Image>();
            Image deputyTag2 = group.transform.FindChild("Ace_2").GetComponent<Image>();
            Image deputyTag3 = group.transform.FindChild("Ace_3").GetComponent<Image>();

            // The honour icon name is derived from the player-info list via the character ID
            // looked up from the entry's Id, then drawn across the three Ace images.
            PlayerInfoListModel viplisttool = BattleGameManager.Instance.PlayerInfoList;
            long cid = viplisttool.getCidFromId(data.Id);
            string honorIconName = BattleUtility.GetPlayerHornorIcon(viplisttool, cid, data);
            BattleUtility.DrawHornorIcons(new Image[] { deputyTag1, deputyTag2, deputyTag3 }, honorIconName);

            if (myself)
                group.transform.FindChild("HighlightImage").gameObject.SetActive(true);
            else
                group.transform.FindChild("HighlightImage").gameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds rows only when allKillInfoChanged is set. It sorts by race type, hides all 32
        /// slots, then draws up to 16 entries.
        /// </summary>
        private void drawScores()
        {
            if (!MyPlayerManager.Instance.allKillInfoChanged)
                return;


            MyPlayerManager.Instance.sortAllkillinfolist(Manager.BattleGameManager.Instance.RaceType);

            int i = 0;
           
                for (; i < 16; ++i)
                {
                    scoreGroups[i].SetActive(false);
                    bioScoreGroups[i].SetActive(false);
                }


                int b = 0;
                int r = 0; 
                for (i = 0; i < 16 && i < MyPlayerManager.Instance.AllKillInfo.Count; i++)
                {
                    OneKillInfoData data = MyPlayerManager.Instance.AllKillInfo[i];
                    
                    int g = 0;
                    if (Rule.isBioMode(Manager.BattleGameManager.Instance.RaceType) || Rule.isPersonal(Manager.BattleGameManager.Instance.RaceType) || Rule.isPve(Manager.BattleGameManager.Instance.RaceType) || Rule.isGunKingMode(Manager.BattleGameManager.Instance.RaceType) || Rule.isRobChickenRule(Manager.BattleGameManager.Instance.RaceType))
                    {
                        g = i;
                        if (g < bioScoreGroups.Length)
                        {
                            drawScore(bioScoreGroups[g], data);
                        }
                    }
                    else
                    {
                        // Team 1 takes slots 0, 1, 2 and up through b, and any other team takes 8,
                        // 9 and up through r. For teams [1, 2, 1] the rows land in slots 0, 8 and
                        // 1. The length check below only drops slot numbers of 16 or more.
                        g = data.Team != 1 ? 8 + r++ : b++;
                        if (g < scoreGroups.Length)
                        {
                            drawScore(scoreGroups[g], data);
                        }
                    }

                }
            
        }

        /// <summary>
        /// Sets the two column headers: "kills/deaths" and "record" for personal and gun-king
        /// modes, "survival" and "record" for bio and PVE, and localized 3539 plus "kills/deaths"
        /// for chicken-grab. Other modes keep whatever text is already there.
        /// </summary>
        void SetMessageText()
        {
            if (Rule.isPersonal(Manager.BattleGameManager.Instance.RaceType) || Rule.isGunKingMode(Manager.BattleGameManager.Instance.RaceType))
            {
                messageText.text = "杀敌/阵亡";
                messageText1.text = "战绩";
            }
            else if (Rule.isBioMode(Manager.BattleGameManager.Instance.RaceType) || Rule.isPve(Manager.BattleGameManager.Instance.RaceType))
            {
                messageText.text = "生存";
                messageText1.text = "战绩";
            }
            else if (Rule.isRobChickenRule(Manager.BattleGameManager.Instance.RaceType))
            {
                messageText.text = LanguageManager.GetString(3539);
                messageText1.text = "杀敌/阵亡";
            }
        }

        /// <summary>
        /// Looks up the PVE statistics texts by name; Awake calls it before any other lookup.
        /// </summary>
        public void InitUI()
        {
            KillNumText = UIUtility.FindText("KillNumText");
            HitHeadCountText = UIUtility.FindText("HitHeadCountText");
            HitTargetRateText = UIUtility.FindText("HitTargetRateText");
            HitHeadRateText = UIUtility.FindText("HitHeadRateText");
            TotalScoreText = UIUtility.FindText("TotalScoreText");
        }

        /// <summary>
        /// Skipped when Statistics.Ins is null. Rates use one decimal with a percent sign, so
        /// 45.678 becomes "45.7%".
        /// </summary>
        public void UpdateText()
        {
            if (Statistics.Ins != null)
            {
                KillNumText.text = Statistics.Ins.KillNum.ToString();
                HitHeadCountText.text = Statistics.Ins.HitHeadTime.ToString();
                HitTargetRateText.text = Statistics.Ins.HitRate.ToString("F1") + "%";
                HitHeadRateText.text = Statistics.Ins.HitHeadRate.ToString("F1") + "%";
                TotalScoreText.text = Statistics.Ins.TotalScore.ToString();
            }
        }
    }
}
