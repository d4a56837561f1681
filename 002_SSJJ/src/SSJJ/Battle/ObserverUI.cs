/*
 * Shows a card for the player being observed. ObserverInfoData arrives through the
 * ObserverInfoChange event and is stored by Id. The current snapshot's Observer id selects one
 * stored entry, and on each frame DrawUI combines it with the matching kill record and the local
 * current weapon. The panel stays hidden while either the observed entry or the kill list is
 * missing, and the likes count is only stored when its event arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SSJJ.Event;
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Battle
{
    public class ObserverUI : MonoBehaviour
    {
        public GameObject ObserverGo;
        public Text PlayerNameText;
        public Text PlayerLv;
        public Text PlayerRank;
        public Text ScoreText;
        public Text CurrentScore;
        public Text WeaponName;
        public Image WeaponIcon;
        public Dictionary<int, ObserverInfoData> AllObserverInfo = new Dictionary<int, ObserverInfoData>();
        public int likesCount = 0;
        /// <summary>
        /// Language string ids indexed by RaceRankLv - 1, so rank levels 1 to 7 map to these seven
        /// entries in order.
        /// </summary>
        private int[] ints = new int[] { 524, 525, 526, 527, 529, 528, 522 };

        public void Awake()
        {
            ObserverGo = Loader.ObjectUtility.FindObject("ObserverRoot");
            PlayerNameText = SSJJ.Utility.UIUtility.FindText("PlayerName");
            PlayerLv = SSJJ.Utility.UIUtility.FindText("PlayerLv");
            PlayerRank = SSJJ.Utility.UIUtility.FindText("PlayerRank");
            ScoreText = SSJJ.Utility.UIUtility.FindText("ScoreText");
            CurrentScore = SSJJ.Utility.UIUtility.FindText("CurrentScore");
            WeaponName = SSJJ.Utility.UIUtility.FindText("WeaponName");
            WeaponIcon = SSJJ.Utility.UIUtility.FindImage("WeaponIcon");
            ObserverGo.SetActive(false);
            // The event handlers stay registered from Awake until OnDestroy.
            EventBehavior.GenEvent(this);
        }
        public void Update()
        {
            DrawUI();
        }
        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }
        [GenEventable("ObserverInfoChange")]
        public void ObserverInfoChange(object args)
        {
            ObserverInfoData data = args as ObserverInfoData;
            AddObserverInfo(data);
        }
        [GenEventable("LikesCountChange")]
        public void LikesCountChange(object args)
        {
            likesCount = (int)args;
        }

        public void DrawUI()
        {
            if (ObserverInfo != null && AllKillInfo != null)
            {
                foreach (OneKillInfoData item in AllKillInfo)
                {
                    if (ObserverInfo.Id == item.Id)
                    {
                        PlayerNameText.text = item.PlayerName;
                        int killNum = item.KillNum;
                        int deathNum = item.BeKillNum;
                        // Kills come first and deaths second, so 3 kills and 2 deaths show "3 --
                        // 2".
                        CurrentScore.text = killNum + " -- " + deathNum;
                    }
                }
                PlayerLv.text = "LV. " + ObserverInfo.Lv;
                // RaceRankLv has to be between 1 and 7 to index the rank table.
                PlayerRank.text = Loader.LanguageManager.GetString(ints[ObserverInfo.RaceRankLv - 1]);
                if (MyPlayerManager.Instance.CurrentWeapon != null)
                {
                    SSJJ.UI.WeaponNameColor.SetColorName(WeaponName.gameObject, MyPlayerManager.Instance.CurrentWeapon.WeaponName);
                    // A new icon-loading coroutine is started on every frame that a current weapon
                    // exists, and the image is resized to its sprite right after.
                    StartCoroutine(WeaponIcon.LoadSprite("Weapons/weapon_" + MyPlayerManager.Instance.CurrentWeapon.WeaponName, "icon_" + MyPlayerManager.Instance.CurrentWeapon.WeaponName));
                    WeaponIcon.SetNativeSize();
                    WeaponIcon.enabled = true;
                }
                ObserverGo.SetActive(true);
            }
            else
            {
                ObserverGo.SetActive(false);
            }
        }

        /// <summary>
        /// Returns null when there is no snapshot, when its Observer is 0, or when that id has not
        /// been stored yet.
        /// </summary>
        public ObserverInfoData ObserverInfo
        {
            get
            {
                if (SnapshotManager.Instance.NowSnapshot != null)
                {
                    int observer = SnapshotManager.Instance.NowSnapshot.Observer;
                    if (observer != 0)
                    {
                        if (AllObserverInfo.ContainsKey(observer))
                        {
                            return AllObserverInfo[observer];
                        }
                    }
                }
                return null;
            }
        }
        public IList<OneKillInfoData> AllKillInfo
        {
            get
            {
                return MyPlayerManager.Instance.AllKillInfo;
            }
        }
		
        /// <summary>
        /// Keeps the first data received for each Id and ignores later data with the same Id.
        /// </summary>
        public void AddObserverInfo(ObserverInfoData data)
        {
            if (!AllObserverInfo.ContainsKey(data.Id))
            {
                AllObserverInfo.Add(data.Id, data);
            }
        }
    }
}
