/*
 * Holds five statistics labels found by name. InitUI must run before they are read, and nothing
 * here fills them with values.
 */
using Loader;
using SSJJ.Utility;
using UnityEngine;
using UnityEngine.UI;

public class TrainingSettingUI
{
    public Text KillNumText;       //击杀数
    public Text HitHeadCountText;  //爆头数
    public Text HitTargetRateText; //命中率
    public Text HitHeadRateText;   //爆头率
    public Text TotalScoreText;    //总分数

    public void InitUI()
    {
        KillNumText = UIUtility.FindText("KillNumText");
        HitHeadCountText = UIUtility.FindText("HitHeadCountText");
        HitTargetRateText = UIUtility.FindText("HitTargetRateText");
        HitHeadRateText = UIUtility.FindText("HitHeadRateText");
        TotalScoreText = UIUtility.FindText("TotalScoreText");
    }
}
