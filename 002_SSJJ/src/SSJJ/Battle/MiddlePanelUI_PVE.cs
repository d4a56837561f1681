/*
 * Drives the middle HUD of a PVE battle. Update runs every frame and redraws these readouts as
 * digit sprites: the round counter, the bot score, the per-player ranking rows with their total,
 * the remaining-time clock and the start countdown. It also shows or hides the revive button on
 * each ranking row. Awake loads the sprites, finds the UI objects by name, hides the optional
 * panels and registers with EventBehavior, which then delivers the GenEventable handlers. The
 * enemy HP bar and the home-tower HP bar share lastId, currentValue and the From/To/MaxHp tables.
 * For both bars, an iTween value tween shrinks the lower image while the upper image jumps
 * straight to the new HP.
 */
using Loader;
using SSJJ.Event;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{

    /// <summary>
    /// Must sit in a scene that holds every child name Awake looks up, because Awake calls
    /// SetActive or GetComponent on several lookups straight away.
    /// </summary>
    class MiddlePanelUI_PVE : MonoBehaviour
    {
        /// <summary>
        /// Entity id of the dead teammate the local player last aimed at; 0 means none. PveMessage
        /// sets it and Reborn clears it, and it is static, so every instance shares it.
        /// </summary>
        public static int aimAtLast = 0;
        /// <summary>
        /// Cache of the last drawn remaining time, so DrawTimeNumber only swaps sprites when the
        /// value changes. Because it starts at 0, a remaining time of 0 on the first frame is never
        /// drawn.
        /// </summary>
        private int timeRemaining = 0;

        /// <summary>
        /// The four clock digits in order: minutes tens, minutes ones, seconds tens, seconds ones.
        /// </summary>
        private Image timeImage1;
        private Image timeImage2;
        private Image timeImage3;
        private Image timeImage4;

        private Image currentroundImage1;
        private Image currentroundImage2;

        private Image totalRoundImage1;
        private Image totalRoundImage2;

        /// <summary>
        /// Six digits of the summed ranking score, most significant first, filled by DrawScore.
        /// </summary>
        private Image[] humanScoreImages = new Image[6];

        private Image botScoreImage1;
        private Image botScoreImage2;


        /// <summary>
        /// Each array is indexed by a single digit, so every value split into digits here must keep
        /// each digit within 0 to 9, or the lookup throws.
        /// </summary>
        private Sprite[] timeSprite = new Sprite[10];
        private Sprite[] roundSprite = new Sprite[10];
        private Sprite[] scoreSprite = new Sprite[10];
        private Sprite[] botNumSprite = new Sprite[10];

        private GameObject gameStart;
        private Sprite[] countNumSprite = new Sprite[10];
        private Image countDownNumber1;
        private Image countDownNumber2;

        private GameObject changeWeapon;
        //排行信息
        private Text[] RankNames = new Text[6];
        /// <summary>
        /// Element 0 is found as "Rank1Score6" and element 5 as "Rank1Score1", so index 0 is the
        /// most significant digit, as DrawScore expects; the other five rank arrays follow the same
        /// order.
        /// </summary>
        private Image[] Rank1Scores = new Image[6];
        private Image[] Rank2Scores = new Image[6];
        private Image[] Rank3Scores = new Image[6];
        private Image[] Rank4Scores = new Image[6];
        private Image[] Rank5Scores = new Image[6];
        private Image[] Rank6Scores = new Image[6];
        private GameObject[] RankReliveButtons = new GameObject[6];
        /// <summary>
        /// Row index to that row's digit images, filled in Awake so DrawScoreNumber and CleanRank
        /// can loop over rows.
        /// </summary>
        private Image[][] RankScores = new Image[6][];
        /// <summary>
        /// Entity id shown in each ranking row, -1 when unset; UpdateReliveTeammateButton finds the
        /// aimed teammate's row with IndexOf on this list.
        /// </summary>
        private List<int> rankId = new List<int>() { -1, -1, -1, -1, -1, -1 };
        //血量
        private GameObject BloodBar;
        private Text BloodNameText;
        private Image BloodBottom;
        private Image BloodTop;
        private Image BloodBack;
        /// <summary>
        /// Added to the bar size to size the background frame: 400x15 plus 22x7 gives 422x22.
        /// </summary>
        private Vector2 BloodBarBackOffset = new Vector2(22, 7.0f);
        /// <summary>
        /// Full size of the enemy bar; widths are this x times the HP fraction.
        /// </summary>
        private Vector2 BloodBarGraphic = new Vector2(400, 15);

        //家血量
        private GameObject HomeBloodBar;
        private Image HomeBloodBottom;
        private Image HomeBloodTop;
        private Image HomeBloodBack;
        private Vector2 HomeBloodBarGraphic = new Vector2(400, 19.1f);

        //箭头
        private Button LeftArrow;
        private Button RightArrow;
        private GameObject PVE_Rank;

        public void Awake()
        {
            for (int i = 0; i < 10; i++)
            {
                // Each sprite name is the prefix plus the digit, so timeNumber_3 is the clock
                // sprite for 3.
                timeSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "timeNumber_" + i.ToString(), "timeNumber");
                roundSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "RoundNumber_" + i.ToString(), "RoundNumber");
                scoreSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "HumanScore_" + i.ToString(), "HumanScore");
                botNumSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "BotScore_" + i.ToString(), "BotScore");
                countNumSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "CountDownNumber_" + i.ToString(), "CountDownNumber");
            }

            timeImage1 = ObjectUtility.FindComponent<Image>("CurrentTimeNumber0");
            timeImage2 = ObjectUtility.FindComponent<Image>("CurrentTimeNumber1");
            timeImage3 = ObjectUtility.FindComponent<Image>("CurrentTimeNumber2");
            timeImage4 = ObjectUtility.FindComponent<Image>("CurrentTimeNumber3");

            currentroundImage1 = ObjectUtility.FindComponent<Image>("CurrentRoundNumber0");
            currentroundImage2 = ObjectUtility.FindComponent<Image>("CurrentRoundNumber1");

            totalRoundImage1 = ObjectUtility.FindComponent<Image>("TotalRoundNumber0");
            totalRoundImage2 = ObjectUtility.FindComponent<Image>("TotalRoundNumber1");

            for (int i = 0; i < 6; i++)
                humanScoreImages[i] = ObjectUtility.FindComponent<Image>("HumanTopScore" + i);

            botScoreImage1 = ObjectUtility.FindComponent<Image>("BotTopScore0");
            botScoreImage2 = ObjectUtility.FindComponent<Image>("BotTopScore1");

            countDownNumber1 = ObjectUtility.FindComponent<Image>("CountDownNumber0");
            countDownNumber2 = ObjectUtility.FindComponent<Image>("CountDownNumber1");

            gameStart = ObjectUtility.FindObject("PveGameStart");
            gameStart.SetActive(false);

            changeWeapon = ObjectUtility.FindObject("PVE_ChangeWeapon");
            changeWeapon.SetActive(false);

            for (int i = 0; i < 6; i++)
                RankNames[i] = ObjectUtility.FindComponent<Text>("NameText" + (i + 1));

            // Counts down from 6 to 1 so the highest-numbered object lands at index 0.
            for (int i = 0; i < 6; i++)
                Rank1Scores[i] = ObjectUtility.FindComponent<Image>("Rank1Score" + (6 - i));

            for (int i = 0; i < 6; i++)
                Rank2Scores[i] = ObjectUtility.FindComponent<Image>("Rank2Score" + (6 - i));

            for (int i = 0; i < 6; i++)
                Rank3Scores[i] = ObjectUtility.FindComponent<Image>("Rank3Score" + (6 - i));

            for (int i = 0; i < 6; i++)
                Rank4Scores[i] = ObjectUtility.FindComponent<Image>("Rank4Score" + (6 - i));

            for (int i = 0; i < 6; i++)
                Rank5Scores[i] = ObjectUtility.FindComponent<Image>("Rank5Score" + (6 - i));

            for (int i = 0; i < 6; i++)
                Rank6Scores[i] = ObjectUtility.FindComponent<Image>("Rank6Score" + (6 - i));

            for (int i = 0; i < 6; i++)
            {
                // Every revive button starts hidden and is only shown by
                // UpdateReliveTeammateButton.
                RankReliveButtons[i] = ObjectUtility.FindObject("PveReliveButton" + (i + 1));
                RankReliveButtons[i].gameObject.SetActive(false);
            }

            RankScores[0] = Rank1Scores;
            RankScores[1] = Rank2Scores;
            RankScores[2] = Rank3Scores;
            RankScores[3] = Rank4Scores;
            RankScores[4] = Rank5Scores;
            RankScores[5] = Rank6Scores;

            // GameObject.Find only returns active objects, so these bars are looked up while still
            // active and hidden afterwards; reversing that order would make the lookups fail.
            BloodBar = GameObject.Find("BloodBar");
            BloodNameText = GameObject.Find("BloodNameText").GetComponent<Text>();
            BloodBottom = GameObject.Find("BloodBottom").GetComponent<Image>();
            BloodTop = GameObject.Find("BloodTop").GetComponent<Image>();
            BloodBack = GameObject.Find("BloodBack").GetComponent<Image>();
            BloodBar.SetActive(false);

            HomeBloodBar = GameObject.Find("HomeHpBar");
            HomeBloodBottom = GameObject.Find("HomeBloodBottom").GetComponent<Image>();
            HomeBloodTop = GameObject.Find("HomeBloodTop").GetComponent<Image>();
            HomeBloodBack = GameObject.Find("HomeBloodBack").GetComponent<Image>();
            HomeBloodBar.SetActive(false);

            // Blanks all six rows so no digit images show before the first kill info arrives.
            for (int i = 0; i < RankScores.Length; i++)
                CleanRank(i);

            // Registers the GenEventable handlers below; OnDestroy removes them again.
            EventBehavior.GenEvent<MiddlePanelUI_PVE>(this);

            PVE_Rank = GameObject.Find("PVE_Rank");
            LeftArrow = GameObject.Find("LeftArrow").GetComponent<Button>();
            RightArrow = GameObject.Find("RightArrow").GetComponent<Button>();
            // The panel starts in its outer position, so only the left arrow is offered.
            RightArrow.gameObject.SetActive(false);
            LeftArrow.onClick.AddListener(PopIn);
            RightArrow.onClick.AddListener(PopOut);
        }


        /// <summary>
        /// Hides the left arrow first so it cannot be clicked during the slide. iTween then shifts
        /// the panel 400 units left over 0.5 s and calls ShowRightArrow by name on this object, so
        /// renaming that method would break the callback.
        /// </summary>
        private void PopIn()
        {
            LeftArrow.gameObject.SetActive(false);

            iTween.MoveAdd(PVE_Rank, iTween.Hash("amount", new Vector3(-400, 0, 0), "easetype", iTween.EaseType.linear, "time",
                   0.5f, "oncomplete", "ShowRightArrow", "oncompletetarget", gameObject));
        }

        private void ShowRightArrow()
        {
            RightArrow.gameObject.SetActive(true);
        }

        /// <summary>
        /// Mirror of PopIn: slides the panel 400 units back right, then shows the left arrow
        /// through the ShowLeftArrow callback named by string.
        /// </summary>
        private void PopOut()
        {
            RightArrow.gameObject.SetActive(false);
            iTween.MoveAdd(PVE_Rank, iTween.Hash("amount", new Vector3(400, 0, 0), "easetype", iTween.EaseType.linear, "time",
                    0.5f, "oncomplete", "ShowLeftArrow", "oncompletetarget", gameObject));
        }

        private void ShowLeftArrow()
        {
            LeftArrow.gameObject.SetActive(true);
        }

        /// <summary>
        /// Runs every frame; each draw method reads manager state directly and does not depend on
        /// the others.
        /// </summary>
        public void Update()
        {
            DrawRoundNumber();
            DrawScoreNumber();
            DrawTimeNumber();
            DrawCountDown();
            UpdateReliveTeammateButton();
        }

        /// <summary>
        /// When the aimed teammate occupies a ranking row, every button is hidden and then only
        /// that row's button is shown, unless the entity is not a PlayerEntity or is the local
        /// player. When the id is not in rankId, the buttons keep their current state; when no
        /// target is set, all six are hidden.
        /// </summary>
        public void UpdateReliveTeammateButton()
        {
            if (aimAtLast != 0)
            {
                int index = rankId.IndexOf(aimAtLast);
                if (index != -1)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        RankReliveButtons[i].gameObject.SetActive(false);
                    }
                    var entity = SnapshotManager.Instance.NowSnapshot.Entities[aimAtLast] as Model.Entity.PlayerEntity;

                    if (entity != null && entity.ID != MyPlayerManager.Instance.MyEntity.ID)
                    {
                        RankReliveButtons[index].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    RankReliveButtons[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows the current and winning round counts as two digits each, hiding a leading zero;
        /// for example, currentScore 7 gives digits 0 and 7, and only the 7 is visible. Values must
        /// stay within 0 to 99.
        /// </summary>
        public void DrawRoundNumber()
        {
            var currentScore = ScoreManager.Instance.CurrentScore;
            var winScore = ScoreManager.Instance.WinScore;

            int round1 = currentScore / 10;
            int round2 = currentScore % 10;
            currentroundImage1.sprite = roundSprite[round1];
            currentroundImage2.sprite = roundSprite[round2];

            currentroundImage1.enabled = round1 == 0 ? false : true;

            int totalRound1 = winScore / 10;
            int totalRound2 = winScore % 10;
            totalRoundImage1.sprite = roundSprite[totalRound1];
            totalRoundImage2.sprite = roundSprite[totalRound2];

            totalRoundImage1.enabled = totalRound1 == 0 ? false : true;
        }

        /// <summary>
        /// Splits the remaining seconds into mm:ss; for example, 125 gives min 2 and sec 5, drawn
        /// as 0,2,0,5. It sets overrideSprite rather than sprite, and minutes above 99 fall outside
        /// the sprite array.
        /// </summary>
        public void DrawTimeNumber()
        {
            if (timeRemaining == TimeManager.Instance.RemainingSectionTime)
                return;

            timeRemaining = TimeManager.Instance.RemainingSectionTime;
            int min = timeRemaining / 60;
            int sec = timeRemaining % 60;

            int time1 = min / 10;
            int time2 = min % 10;
            int time3 = sec / 10;
            int time4 = sec % 10;

            timeImage1.overrideSprite = timeSprite[time1];
            timeImage2.overrideSprite = timeSprite[time2];
            timeImage3.overrideSprite = timeSprite[time3];
            timeImage4.overrideSprite = timeSprite[time4];
        }

        /// <summary>
        /// Seconds left in the start countdown; a negative value stops DrawCountDown from doing
        /// anything.
        /// </summary>
        private float timePast = 0;
        /// <summary>
        /// Score of the last row drawn; it carries over between frames but is overwritten for each
        /// row in the loop.
        /// </summary>
        private int lastCurrentScore;

        /// <summary>
        /// The bot score is redrawn every frame, with a leading zero hidden. Ranking rows are
        /// rebuilt only when the kill info is flagged as changed: the list is sorted for the race
        /// type, at most six entries fill rows in that order, their scores are summed into the top
        /// total, and the unused rows are blanked.
        /// </summary>
        public void DrawScoreNumber()
        {
            if (MyPlayerManager.Instance.MyEntity == null)
                return;

            var human1MaxScore = lastCurrentScore;
            var bot1CurrentScore = ScoreManager.Instance.Team2Score;

            int bot1Num1 = bot1CurrentScore / 10;
            int bot1Num2 = bot1CurrentScore % 10;
            botScoreImage1.sprite = botNumSprite[bot1Num1];
            botScoreImage2.sprite = botNumSprite[bot1Num2];
            botScoreImage1.enabled = bot1Num1 == 0 ? false : true;

            if (MyPlayerManager.Instance.allKillInfoChanged)
            {
                MyPlayerManager.Instance.sortAllkillinfolist(BattleGameManager.Instance.RaceType);
                var infos = MyPlayerManager.Instance.AllKillInfo;

                int tempI = 0;
                int scoreTotal = 0;
                int count = infos.Count;
                // A seventh entry would index past the six rows, so the list must hold no more
                // than six.
                for (tempI = 0; tempI < count; tempI++)
                {
                    OneKillInfoData oneKillInfo = infos[tempI];

                    rankId[tempI] = oneKillInfo.Id;
                    lastCurrentScore = oneKillInfo.Score;
                    human1MaxScore = lastCurrentScore;
                    RankNames[tempI].text = oneKillInfo.PlayerName;

                    DrawScore(RankScores[tempI], human1MaxScore);
                    scoreTotal += human1MaxScore;
                }

                // The total is the sum of the row scores; for example, rows of 1200 and 350 show
                // 1550.
                DrawScore(humanScoreImages, scoreTotal);

                for (int i = tempI; i < RankScores.Length; i++)
                    CleanRank(i);
            }
        }

        /// <summary>
        /// Splits a score into six decimal digits by repeated subtraction; for example, 4075 gives
        /// 0,0,4,0,7,5. A digit is hidden only if it is zero and every digit before it is hidden,
        /// so 4075 shows "4075" and 0 shows a single "0". Only 0 to 999999 fit.
        /// </summary>
        private void DrawScore(Image[] scoreImages, int currentScore)
        {
            int totalScore = currentScore;

            int human1Num1 = totalScore / 100000;
            int human1Num2 = (totalScore - human1Num1 * 100000) / 10000;
            int human1Num3 = (totalScore - human1Num1 * 100000 - human1Num2 * 10000) / 1000;
            int human1Num4 = (totalScore - human1Num1 * 100000 - human1Num2 * 10000 - human1Num3 * 1000) / 100;
            int human1Num5 = (totalScore - human1Num1 * 100000 - human1Num2 * 10000 - human1Num3 * 1000 - human1Num4 * 100) / 10;
            int human1Num6 = totalScore - human1Num1 * 100000 - human1Num2 * 10000 - human1Num3 * 1000 - human1Num4 * 100 - human1Num5 * 10;

            scoreImages[0].sprite = scoreSprite[human1Num1];
            scoreImages[1].sprite = scoreSprite[human1Num2];
            scoreImages[2].sprite = scoreSprite[human1Num3];
            scoreImages[3].sprite = scoreSprite[human1Num4];
            scoreImages[4].sprite = scoreSprite[human1Num5];
            scoreImages[5].sprite = scoreSprite[human1Num6];

            scoreImages[0].enabled = human1Num1 == 0 ? false : true;
            scoreImages[1].enabled = human1Num2 == 0 && !scoreImages[0].enabled ? false : true;
            scoreImages[2].enabled = human1Num3 == 0 && !scoreImages[1].enabled ? false : true;
            scoreImages[3].enabled = human1Num4 == 0 && !scoreImages[2].enabled ? false : true;
            scoreImages[4].enabled = human1Num5 == 0 && !scoreImages[3].enabled ? false : true;
            scoreImages[5].enabled = true;
        }

        /// <summary>
        /// Hides the row's digits, name and revive button; rankId is left as it is.
        /// </summary>
        private void CleanRank(int rank)
        {
            for (int i = 0; i < RankScores[rank].Length; i++)
                RankScores[rank][i].enabled = false;
            RankNames[rank].text = "";
            RankReliveButtons[rank].gameObject.SetActive(false);
        }

        /// <summary>
        /// GAMESTART converts data.Time with a division by 1000 into timePast, and shows the start
        /// and weapon panels only if the result is not negative. AIMATDEADTEAMMATE records the
        /// aimed teammate for UpdateReliveTeammateButton to pick up next frame.
        /// </summary>
        [GenEventable(new string[] { "PveMessage" })]
        public void PveMessage(object args)
        {
            PveMessageData data = args as PveMessageData;
            TowerDefenseMessageType type = data.Type;
            if (type == TowerDefenseMessageType.GAMESTART)
            {
                timePast = data.Time / 1000;
                if (timePast >= 0)
                {
                    changeWeapon.SetActive(true);
                    gameStart.SetActive(true);
                }
            }
            else if (type == TowerDefenseMessageType.AIMATDEADTEAMMATE)
            {
                aimAtLast = data.PlayerId;
            } 
        }

        [GenEventable(new string[] { "Reborn" })]
        public void Reborn(object args)
        {
            // The argument must be a boxed int entity id; the local player's own respawn is
            // ignored.
            int id = (int)args;

            // When the targeted teammate respawns, the revive buttons are cleared. All six rows
            // are covered here and the target is reset.
            if (!id.Equals( MyPlayerManager.Instance.MyEntity.ID))
            {
                if (id.Equals(aimAtLast))
                {
                    aimAtLast = 0;
                    for (int i = 0; i < 6; i++)
                    {
                        RankReliveButtons[i].gameObject.SetActive(false);
                    }
                }
            }
        }


        /// <summary>
        /// Expects an object[] of id, from HP, to HP, max HP and a career string, in that order.
        /// </summary>
        [GenEventable(new string[] { "ShowHpProgress" })]
        public void ShowHpProgress(object args)
        {
            object[] objs = (object[])args;
            InitBloodData((int)objs[0], (int)objs[1], (int)objs[2], (int)objs[3], (string)objs[4]);
        }

        /// <summary>
        /// Acts only when the id is the bar currently drawn. It stops every tween on this object,
        /// including a running home-bar tween, and drops that id's cached HP entries so a later
        /// show adds them afresh.
        /// </summary>
        [GenEventable(new string[] { "HideBotHpProgress" })]
        public void HideBotHpProgress(object args)
        {
            if (args.Equals(lastId))
            {
                iTween.Stop(this.gameObject);
                lastId = -1;
                currentValue = -1;
                BloodBar.SetActive(false);
                From.Remove(args);
                To.Remove(args);
                MaxHp.Remove(args);
            }
        }

        //隐藏家的血条
        [GenEventable(new string[] { "HideHomeHpProgress" })]
        public void HideHomeHpProgress(object args)
        {
            // Resets lastId whatever it held, so the next ShowHpProgress takes the new-entity
            // branch of DrawBloodBar.
            lastId = -1;
            currentValue = -1;
            HomeBloodBar.SetActive(false);
        }

        /// <summary>
        /// Counts timePast down by frame time. While it lies between 0 and 30, its whole seconds
        /// are drawn as two digits with a leading zero hidden; for example, 12.4 shows "12". Any
        /// other value not below 0 takes the else branch and hides both panels.
        /// </summary>
        private void DrawCountDown()
        {
            if (timePast >= 0)
            {
                timePast -= Time.deltaTime;
                //倒计时数字
                if (timePast >= 0 && timePast <= 30)
                {
                    int num1 = (int)timePast / 10;
                    int num2 = (int)timePast - num1 * 10;

                    countDownNumber1.sprite = countNumSprite[num1];
                    countDownNumber2.sprite = countNumSprite[num2];
                    countDownNumber1.enabled = num1 == 0 ? false : true;
                }
                else
                {
                    gameStart.SetActive(false);
                    changeWeapon.SetActive(false);
                }
            }
        }

        //和血量相关内容
        private Hashtable From = new Hashtable();
        /// <summary>
        /// Per-entity start HP, target HP and max HP, keyed by the boxed entity id and filled by
        /// InitBloodData before DrawBloodBar reads them.
        /// </summary>
        private Hashtable To = new Hashtable();
        private Hashtable MaxHp = new Hashtable();
        /// <summary>
        /// Entity whose bar was last animated, -1 for none; SetBloodBarFromAndTo and
        /// SetBloodBarPercent pick the home or enemy bar from it.
        /// </summary>
        int lastId = -1;
        /// <summary>
        /// HP value last reported by a tween update, or -1 when a tween has just been started or
        /// reset.
        /// </summary>
        int currentValue = -1;
        /// <summary>
        /// Working copies of the table entries for the current entity; SetBloodBarFromAndTo reads
        /// maxhp from here.
        /// </summary>
        int from;
        int to;
        int maxhp;
        /// <summary>
        /// Max HP captured when a tween starts, used as the divisor in the update callbacks for
        /// that tween.
        /// </summary>
        int lastMaxHp = 0;
        int lastMaxHomeHp = 0;

        /// <summary>
        /// For the entity already shown, when no tween value exists yet or the shown value is at or
        /// above the new start, the lower bar snaps to the shown value and the tween restarts from
        /// there. For example, a bar tweening 80 to 60 that is at 70 when a hit to 50 arrives
        /// restarts as 70 to 50. If the shown value is below the new start, nothing changes.
        /// </summary>
        private void DrawBloodBar(int entityId)
        {
            from = (int)From[entityId];
            to = (int)To[entityId];
            maxhp = (int)MaxHp[entityId];
            if (lastId == entityId)
            {
                if (currentValue == -1 || currentValue >= from)
                {
                    if (currentValue == -1) currentValue = from;
                    if (entityId == PVEUI.TowerID)
                        SetBloodBarPercent(HomeBloodBottom, (currentValue * 1.0f / maxhp));
                    else
                        SetBloodBarPercent(BloodBottom, (currentValue * 1.0f / maxhp));
                    iTween.Stop(this.gameObject);
                   
                    SetBloodBarFromAndTo(currentValue, to);
                }
            }
            else
            {
                // Tweens are stopped on a switch only when neither the old nor the new id is the
                // tower's, so a switch involving the tower keeps the running tween.
                if (lastId != PveTowerEntityManager.Instance.pveTower.ID && entityId != PveTowerEntityManager.Instance.pveTower.ID)
                    iTween.Stop(this.gameObject);
                lastId = entityId;
                SetBloodBarFromAndTo(from, to);
            }
        }

        /// <summary>
        /// Overwrites or adds the cached HP values before DrawBloodBar casts them. The tower id
        /// shows the home bar; any other id recolours the enemy bar and resets it to full size
        /// before drawing.
        /// </summary>
        private void InitBloodData(int _id, int _from, int _to, int _maxHp, string career)
        {
            if (MaxHp.Contains(_id))
            {
                MaxHp[_id] = _maxHp;
                From[_id] = _from;
                To[_id] = _to;
            }
            else
            {
                MaxHp.Add(_id, _maxHp);
                From.Add(_id, _from);
                To.Add(_id, _to);
            }
            if (_id == PVEUI.TowerID)
            {
                HomeBloodBar.SetActive(true);
            }
            else
            {
                SetBloodBarType(career);
                BloodBar.SetActive(true);
            }
            DrawBloodBar(_id);
        }

        /// <summary>
        /// Clears currentValue, snaps the upper image straight to the target fraction, and tweens
        /// the lower image from the old value over 0.5 s. For example, to 300 of 1000 sets the
        /// upper width to 120. lastId must already name the entity, because it decides which bar is
        /// used.
        /// </summary>
        private void SetBloodBarFromAndTo(int from, int to)
        {
            currentValue = -1;
            float time = 0.5f;
            if (lastId == PVEUI.TowerID)
            {
                lastMaxHomeHp = maxhp;
                SetBloodBarPercent(HomeBloodTop, (to * 1.0f / maxhp));
                iTween.ValueTo(this.gameObject, iTween.Hash("from", from, "to", to, "time", time, "onupdate", "UpdateHomeBloodBar", "onupdatetarget", this.gameObject, "easetype", iTween.EaseType.linear));
            }
            else
            {
                lastMaxHp = maxhp;
                SetBloodBarPercent(BloodTop, (to * 1.0f / maxhp));
                iTween.ValueTo(this.gameObject, iTween.Hash("from", from, "to", to, "time", time, "onupdate", "UpdateBloodBar", "onupdatetarget", this.gameObject, "easetype", iTween.EaseType.linear));
            }
        }

        /// <summary>
        /// Receives each tweened HP value, scales the lower home image to 400 times value over max,
        /// and hides the whole bar once the value reaches 0.
        /// </summary>
        private void UpdateHomeBloodBar(int value)
        {
            currentValue = value;
            HomeBloodBottom.rectTransform.sizeDelta = new Vector2(HomeBloodBarGraphic.x * value * 1.0f / lastMaxHomeHp, HomeBloodBarGraphic.y);
            HomeBloodBar.SetActive(value == 0 ? false : true);
        }

        /// <summary>
        /// Enemy-bar counterpart of UpdateHomeBloodBar, using lastMaxHp and the 400x15 size.
        /// </summary>
        private void UpdateBloodBar(int value)
        {
            currentValue = value;
            BloodBottom.rectTransform.sizeDelta = new Vector2(BloodBarGraphic.x * value * 1.0f / lastMaxHp, BloodBarGraphic.y);
            BloodBar.SetActive(value == 0 ? false : true);
        }

        /// <summary>
        /// Picks the width from lastId rather than from the image passed, so callers must pass an
        /// image that matches the current lastId.
        /// </summary>
        private void SetBloodBarPercent(Image blood, float percent)
        {
            if (lastId == PVEUI.TowerID)
                blood.rectTransform.sizeDelta = new Vector2(HomeBloodBarGraphic.x * percent, HomeBloodBarGraphic.y);
            else
                blood.rectTransform.sizeDelta = new Vector2(BloodBarGraphic.x * percent, BloodBarGraphic.y);
        }

        /// <summary>
        /// Chooses the top and bottom colours by career; any other string, null included, falls to
        /// the default pair. It then resets both images to full size and sizes the frame with the
        /// offset.
        /// </summary>
        private void SetBloodBarType(string career)
        {
            switch (career)
            {
                case "boss01":
                    BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "blood_purple", null);
                    BloodBottom.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "blood_blue", null);
                    break;
                case "boss02":
                case "boss02_1":
                    BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "blood_blue", null);
                    BloodBottom.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "blood_green", null);
                    break;
                default:
                    BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "blood_red2", null);
                    BloodBottom.sprite = AssetManager.GetSprite("Scenes/scene_battle_asset_pve", "blood_yellow", null);
                    break;
            }
            //血条设置
            BloodBottom.rectTransform.sizeDelta = BloodBarGraphic;
            BloodTop.rectTransform.sizeDelta = BloodBarGraphic;

            BloodBack.rectTransform.sizeDelta = (BloodBarGraphic + BloodBarBackOffset);
        }

        public void OnDestroy()
        {
            // Unregisters the handlers added in Awake, so a destroyed panel no longer receives
            // events.
            EventBehavior.ClearEvent<MiddlePanelUI_PVE>(this);
        }
    }
}
