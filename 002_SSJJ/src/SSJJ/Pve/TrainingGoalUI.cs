/*
 * Builds the on-screen goal list: one row per GoalData from GameGoalMgr, each cloned from a hidden
 * template and subscribed to the Statistics events that match its goal type. When a counter
 * changes, the row re-checks its target, records whether the goal is achieved, rewrites its
 * coloured text and swaps its star sprite. Update only refreshes the total score label.
 */
using System.Collections.Generic;
using Loader;
using SSJJ.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Pve
{
    public class TrainingGoalUI
    {
        public Transform Root;
        public GameObject GoalItem;
        public Text TrainingScore;

        public List<GoalItemUI> ItemList = new List<GoalItemUI>();

        public void Init()
        {
            InitUI();
            // InitUI must run first because InitGoalList clones the template it finds.
            InitGoalList();
        }

        void InitGoalList()
        {
            List<GoalData> goals = GameGoalMgr.Ins.GoalDatas;
            for (int i = 0, length = goals.Count; i < length; i++)
            {
                GoalData goal = goals[i];
                GameObject go = GameObject.Instantiate(GoalItem);
                go.transform.SetParent(Root);
                // Rows stack downward 32 units apart, at y = 35, 3 and -29 for the first three
                // goals.
                go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 35 - i * 32);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);

                var item = new GoalItemUI(go.transform, goal);
                // Text is bound before the image, so for each event the text handler, which
                // updates IsAchieveGoal, runs first and the star reflects the new state.
                item.BindTextEvent(goal.Info.GoalType);
                item.BindImageEvent(goal.Info.GoalType);
                ItemList.Add(item);
            }
        }

        void InitUI()
        {
            GoalItem = Loader.ObjectUtility.FindObject("GoalItem");
            TrainingScore = UIUtility.FindText("TrainingScore");
            Root = TrainingScore.transform.parent;
            // The template stays inactive so only the clones are visible.
            GoalItem.SetActive(false);
        }

        public void Update()
        {
            TrainingScore.text = Statistics.Ins.TotalScore.ToString();
        }
    }

    public class GoalItemUI
    {
        public Text GoalDes;
        public Image GoalStar;
        public Animator StarAnimator;

        public GoalData Goal;

        /// <summary>
        /// Reads and writes the shared GoalData, so every row built on the same goal sees the same
        /// achieved flag. SetAchieve runs only when the value changes.
        /// </summary>
        public bool IsAchieveGoal
        {
            get { return Goal.IsAchieve; }
                
            set
            {
                if (Goal.IsAchieve != value)
                {
                    Goal.SetAchieve(value);
                }
            }
        }
       

        public GoalItemUI(Transform root, GoalData goal)
        {
            // A destroyed or missing root leaves every field null, Goal included.
            if (root)
            {
                Goal = goal;
                GoalDes = root.FindChild("GoalDes").GetComponent<Text>();
                GoalStar = root.FindChild("GoalStar").GetComponent<Image>();
                StarAnimator = root.GetComponent<Animator>();
                // Shows the starting value before any statistic changes.
                OnTextChange(Goal.Info.DefValue);
            }
        }

        public void BindTextEvent(GoalType type)
        {
            // HitInstantly and unknown types subscribe nothing, so such rows keep their initial
            // text. Each call adds another subscription, so binding twice runs the handler twice
            // per change.
            switch (type)
            {
                case GoalType.KillCount:
                    Statistics.Ins.OnKillNumChange += OnTextChange;
                    break;
                case GoalType.HitHeadRate:
                    Statistics.Ins.OnHitHeadRateChange += OnTextChange;
                    break;
                case GoalType.HitTarget:
                    Statistics.Ins.OnHitRateChange += OnTextChange;
                    break;
                case GoalType.HitInstantly:
                    break;
                case GoalType.HitHeadTime:
                    Statistics.Ins.OnHitHeadTimeChange += OnTextChange;
                    break;
                default:
                    break;
            }
        }

        public void BindImageEvent(GoalType type)
        {
            switch (type)
            {
                case GoalType.KillCount:
                    Statistics.Ins.OnKillNumChange += OnImageChange;
                    break;
                case GoalType.HitHeadRate:
                    Statistics.Ins.OnHitHeadRateChange += OnImageChange;
                    break;
                case GoalType.HitTarget:
                    Statistics.Ins.OnHitRateChange += OnImageChange;
                    break;
                case GoalType.HitInstantly:
                    break;
                case GoalType.HitHeadTime:
                    Statistics.Ins.OnHitHeadTimeChange += OnImageChange;
                    break;
                default:
                    break;
            }

        }

        public void OnTextChange(float curNum)
        {
            // A goal counts as reached when the current value meets or passes its target; a hit
            // rate of 35 against a target of 80 is not reached.
            IsAchieveGoal = curNum >= Goal.Info.Goal;
            GoalDes.text = GetGoalDes(curNum, Goal.Info.GoalType, IsAchieveGoal);
        }

        public void OnImageChange(float curNum)
        {
            // Uses the flag that OnTextChange just set rather than curNum.
            if (IsAchieveGoal)
                GoalStar.sprite = Battle.BattleUtility.LoadAsset<Sprite>("Scenes/scene_pvescene_asset", "TrainingStar2");
            else
                GoalStar.sprite = Battle.BattleUtility.LoadAsset<Sprite>("Scenes/scene_pvescene_asset", "TrainingStar1");
        }

        public string GetGoalDes(float num, GoalType type, bool reach)
        {
            string result = "";
            switch (type)
            {
                case GoalType.KillCount:
                    result = "击杀{0}个({1})";
                    break;
                case GoalType.HitHeadRate:
                    result = "爆头率{0}%({1})";
                    break;
                case GoalType.HitTarget:
                    result = "命中率{0}%({1})";
                    break;
                case GoalType.HitInstantly:
                    result = "瞬狙{0}个({1})";
                    break;
                case GoalType.HitHeadTime:
                    result = "爆头{0}个({1})";
                    break;
                default:
                    break;
            }

            // {0} is the target and {1} the current value, so a kill goal of 10 with 4 kills gives
            // 击杀10个(4). Unknown types format an empty string.
            result = string.Format(result, Goal.Info.Goal, num);
            // Unity rich-text colour tags: green when reached, grey otherwise.
            result = reach ? string.Format("<color=#5ae416>{0}</color>", result) : string.Format("<color=#d5d5d6>{0}</color>", result);
            return result;
        }

        public void PlayStarAnim()
        {
            StarAnimator.SetTrigger("Achieve");
        }

        public void Reset()
        {
            StarAnimator.SetTrigger("NotAchieve");
        }
    }
}
