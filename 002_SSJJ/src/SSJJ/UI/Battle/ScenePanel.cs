/*
 * Renders the in-battle HUD and returns to the connection screen when the server reports
 * Disconnect. Each frame, Update checks the server state, updates a running FPS average and
 * rewrites the time, player status, weapon, kill feed and log texts from the manager singletons.
 * Log lines arrive through LogManager's LogEvent and kill reports through KillPlayerInfo. Both are
 * buffered in lists that are trimmed and drawn every frame. Start's subscriptions are undone in
 * OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Server;
using System;
using SSJJ.Model.Weapon;

namespace SSJJ.UI.Battle
{
    public class ScenePanel : MonoBehaviour
    {
        /// <summary>
        /// 战斗设置界面GameObject
        /// </summary>
        public GameObject SettingPanel;

        /// <summary>
        /// 连接GameObject
        /// </summary>
        public GameObject ConnectPanel;

        public Text TimeText;

        public Text FPSText;

        public Text WeaponText;

        public Text KillText;

        public Text LogText;

        public bool ShowLogs = true;

        public void Start()
        {

            // The panel starts hidden and is shown by ConnectPanel once the server reports
            // Connected.
            gameObject.SetActive(false);

            LogManager.Instance.LogEvent += addLog;

            // Paired with EventBehavior.ClearEvent in OnDestroy; KillPlayerInfo below carries the
            // GenEventable attribute.
            EventBehavior.GenEvent(this);

            //计算fps计算的时间间隔
            timeLeft = updateInterval;
        }

        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
            LogManager.Instance.LogEvent -= addLog;
        }

        public void OnSettingButtonClicked()
        {
            SettingPanel.SetActive(!SettingPanel.activeSelf);
        }

        public void OnDisconnectButtonClicked()
        {
            BattleGameManager.Instance.Server.Disconnect();
        }

        public void Update()
        {

            switch (BattleGameManager.Instance.Server.State)
            {

                // Deactivation takes effect after this frame, so the HUD drawing below still runs
                // once more.
                case BattleServerState.Disconnect:
                    ConnectPanel.SetActive(true);
                    gameObject.SetActive(false);
                    SettingPanel.SetActive(false);
                    break;
                case BattleServerState.Connecting:
                    break;
                case BattleServerState.Connected:
                    break;
            }
            //帧数统计
            updateFPS();
            //绘制时间
            drawTime();
            //绘制帧数等
            drawFPS();
            //绘制武器信息
            drawWeapon();
            //绘制击杀信息
            drawKillInfo();
            //绘制log
            drawLog();
        }

        //计算FPS
        private float updateInterval = 0.5f;    //固定时间间隔

        private float timeLeft = 0.0f;
        private float accum = 0.0f;
        private float frames = 0.0f;

        private float fps = 0.0f;

        /// <summary>
        /// Averages the per-frame rate timeScale / deltaTime over windows of about updateInterval
        /// seconds. For example, 30 frames of 1/60 s at timeScale 1 add 1800 to accum, and 1800 /
        /// 30 gives 60. The window then restarts, so fps changes only every half second.
        /// </summary>
        private void updateFPS()
        {
            timeLeft -= Time.deltaTime;
            accum += Time.timeScale / Time.deltaTime;
            frames++;

            if (timeLeft <= 0.0f)
            {
                fps = (accum / frames);
                timeLeft = updateInterval;
                accum = 0.0f;
                frames = 0;
            }
        }

        private void drawTime()
        {
            // For example, 125 seconds gives minute 2 and second 5, shown as 02:05.
            int restTime = TimeManager.Instance.RemainingSectionTime;
            int minute = restTime / 60;
            int second = restTime % 60;
            TimeText.text = string.Format("{0:d2}:{1:d2}", minute, second);
        }

        private void drawFPS()
        {
            string txt = "FPS : " + fps.ToString("f2") + "  Fov : " + SettingManager.Instance.Fov + "\r\n\r\n";

            //自己
            PlayerEntity myEntity = MyPlayerManager.Instance.MyEntity;
            OneKillInfoData myKillInfo = MyPlayerManager.Instance.MyKillInfo;
            // Without a player entity only the FPS and Fov line is shown; a missing kill record
            // reads 0 / 0.
            if (myEntity != null)
            {
                // Team 1 gets the first label and every other team value gets the second.
                string myTeam = myEntity.Team == 1 ? "匪" : "警";
                string killNum = myKillInfo != null ? myKillInfo.KillNum + " / " + myKillInfo.BeKillNum : "0 / 0";
                txt += "Name : " + myEntity.PlayerName + " ( " + myTeam + " )\r\n";
                txt += "HP : " + myEntity.HP + " / " + myEntity.MaxHP + "  战绩：" + killNum + "\r\n";
            }

            FPSText.text = txt;
        }

        private void drawWeapon()
        {
            BaseWeapon weapon = MyPlayerManager.Instance.CurrentWeapon;
            // With no current weapon, the previous weapon text is left as it was.
            if (weapon == null)
                return;
            WeaponText.text = weapon.WeaponName + "  " + weapon.Clip + " / " + weapon.CarryClip;
        }

        private IList<string> logs = new List<string>();
        /// <summary>
        /// Keeps the 10 most recent entries: adding an 11th removes the oldest at index 0.
        /// </summary>
        private void addLog(string log)
        {
            logs.Add(log);
            if (logs.Count > 10)
                logs.RemoveAt(0);
        }

        /// <summary>
        /// killInfos and killInfoTime are parallel lists: entry i of each describes the same kill,
        /// and both are added to and removed from together.
        /// </summary>
        private IList<KillPlayerInfoData> killInfos = new List<KillPlayerInfoData>();

        private IList<DateTime> killInfoTime = new List<DateTime>();
        private float killInfoShowTime = 3000;    //击杀信息显示3秒时间

        [GenEventable("KillPlayerInfo")]
        public void KillPlayerInfo(object args)
        {
            addKillInfo(args as KillPlayerInfoData);
        }

        private void addKillInfo(KillPlayerInfoData data)
        {
            killInfos.Add(data);
            killInfoTime.Add(DateTime.Now);
        }

        /// <summary>
        /// Counts entries older than killInfoShowTime milliseconds and removes that many from the
        /// front. This relies on entries being appended in arrival order, so the expired ones are
        /// the oldest.
        /// </summary>
        private void checkKillInfo()
        {
            int checkKillInfo = 0;
            foreach (var killTime in killInfoTime)
            {
                if ((DateTime.Now - killTime).TotalMilliseconds >= killInfoShowTime)
                    checkKillInfo++;
            }
            for (int i = 0; i < checkKillInfo; i++)
            {
                killInfos.RemoveAt(0);
                killInfoTime.RemoveAt(0);
            }
        }

        private void drawKillInfo()
        {
            checkKillInfo();
            string killInfoString = "";
            int drawInfoStart = 0;
            // Only the five newest kills are drawn, oldest first; with 7 entries, drawing starts
            // at index 2.
            if (killInfos.Count > 5)
                drawInfoStart = killInfos.Count - 5;
            for (int i = drawInfoStart; i < killInfos.Count; i++)
            {
                var killInfo = killInfos[i];
                string killTeam = killInfo.KillTeam == 1 ? "匪" : "警";
                string bekillTeam = killInfo.BekillTeam == 1 ? "匪" : "警";
                string attackType = " 杀了 ";
                if (killInfo.Headshot) attackType = " 爆头 ";
                // Wallshot is checked last, so a kill flagged as both headshot and wallshot is
                // labelled as a wall shot.
                if (killInfo.Wallshot) attackType = " 穿墙 ";
                killInfoString += killInfo.KillPlayerName + "(" + killTeam + ")" + attackType + killInfo.BeKillPlayerName + "(" + bekillTeam + ")" + "\r\n";
            }
            KillText.text = killInfoString;
        }

        private void drawLog()
        {
            if (!ShowLogs)
                return;
            string logTxt = "";
            // Iterates backwards so the newest log line is on top, with no trailing line break.
            for (int i = logs.Count - 1; i >= 0; i--)
            {
                logTxt += logs[i];
                if (i > 0)
                    logTxt += "\r\n";
            }
            LogText.text = logTxt;
        }
    }
}
