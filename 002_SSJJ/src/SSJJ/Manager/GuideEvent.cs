/*
 * Defines the new-player guide steps as GuideEvent values, the guide phases as GuideState, and an
 * EventDelegate carrying an event name with an untyped argument. GuideEvent members are numbered
 * implicitly from IDLE as 0, so inserting a member shifts every later value.
 */
using UnityEngine;
using SSJJ.UI;
using SSJJ.Util;
using SSJJ.Network;

namespace SSJJ.Manager {
    public enum GuideEvent {
        IDLE,               // 空
        ShowLobbyNewUserInfo,        // 大厅显示引导说明面板
        ShowLobbyTrainingBtn,       // 大厅显示进入Pve训练按钮
        ClickGotoTrainBtn,             // 点击进入Pve训练按钮
        ClickEnterTrainRewardBtn,        // 点击进入通关奖励界面按钮
        ClickGetTrainRewardBtn,          // 点击领取Pve通关奖励按钮(显示获取物品通知界面)
        ClickGetItemPanleCloseBtn,        // 点击获取物品通知界面上的关闭按钮
        ClickGetRewardCloseBtn,                 // 点击领取后奖励面板关闭按钮
        ShowLobbyMasteryBtn,             // 大厅显示专精任务按钮
        ClickLobbyMasteryBtn,            // 点击大厅专精任务按钮
        ShowMasteryFreeGP,         // 专精界面显示免费领取经验提示
        ShowMasteryOneBtn,             // 专精界面显示1级按钮
        ShowMasteryStudyBtn,            // 专精界面显示学习按钮
        ClickMasteryStudyBtn,           // 专精界面点击学习按钮
        ClickBackToLobby,           // 点击返回大厅按钮
        ShowLobbyBattleBtn,         // 大厅显示开始战斗按钮
        ShowLobbyRaceBtn,              // 大厅显示竞速模式按钮
        ShowRacePopText,                // 竞速界面显示规则提示
        ShowRaceMatchBtn,           // 竞速界面显示开始比赛按钮
        ShowRaceResultDesc,             // 竞速界面显示比赛结果详情
    }


    /// <summary>
    /// Guide phases numbered implicitly 0 to 3: Training, Mastery, Task and Race.
    /// </summary>
    public enum GuideState {
        Training,     // PVE教程级别
        Mastery,      // 专精教程级别
        Task,     // 任务教程级别
        Race     // 竞速比赛引导
    }

    /// <summary>
    /// args is typed as object, so a handler must cast it to whatever type the sender passed.
    /// </summary>
    public delegate void EventDelegate(string name, object args);
}
