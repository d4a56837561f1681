/*
 * Shows the local player's battle panel: rank, own kill count, the highest kill count, the match
 * target and a four-digit countdown. Awake looks up the UI elements, loads the digit sprites,
 * registers the event handlers and draws the first values. After that, Update redraws the clock
 * whenever the remaining time changes, and the kill-info packet handler recomputes the kill texts
 * and rank. OnDestroy removes the handlers that Awake registered.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Event;

namespace SSJJ.Battle
{
    /// <summary>
    /// 对局名中间详细信息
    /// </summary>
    public class MiddlePanelUI_Personal : MonoBehaviour
    {
        Text myRank;
        Text myKill;
        Text aceKillNum;
        Text tgtNum;
        GameObject timeImg;
        Image[] timeImgs = new Image[5];
        Sprite[] timeSprite = new Sprite[10];
        /// <summary>
        /// 击杀机数
        /// </summary>
        int max = 0;


        void Awake()
        {
            myRank = ObjectUtility.FindComponent<Text>("MyRank");
            myKill = ObjectUtility.FindComponent<Text>("MyKill");
            aceKillNum = ObjectUtility.FindComponent<Text>("AceNum");
            tgtNum = ObjectUtility.FindComponent<Text>("TgtNum");
            timeImg = GameObject.Find("TimeImg");
            for (int i = 0; i < 5; i++)
            {
                timeImgs[i] = ObjectUtility.FindComponent<Image>("timeImg" + (i + 1));
            }
            for (int i = 0; i < 10; i++)
            {
                // Loads one sprite per digit 0–9, so that index i in the array draws digit i.
                timeSprite[i] = AssetManager.GetSprite("Scenes/scene_battle_asset", "timeNumber_" + i, "timeNumber");
            }
            // Registers the GenEventable handlers of this panel, such as OnPacket_AllKillInfo.
            EventBehavior.GenEvent(this);
            DrawTgtNum(BattleGameManager.Instance.RoomData);
            UpdateKillInfo(MyPlayerManager.Instance.AllKillInfo);
        }

        int timeRemaining;

        void Update()
        {
            // Polls the timer each frame but redraws only when the value changes.
            if (timeRemaining != TimeManager.Instance.RemainingSectionTime)
            {
                timeRemaining = TimeManager.Instance.RemainingSectionTime;
                DrawTime();
            }
        }

        void DrawTime()
        {
            // Splits the seconds into four digits. For example, 125 seconds gives 2 minutes and 5
            // seconds, which is drawn as 0,2,0,5.
            int min = timeRemaining / 60;
            int sec = timeRemaining % 60;
          
            int D_minten = min / 10;
            int D_minunit = min % 10;
            int D_secten = sec / 10;
            int D_secunit = sec % 10;

            // Skips the whole redraw if the sprite for the tens-of-minutes digit failed to load.
            if (timeSprite[D_minten])
            {
                //标签赋值
                timeImgs[0].overrideSprite = timeSprite[D_minten];
                timeImgs[1].overrideSprite = timeSprite[D_minunit];
                timeImgs[2].overrideSprite = timeSprite[D_secten];
                timeImgs[3].overrideSprite = timeSprite[D_secunit];
            }
        }
        #region 计算排名
        [GenEventable("OnPacket_AllKillInfo")]
        public void OnPacket_AllKillInfo(object args)
        {
            UpdateKillInfo(MyPlayerManager.Instance.AllKillInfo);
        }

        void UpdateKillInfo(IList<OneKillInfoData> list)
        {
            PlayerEntity selfPlayer = MyPlayerManager.Instance.MyEntity;
            if (selfPlayer == null)
                return;

            foreach (var data in list)
            {
                if (data.KillNum > max)
                {
                    max = data.KillNum;

                    aceKillNum.text = LanguageManager.GetString(120)+":" + max;
                }

                if (data.Id == selfPlayer.ID)
                {
                    myKill.text = "我的击杀数："+data.KillNum;
                }
            }
            // Sorts a copy with a bubble sort, so the input list keeps its order.
            OneKillInfoData[] killdata = list.ToArray();
            int length = list.Count;//数组的长度
            //外循环代表趟数
            for (int i = 0; i < length; i++)
            {
                //内循环代表坐标
                for (int e = 0; e < length - i - 1; e++)
                {
                    // Compare is true when the earlier entry has fewer kills, so the swaps sort
                    // the array from most to fewest kills. Equal counts are never swapped and keep
                    // their list order.
                    if (this.Compare(killdata[e],killdata[e+1]))
                    {
                        //调用换位方法，进行连续的双重循环进行逐步排序
                        this.Swap(ref killdata[e], ref killdata[e+1]) ;
                    }
                }
            }
            for (int i = 0;i < killdata.Length;i++)
            {
                // The rank is the position in the sorted array plus one, matched against the
                // snapshot's Self id rather than the entity ID used above.
                if (killdata[i].Id == SnapshotManager.Instance.NowSnapshot.Self)
                {
                    myRank.text = LanguageManager.GetString(122)+"：" + (i + 1);
                }
            }
        }

        public bool Compare(OneKillInfoData date1, OneKillInfoData date2)
        {
            return date1.KillNum < date2.KillNum;
        }

        //换数据的换位办法
        public void Swap(ref OneKillInfoData value1,ref OneKillInfoData value2)
        {
            OneKillInfoData temp = value1;
            
            value1 = value2;
            value2 = temp;
            
        }
        void DrawTgtNum(RoomData data)
        {
            // A WinCondition of 1 or 2 picks which unit string follows the score. Any other value
            // leaves the target text unchanged.
            if (data.WinCondition == 1)
            {
                tgtNum.text = $"{LanguageManager.GetString(123)}:{data.WinScore}{LanguageManager.GetString(124)}";
            }
            else if (data.WinCondition == 2)
            {
                tgtNum.text = $"{LanguageManager.GetString(123)}:{data.WinScore}{LanguageManager.GetString(125)}";
            }
        }
        #endregion
        private void OnDestroy()
        {
            // Removes the handlers registered in Awake, so packets no longer reach this destroyed
            // panel.
            EventBehavior.ClearEvent(this);
        }
    }
}
