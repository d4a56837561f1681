/*
 * Runs a recharge-then-claim panel for remote activity 638. Start finds the template for ActID,
 * writes a fixed time-limit label, sets flag25 from the user's activity ids and then draws the
 * state. The state combines three sources: a payment after the activity start, the PlayerPrefs key
 * "hasFinish25" (2 after a payment event, 1 after a successful claim), and flag25. Until a payment
 * is seen, the button opens the recharge panel; after that it sends a getActReward claim. Events
 * from the server update the PlayerPrefs key and redraw the state.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace  SSJJ.Lobby
{
	public class ActivityType25 : MonoBehaviour
	{

		private Text			progressText;			//进度文字
		

		private Text			btnText;
		private Button			btn;

		private int 			defaultRet = 1;			//ret统一为1
		private bool 			flag25 = false;
		public  DateTime		OpenDay;
		private DateTime 		tomorrow;
		private int 			gold = 0;
		private bool			sendMessaage = false;

		private GameObject		ProgressObj1;
		private GameObject		ProgressObj2;
		private Transform[] 	Days;
		private Button[]		GetBtns;
		private Text[]			CompleteNumText;
		private Text			restTime;
		public  int				ActID = 25;
		
		private SSJJ.Model.TplActivityList 	actInfo;
		private Model.TplActivity			acts;
		

		/// <summary>
		/// Cleared by showCurrentState once a payment is detected; getReward uses it to choose
		/// between recharging and claiming.
		/// </summary>
		private bool			openRecharge = true;

		private float			deltaT = 0f;

		public void Awake()
		{
			btn = ObjectUtility.FindComponent<Button>("rechargeButton");
			btnText = ObjectUtility.FindComponentInChild<Text>(btn.transform,"Text");
			btn.onClick.AddListener(getReward);
			restTime = ObjectUtility.FindComponent<Text>("restTime");
			progressText = ObjectUtility.FindComponent<Text>("progressText");
			EventManager.Instance.Event += eventHandler;
		}

		public void Start()
		{
			// Midnight of the day after OpenDay, built by dropping the time of day from OpenDay
			// plus one day.
			tomorrow = OpenDay.AddDays (1);
			tomorrow = new DateTime(tomorrow.Year,tomorrow.Month,tomorrow.Day);//次日0点
			List<SSJJ.Model.TplActivityList> templ = TplManager.Instance.getActivityList ();
			// actInfo stays null when no entry has this ActID, so such a template must exist
			// before the lookup on the next lines.
			for (int i = 0; i < templ.Count; i++) {
				if (templ [i].id == ActID) {
					actInfo = templ [i];
					break;
				}
			}
			acts = TplManager.Instance.getActivityInfo () [actInfo.activity [0]];
			
			// currentActIsDone must run before showCurrentState because the latter reads flag25.
			showRestTime ();
			currentActIsDone ();
			showCurrentState ();
			
		}

		public void Update()
		{
		}

		private void getReward ()
		{
			// Opens recharge only while unclaimed and unpaid; every other case sends the claim for
			// 638 with payload {"packIndex":0}.
			if (!flag25 && openRecharge) {
				LobbyManager.Instance.Scene.openRechargeUIPanel ();
				return;
			} else {
				ArrayList list = new ArrayList ();
				list.Add (638);
				list.Add ("{\"packIndex\":" + 0 + "}");
				LobbyManager.Instance.callRemote ("getActReward", list);
			}
		}

		public void OnDestroy()
		{
			EventManager.Instance.Event -= eventHandler;
		}

		/// <summary>
		/// 显示活动剩余时间
		/// </summary>
		private void showRestTime()
		{
			System.DateTime dt = acts.endTime.Date;
			StringBuilder sb = new StringBuilder();
			sb.Append("活动时限: <color=#F2D536FF>");
			sb.Append("永久");
			sb.Append("</color>");
			restTime.text = sb.ToString();
		}
		
		private void eventHandler(string name, System.Object args)
		{
			// Setting 2 keeps the paid state across reopening the panel, even before lastPayTime
			// is refreshed.
			if (name == "onChangeUserPayCountAndLastPayTime") {
				PlayerPrefs.SetInt("hasFinish25", 2);
				showCurrentState();
			}
			if(name == "onGetActReward")
			{
				ArrayList arl = args as ArrayList;
				// args must be an ArrayList of [int ret, string items, int activityId]; the casts
				// throw on any other shape.
				int ret = (int)arl[0];
				string itemString = arl[1] as string;
				int activityId = (int)arl[2];
				Debug.Log("ret" + ret + "itemString" +itemString+"activityId"+activityId);
				if(ret != 1){
					progressText.text = "0/10";
				}
				// A successful claim for 638 sets the key to 1, which the redraw shows as claimed.
				if(ret == 1 && activityId == 638)
				{
					PlayerPrefs.SetInt("hasFinish25", 1);
					showCurrentState();
				}
			}
		}

		/// <summary>
		/// 显示进度文字
		/// flag25为true表示已领取;
		/// </summary>
		private void showCurrentState ()
		{
			// lastPayTime is compared in milliseconds from the Unix epoch taken in local time.
			// Ticks are 100 ns, so dividing by 10000 gives milliseconds; a payment later than the
			// activity start counts as done.
			long pt = LobbyManager.Instance.userInfo.lastPayTime;
			DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1, 0, 0, 0, 0));
			long time = (acts.startTime.Ticks - startTime.Ticks) / 10000;
			if(pt > time)
			{
				progressText.text = "10/10";
				openRecharge = false;
				btnText.text = "领取";
				btn.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow", null);
				
			}
			// The checks run in sequence and later ones overwrite earlier text, so a claimed state
			// (key 1 or flag25) replaces the paid state.
			if(PlayerPrefs.GetInt ("hasFinish25") == 2)
			{
				progressText.text = "10/10";
				openRecharge = false;
				btnText.text = "领取";
				btn.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow", null);
				
			}
			if(PlayerPrefs.GetInt ("hasFinish25") == 1)
			{
				progressText.text = "10/10";
				btnText.text = "已领取";
				btn.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey", null);
				btn.enabled = false;
				ActivityProxy ap = LobbyManager.Instance.activityProxy;
				// Reports activity 638 as state 2 to the activity proxy.
				ap.setActivityState (638, 2);
			}
			if (flag25)
			{
				progressText.text = "10/10";
				btnText.text = "已领取";
				btn.image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey", null);
				btn.enabled = false;
			}

		}

		/// <summary>
		/// 本天直充是否领取
		/// </summary>
		private void currentActIsDone ()
		{
			// An "638-1" entry in activityIds marks this reward as already claimed.
			flag25 = LobbyManager.Instance.userInfo.activityIds.Contains("638-1");
			Debug.Log("当前活动是否完成" + flag25);
		}

		/// <summary>
		/// 获取对应id的语言包
		/// </summary>
		private string getStr(int id)
		{
			return LanguageManager.GetString(id);
		}
	}
}
