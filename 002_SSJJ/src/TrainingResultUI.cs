/*
 * Runs the end-of-training result panel. It builds one text-only goal row per GoalData, shows the
 * score and, when opened, plays a star animation for each achieved goal, followed by a success
 * sound and trigger. The restart and quit buttons call PveManager, and hiding the panel also
 * resets the animators so the next showing starts over.
 */
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Utility;
using SSJJ.Manager;
using SSJJ.Pve;
using SSJJ.Sound;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;

public class TrainingResultUI 
{
    Transform Root;
    Transform GoalRoot;
    public GameObject ResultGoalItem;
    public Button TryAgain;
    public Button ExitGame;
    public Text ResultTrainingScore;
    public Animator MissionAnimator;

    public List<GoalItemUI> ItemList = new List<GoalItemUI>();

    public void Init()
    {
        InitUI();
    }

    //UI
    void InitUI()
    {
        ResultGoalItem = ObjectUtility.FindObject("ResultGoalItem");
        ResultGoalItem.SetActive(false);
        TryAgain = UIUtility.FindButton("TryAgain", Restart);
        ExitGame = UIUtility.FindButton("ExitGame", QuitGame);
        ResultTrainingScore = UIUtility.FindText("ResultTrainingScore");
        MissionAnimator = ObjectUtility.FindObject("TrainingMissionSuccess").GetComponent<Animator>();
        // GoalRoot is the buttons' parent and Root is its parent, so both must exist before
        // HidePanel runs at the end.
        GoalRoot = TryAgain.transform.parent;
        Root = GoalRoot.parent;
        InitGoalList();
        HidePanel();
    }

    void InitGoalList()
    {
        List<GoalData> goals = GameGoalMgr.Ins.GoalDatas;
        for (int i = 0, length = goals.Count; i < length; i++)
        {
            GoalData goal = goals[i];
            GameObject go = GameObject.Instantiate(ResultGoalItem);
            go.transform.SetParent(GoalRoot);
            // These rows start higher than on the HUD list, at y = 103, 71, 39 and so on.
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 103 - i * 32);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            var item = new GoalItemUI(go.transform, goal);
            // Only text is bound, so these rows never swap their star sprite and rely on the star
            // animation.
            item.BindTextEvent(goal.Info.GoalType);
            ItemList.Add(item);
        }
    }

    public void Clear() { }

    void Restart()
    {
        PveManager.Ins.RestartGame();
        HidePanel();
    }

    public void ShowPanel()
    {
        ControlManager.Instance.ControlEnabled = false;

        ResultTrainingScore.text = "评分：" + Statistics.Ins.TotalScore.ToString();
        Root.gameObject.SetActive(true);
        // The class is not a MonoBehaviour, so the coroutine runs on MonoHelper's singleton.
        MonoSingleton<MonoHelper>.Instance.StartCoroutine(GoalStarsAnim());
    }

    IEnumerator GoalStarsAnim()
    {
        // With goals 1 and 3 of 3 achieved, the stars play at 0.2 s and 0.4 s and the success
        // trigger fires at 0.6 s.
        for (int i = 0, length = ItemList.Count; i < length; i++)
        {
            var item = ItemList[i];
            if (item.IsAchieveGoal)
            {
                yield return new WaitForSeconds(0.2f);
                item.PlayStarAnim();
            }
        }

        yield return new WaitForSeconds(0.2f);
        SoundManager.PlaySound("success", 1f, true);
        MissionAnimator.SetTrigger("Success");
    }

    public void HidePanel()
    {
        Root.gameObject.SetActive(false);
        ResetAnim();
    }

    public void ResetAnim()
    {
        MissionAnimator.SetTrigger("Hide");
        for (int i = 0, length = ItemList.Count; i < length; i++)
        {
            ItemList[i].Reset();
        }
    }

    void QuitGame()
    {
        PveManager.Ins.QuitGame();
    }
}
