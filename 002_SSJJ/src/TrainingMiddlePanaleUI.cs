/*
 * Runs the in-match HUD: the kill count from the Statistics event, the remaining time as four
 * digit sprites, the score and the start countdown images. Update must be called every frame. It
 * reads the remaining time from PveManager and works out the elapsed seconds against GameDataMgr's
 * LimitTime.
 */
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Utility;

//训练场
public class TrainingMiddlePanaleUI
{
    public Text TotalScore;
    public Text KillNum;
    public Image timeImg1;
    public Image timeImg2;
    public Image timeImg3;
    public Image timeImg4;

    public GameObject GameStart;
    public Image StartImage;
    public Sprite start1;
    public Sprite start2;
    public Sprite start3;

    private Sprite[] timeSprite;

    public void Init()
    {
        // This subscription is lost if Statistics.Clear runs, and each call to Init adds another
        // one.
        SSJJ.Pve.Statistics.Ins.OnKillNumChange += SetKillNum;
        InitUI();
    }

    //UI
    void InitUI()
    {
        TotalScore = UIUtility.FindText("TotalScore");
        KillNum = UIUtility.FindText("KillNum");

        // Index i holds the sprite for digit i, so each digit of the time indexes the array
        // directly.
        timeSprite = new Sprite[10];
        for (int i = 0; i < timeSprite.Length; i++)
        {
            timeSprite[i] = Loader.AssetManager.GetSprite("Scenes/scene_battle_asset", "timeNumber_" + i,
                "timeNumber");
        }
        timeImg1 = UIUtility.FindImage("timeImg1");
        timeImg2 = UIUtility.FindImage("timeImg2");
        timeImg3 = UIUtility.FindImage("timeImg3");
        timeImg4 = UIUtility.FindImage("timeImg4");

        GameStart = ObjectUtility.FindObject("GameStart");
        StartImage = UIUtility.FindImage("StartImage");
        start1 = SSJJ.Battle.BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset", "gamestart1");
        start2 = SSJJ.Battle.BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset", "gamestart2");
        start3 = SSJJ.Battle.BattleUtility.LoadAsset<Sprite>("Scenes/scene_battle_asset", "gamestart3");
    }

    void SetKillNum(float num)
    {
        KillNum.text = "击杀：" + num;
    }

    public void Update()
    {
        int time = (int)SSJJ.Pve.PveManager.limitTime;
        DrawTime(time);
        GameStartCount(time);
        TotalScore.text = "分数：" + SSJJ.Pve.Statistics.Ins.TotalScore;
    }

    //时间限制
    void DrawTime(int time)
    {
        // 125 seconds gives 2 minutes and 5 seconds, drawn as 0, 2, 0, 5.
        int minu = time / 60;
        int sec = time % 60;                //秒

        int m0 = minu % 10;
        int m1 = minu / 10;
        timeImg1.sprite = timeSprite[m1];  //分钟左
        timeImg2.sprite = timeSprite[m0];   //右

        int s0 = sec % 10;
        int s1 = sec / 10;
        timeImg3.sprite = timeSprite[s1];   //秒钟左
        timeImg4.sprite = timeSprite[s0];    //右
    }

    //游戏开始计数
    void GameStartCount(int time)
    {
        // Elapsed is LimitTime minus the truncated remaining time. At 4 the GameStart object
        // appears; at any other value it stays hidden.
        if (Mathf.RoundToInt(SSJJ.Pve.GameDataMgr.Ins.LimitTime - time) == 4)
            GameStart.SetActive(true);
        else
            GameStart.SetActive(false);

        // Elapsed values 1, 2 and 3 show start3, start2 and start1. Only 1 re-enables the image,
        // so 2 and 3 rely on it still being on from the previous second. Any other value hides the
        // image.
        if (Mathf.RoundToInt(SSJJ.Pve.GameDataMgr.Ins.LimitTime - time) == 1)
        {
            StartImage.enabled = true;
            StartImage.sprite = start3;
        }
        else if (Mathf.RoundToInt(SSJJ.Pve.GameDataMgr.Ins.LimitTime - time) == 2)
            StartImage.sprite = start2;
        else if (Mathf.RoundToInt(SSJJ.Pve.GameDataMgr.Ins.LimitTime - time) == 3)
            StartImage.sprite = start1;
        else
            StartImage.enabled = false;
    }
}
