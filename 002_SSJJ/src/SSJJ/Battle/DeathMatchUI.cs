/*
 * Drives the death-match revive HUD by turning event data into a timed progress bar, short-lived
 * popup panels, help and revive text lines, sounds and a revive effect. Start looks up every UI
 * object and then registers the handlers with EventBehavior. ProgressData arms one of two timers,
 * and Update advances it each frame into the shared Slider. DeathMatchMessageData dispatches on
 * the message type. Popups are hidden by named Invoke callbacks, and text lines go into two lists
 * that a Refresh coroutine hands to a Show coroutine once the previous run reports it has
 * finished, so several players' messages appear one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Model.Entity;
using SSJJ.Sound;
using SSJJ.UI;
using UnityEngine;
using UnityEngine.UI;
using Loader;

namespace SSJJ.Battle
{
    /// <summary>
    /// Start must run before any event reaches the handlers, because the UI references are only
    /// filled in there.
    /// </summary>
    class DeathMatchUI : MonoBehaviour
    {
        /// <summary>
        /// Shared by both revive timers; whichever timer is active writes its fraction into it, and
        /// either one hides it when it ends.
        /// </summary>
        public Slider progress;

        /// <summary>
        /// Assigned in Start, so it points to the DeathMatchUI whose Start ran last.
        /// </summary>
        public static DeathMatchUI instance;

        /// <summary>
        /// 复活队友进度条时间计时器
        /// </summary>
        private float mereliveplayerTimer;
        /// <summary>
        /// 自己被复活进度条时间计时器
        /// </summary>
        private float playerrelivemeTimer;

        /// <summary>
        /// 复活队友进度条时间
        /// </summary>
        private float mereliveplayerTime;
        /// <summary>
        /// 自己被复活进度条时间
        /// </summary>
        private float playerrelivemeTime;

        private Camera mainCamera;

        private GameObject ReliveFriendSuccessed;
        private GameObject RelivedSuccessed;
        private GameObject NoRelive;
        private GameObject LimitRelive;
        private GameObject Reliving;

        private Text ReliveFriendSuccessed_PlayerName;
        private Text RelivedSuccessed_PlayerName;

        private Text ReliveMessage;
        private Text HelpMessage;


        /// <summary>
        /// Set by ProgressData and cleared by Update once the matching timer passes its duration,
        /// or by ProgressData when a zero time arrives.
        /// </summary>
        public bool mereliveplayerProgress = false;
        public bool playerrelivemeProgress = false;
        /// <summary>
        /// Holds the last object passed to Show.
        /// </summary>
        GameObject showObject = null;

        //用于同屏多个玩家进行救助消息，所以弄个队列管理
        public List<Message> helpmessageQuene = new List<Message>();
        public List<Message> relivemessageQuene = new List<Message>();
        /// <summary>
        /// True while no ShowHelpMessage run is mid-display; RefreshHelpMessage waits on it before
        /// starting a new run.
        /// </summary>
        bool hasFinishShowLastHelpMessage = true;
        /// <summary>
        /// Set by RefreshHelpMessage to ask a running ShowHelpMessage to stop after its current
        /// line and hand the rest back to the queue.
        /// </summary>
        bool exitHelpQueneFlag = false;
        /// <summary>
        /// Same pair for revive lines, used by RefreshReliveMessage and ShowReliveMessage.
        /// </summary>
        bool hasFinishShowLastReliveMessage = true;
        bool exitReliveQueneFlag = false;

        /// <summary>
        /// Hides every panel and the slider and blanks the texts, so nothing shows until an event
        /// arrives. Registration comes last, so no handler can run while these references are still
        /// null.
        /// </summary>
        private void Start()
        {
            instance = this;
            ReliveMessage = ObjectUtility.FindComponent<Text>("ReliveMessage");
            HelpMessage = ObjectUtility.FindComponent<Text>("HelpMessage");
            ReliveFriendSuccessed_PlayerName = ObjectUtility.FindComponent<Text>("ReliveFriendSuccessed_PlayerName");
            RelivedSuccessed_PlayerName = ObjectUtility.FindComponent<Text>("RelivedSuccessed_PlayerName");

            ReliveFriendSuccessed = ObjectUtility.FindObject("ReliveFriendSuccessed");
            RelivedSuccessed = ObjectUtility.FindObject("RelivedSuccessed");
            NoRelive = ObjectUtility.FindObject("NoRelive");
            LimitRelive = ObjectUtility.FindObject("LimitRelive");
            Reliving = ObjectUtility.FindObject("Reliving");

            progress = ObjectUtility.FindComponent<Slider>("Progress");

            ReliveFriendSuccessed.SetActive(false);
            RelivedSuccessed.SetActive(false);
            NoRelive.SetActive(false);
            LimitRelive.SetActive(false);
            Reliving.SetActive(false);
            progress.gameObject.SetActive(false);

            // GameObject.Find returns null when no object named Eye exists, and GetComponent then
            // throws, which stops the rest of Start, including the event registration.
            mainCamera = GameObject.Find("Eye").GetComponent<Camera>();
            ReliveMessage.text = "";
            ReliveFriendSuccessed_PlayerName.text = "";
            RelivedSuccessed_PlayerName.text = "";
            HelpMessage.text = "";

            EventBehavior.GenEvent(this);
        }

        public void OnDestroy()
        {
            // Unregisters so that events raised after destruction do not reach this component.
            EventBehavior.ClearEvent(this);
        }
        
        /// <summary>
        /// Each active timer grows by the frame time and sets the slider to elapsed over total. For
        /// example, with a 2 s duration, after 0.5 s the value is 0.25; once the timer exceeds 2 s
        /// it resets and the slider hides. If both timers run, the second block writes last in each
        /// frame.
        /// </summary>
        public void Update()
        {
            if (playerrelivemeProgress)
            {
                playerrelivemeTimer += Time.deltaTime;
                if (playerrelivemeTimer > playerrelivemeTime)
                {
                    playerrelivemeTimer = 0;
                    playerrelivemeProgress = false;
                    progress.gameObject.SetActive(false);
                }
                else
                {
                    progress.gameObject.SetActive(true);
                    progress.value = playerrelivemeTimer / playerrelivemeTime;
                }
            }
            if (mereliveplayerProgress)
            {
                mereliveplayerTimer += Time.deltaTime;
                if (mereliveplayerTimer > mereliveplayerTime)
                {
                    mereliveplayerTimer = 0;
                    mereliveplayerProgress = false;
                    progress.gameObject.SetActive(false);
                }
                else
                {
                    progress.gameObject.SetActive(true);
                    progress.value = mereliveplayerTimer / mereliveplayerTime;
                }
            }
        }

        [GenEventable(new string[] { "ProgressData" })]
        public void ProgressData(object args)
        {
            ProgressData progressData = args as ProgressData;
            switch (progressData.Type)
            {
                case ProgressType.PLAYERRELIVEME:
                    if (progressData.Time == 0)
                    {
                        playerrelivemeProgress = false;
                        playerrelivemeTimer = 0;
                        progress.gameObject.SetActive(false);
                    }
                    else
                    {
                        playerrelivemeProgress = true;
                        playerrelivemeTimer = 0;
                        playerrelivemeTime = progressData.Time / 1000;
                    }
                    break;
                case ProgressType.MERELIVEPLAYER:
                    if (progressData.Time == 0)
                    {
                        mereliveplayerProgress = false;
                        mereliveplayerTimer = 0;
                        progress.gameObject.SetActive(false);
                    }
                    else
                    {
                        mereliveplayerProgress = true;
                        mereliveplayerTimer = 0;
                        mereliveplayerTime = progressData.Time / 1000;
                    }
                    break;
                default:
                    break;
            }
            
        }

        [GenEventable(new string[] { "DeathMatchMessageData" })]
        public void DeathMatchMessageData(object args)
        {
            DeathMatchMessageData deathMatchMessageData = args as DeathMatchMessageData;
            switch (deathMatchMessageData.type)
            {
                case DeathMatchMessageType.RELIVE_PLAYER:
                    // The revive text line is queued only for the local player's team, while the
                    // kill-feed entry below is raised for every team.
                    if (deathMatchMessageData.team == MyPlayerManager.Instance.MyEntity.Team)
                    {
                        string relivePlayerMessage = BattleMessageConstant.GetRelivePlayerMessage(deathMatchMessageData.randSay);
                        // The %s1 placeholder takes the reviving player's name and %s2 takes the
                        // revived player's name.
                        relivePlayerMessage = relivePlayerMessage.Replace("%s1", deathMatchMessageData.playerName);
                        relivePlayerMessage = relivePlayerMessage.Replace("%s2", deathMatchMessageData.targetPlayerName);
                        Message message = new Message();
                        message.id = deathMatchMessageData.id;
                        message.message = relivePlayerMessage;
                        relivemessageQuene.Add(message);
                        // Each queued line starts its own refresh, which interrupts any run in
                        // progress so the queue is reread.
                        StartCoroutine(RefreshReliveMessage());
                    }
                    // Reuses the kill feed to announce a revive: the weapon is "relive", and both
                    // sides carry the same team.
                    KillPlayerInfoData killPlayerInfoData = new KillPlayerInfoData();
                    killPlayerInfoData.KillPlayerName = deathMatchMessageData.playerName;
                    killPlayerInfoData.BeKillPlayerName = deathMatchMessageData.targetPlayerName;
                    killPlayerInfoData.WeaponName = "relive";
                    killPlayerInfoData.KillTeam = killPlayerInfoData.BekillTeam = deathMatchMessageData.team;
                    EventManager.Instance.RaiseEvent("KillPlayerInfo", killPlayerInfoData, null, true);
                    break;
                case DeathMatchMessageType.SEND_HELP:
                    if (MyPlayerManager.Instance.isObserver)//观察者不显示
                        return;
                    string helpMessage = BattleMessageConstant.GetHelpMessage(deathMatchMessageData.randSay);
                    helpMessage = helpMessage.Replace("%s1", deathMatchMessageData.playerName);
                    Message message2 = new Message();
                    message2.id = deathMatchMessageData.id;
                    message2.message = helpMessage;
                    helpmessageQuene.Add(message2);
                    // Help lines go through their own queue and are shown for 5 s each, separately
                    // from revive lines.
                    StartCoroutine(RefreshHelpMessage());
                    break;
                case DeathMatchMessageType.CANCEL_HELP:
                    if (MyPlayerManager.Instance.isObserver)
                        return;
                    // Drops the pending help line that has this id.
                    RemoveHelpMessage(deathMatchMessageData.id);
                    break;
                case DeathMatchMessageType.RELIVE_SOUND:
                    AudioClip helpclip = SoundManager.GetSound("helpRelive", "Sound/sound_death");
                    // The sound is placed relative to the local player, using the x, y and z
                    // carried by the message.
                    StartCoroutine(PlayReliveSound(helpclip, MyPlayerManager.Instance.MyEntity, deathMatchMessageData));
                    break;
                // No action is taken for this type.
                case DeathMatchMessageType.CLEAN_ALL_MESSAGE:
                    break;
                case DeathMatchMessageType.LIMIT_RELIVE:
                    if (MyPlayerManager.Instance.isObserver)
                        return;
                    // In the blade stronghold race type the limit popup is suppressed.
                    if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))//夺旗赛的复活不受到限制
                        break;
                    Show(LimitRelive);
                    break;
                case DeathMatchMessageType.RELIVE_SELF:
                    Show(Reliving, 3);
                    break;
                case DeathMatchMessageType.RELIVE_FRIEND:
                    if (MyPlayerManager.Instance.isObserver)
                        return;
                    AudioClip clip = SoundManager.GetSound("relive", "Sound/sound_death");
                    SoundManager.PlaySound(clip, 1f, true);
                    // The panel text is the fixed prefix followed by the name of the revived
                    // teammate.
                    ReliveFriendSuccessed_PlayerName.text = "成功救助 " + deathMatchMessageData.playerName;
                    Show(ReliveFriendSuccessed);
                    break;
                case DeathMatchMessageType.NO_PLAYER_RELIVE_YOU:
                    if (MyPlayerManager.Instance.isObserver)
                        return;
                    Show(NoRelive);
                    break;
                case DeathMatchMessageType.RELIVEPLAYER_E:
                    if (MyPlayerManager.Instance.isObserver)
                        return;
                    SoundManager.PlaySound("relive", 1f, true);
                    RelivedSuccessed_PlayerName.text = deathMatchMessageData.playerName + " 救助了你";
                    Show(RelivedSuccessed);

                    // The effect is spawned at the local player's snapshot position and destroyed
                    // after 1.5 s.
                    GameObject reliveEffect = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_death", "ReliveEffect"), SnapshotManager.Instance.GetEntityPositionUnity(MyPlayerManager.Instance.MyEntity.ID), Quaternion.identity) as GameObject;
                    UnityEngine.Object.Destroy(reliveEffect, 1.5f);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Plays the clip at the message position minus the local player's position, using the
        /// player's view yaw. It waits for the clip's length and then plays it a second time.
        /// </summary>
        IEnumerator PlayReliveSound(AudioClip clip, PlayerEntity MyEnity, DeathMatchMessageData deathMatchMessageData)
        {
            Vector3D point = new Vector3D();
            PlayerEntity Myplayer = MyPlayerManager.Instance.MyEntity;
            point.x = deathMatchMessageData.x - Myplayer.X;
            point.y = deathMatchMessageData.y - Myplayer.Y;
            point.z = deathMatchMessageData.z - Myplayer.Z;

            SoundManager.PlaySound(clip, point, 0, (float)Myplayer.ViewYaw, 1, 3000, false, true);
            yield return new WaitForSeconds(clip.length);

            //再播一遍，确保完全播放完
            SoundManager.PlaySound(clip, point, 0, (float)Myplayer.ViewYaw, 1, 3000, false, true);
        }


        /// <summary>
        /// Activates the panel and schedules its hide by method name: LimitRelive and NoRelive hide
        /// after 2 s, Reliving, ReliveFriendSuccessed and RelivedSuccessed after 3 s. Panels are
        /// matched by GameObject name. Showing a panel again before its hide fires queues another
        /// Invoke, so the earlier deadline hides it.
        /// </summary>
        void Show(GameObject go, float time = 3)
        {
            showObject = go;
            go.SetActive(true);
            if(go.name.Equals(LimitRelive.name))
                Invoke("DisMissLimitRelive", 2);
            else if(go.name.Equals(Reliving.name))
                Invoke("DisMissReliving", 3);
            else if (go.name.Equals(ReliveFriendSuccessed.name))
                Invoke("DisMissReliveFriendSuccessed", 3);
            else if(go.name.Equals(NoRelive.name))
                Invoke("DisMissNoRelive", 2);
            else if(go.name.Equals(RelivedSuccessed.name))
                Invoke("DisMissRelivedSuccessed", 3);
        }

        /// <summary>
        /// These methods are called only through Invoke strings in Show, so renaming any of them
        /// silently stops its panel from hiding.
        /// </summary>
        void DisMissLimitRelive()
        {
            LimitRelive.SetActive(false);
        }

        void DisMissReliving()
        {
            Reliving.SetActive(false);
        }

        void DisMissReliveFriendSuccessed()
        {
            ReliveFriendSuccessed.SetActive(false);
        }

        void DisMissNoRelive()
        {
            NoRelive.SetActive(false);
        }

        void DisMissRelivedSuccessed()
        {
            RelivedSuccessed.SetActive(false);
        }


        /// <summary>
        /// Moves the queued lines into a local snapshot and clears the queue, then shows the first
        /// line for 5 s and removes it, with the counter never advancing. If a refresh raised the
        /// exit flag meanwhile, the remaining lines go back to the front of the queue and the loop
        /// stops. For example, with three lines and a new one arriving during the first, the first
        /// is removed after its 5 s and the other two are placed ahead of the new one for the next
        /// run.
        /// </summary>
        public IEnumerator ShowHelpMessage()
        {
            exitHelpQueneFlag = false;
            List<Message> templist = new List<Message>();
            templist.AddRange(helpmessageQuene);
            helpmessageQuene.Clear();
            for (int i = 0; i < templist.Count; )
            {
                hasFinishShowLastHelpMessage = false;
                if (templist.Count > 0)
                {
                    HelpMessage.text = templist[0].message;
                    yield return new WaitForSeconds(5);
                    templist.RemoveAt(0);
                }
                if (exitHelpQueneFlag)
                {
                    helpmessageQuene.InsertRange(0, templist);
                    break;
                }
            }
            // Reporting completion here lets a waiting RefreshHelpMessage start the next run.
            hasFinishShowLastHelpMessage = true;


            HelpMessage.text = "";
            yield return null;
        }

        /// <summary>
        /// Raises the exit flag so a running display stops after its current line, waits a frame at
        /// a time until that run reports completion, and then starts a fresh ShowHelpMessage by
        /// name.
        /// </summary>
        IEnumerator RefreshHelpMessage()
        {
            exitHelpQueneFlag = true;
            while (!hasFinishShowLastHelpMessage)
            {
                yield return null;
            }
            StartCoroutine("ShowHelpMessage");
        }

        /// <summary>
        /// Reads the live queue instead of a snapshot. The counter stays put, so each removal at i
        /// brings the next message to the same index.
        /// </summary>
        public IEnumerator ShowReliveMessage()
        {
            exitReliveQueneFlag = false;

            for (int i = 0; i < relivemessageQuene.Count; )
            {
                // Cleared on every line so a concurrent refresh keeps waiting until this run ends.
                hasFinishShowLastReliveMessage = false;
                ReliveMessage.text = relivemessageQuene[i].message;
                yield return new WaitForSeconds(3);
                // The line is removed only after its 3 s display, so an exit request still drops
                // the current line and leaves the rest in the live queue for the next run.
                relivemessageQuene.RemoveAt(i);
                if (exitReliveQueneFlag)
                    break;
            }
            hasFinishShowLastReliveMessage = true;

            // Blanks the text after the last line or after an early exit.
            ReliveMessage.text = "";
            yield return null;
        }

        /// <summary>
        /// Mirrors RefreshHelpMessage for revive lines.
        /// </summary>
        IEnumerator RefreshReliveMessage()
        {
            exitReliveQueneFlag = true;
            while (!hasFinishShowLastReliveMessage)
            {
                yield return null;
            }
            StartCoroutine("ShowReliveMessage");
        }

        /// <summary>
        /// Searches only the pending help queue and removes the first entry with a matching id,
        /// then blanks the visible help text. Lines already moved into a running ShowHelpMessage
        /// snapshot are not in this list.
        /// </summary>
        void RemoveHelpMessage(int id)
        {
            for (int i = 0; i < helpmessageQuene.Count; i++)
            {
                if (helpmessageQuene[i].id == id)
                {
                    if (helpmessageQuene.Count > i)
                    {
                        StopCoroutine(RefreshHelpMessage());
                        StopCoroutine(ShowHelpMessage());
                        helpmessageQuene.RemoveAt(i);
                        HelpMessage.text = "";
                    }
                    break;
                }
            }
        }
    }
}
