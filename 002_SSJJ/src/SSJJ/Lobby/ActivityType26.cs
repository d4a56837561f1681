/*
 * Runs a panel for remote activity 639 that sends its claim as soon as Start runs, with payload
 * {"packIndex":0}. Start finds the template for ActID and shows the countdown to its end time;
 * Update refreshes that countdown about once a second. The button is not wired, and the
 * onGetActReward handler sets the progress and button text from the returned ret, where -3 shows
 * as already claimed.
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
	public class ActivityType26 : MonoBehaviour
	{
		private Text			progressText;			//进度文字
		

		private Text			btnText;
		private Button			btn;
		public  DateTime		OpenDay;
		private DateTime 		tomorrow;

		private Text			restTime;
 		
		public  int				ActID = 26;
		
		private SSJJ.Model.TplActivityList 	actInfo;
		private Model.TplActivity			acts;
		

		

		public void Awake()
		{
			btn = ObjectUtility.FindComponent<Button>("rechargeButton");
			btnText = ObjectUtility.FindComponentInChild<Text>(btn.transform,"Text");
			restTime = ObjectUtility.FindComponent<Text>("restTime");
			progressText = ObjectUtility.FindComponent<Text>("progressText");
			EventManager.Instance.Event += eventHandler;
		}

		public void Start()
		{
			tomorrow = OpenDay.AddDays (1);
			tomorrow = new DateTime(tomorrow.Year,tomorrow.Month,tomorrow.Day);//次日0点
			List<SSJJ.Model.TplActivityList> templ = TplManager.Instance.getActivityList ();
			for (int i = 0; i < templ.Count; i++) {
				if (templ [i].id == ActID) {
					actInfo = templ [i];
					break;
				}
			}
			// The countdown reads acts.endTime, so a template matching ActID is required.
			acts = TplManager.Instance.getActivityInfo () [actInfo.activity [0]];
			
			showRestTime ();

			// The claim is sent every time the panel starts; whether it is already claimed is
			// learned only from the reply.
			getReward();
		}

		private float deltaT = 0;
		public void Update()
		{
			deltaT += Time.deltaTime;
			// Reset to zero rather than subtracting, so the overshoot past 0.99 s is dropped on
			// each tick.
			if (deltaT > 0.99f)
			{
				deltaT = 0f;
				showRestTime();
			}
		}

		private void getReward ()
		{
			ArrayList list = new ArrayList ();
			list.Add (639);
			list.Add ("{\"packIndex\":" + 0 + "}");
			LobbyManager.Instance.callRemote ("getActReward", list);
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
			System.DateTime now = LobbyTimeManager.Instance.getServerTime();

			TimeSpan ts = acts.endTime-now;
			// Less than half a second left counts as ended.
			if (ts.TotalSeconds < 0.5)
			{
				restTime.text = "活动已结束";
			}
			else
			{
			
				StringBuilder	sb = new StringBuilder();
				sb.Append("活动倒计时 : <color=#FECA39FF>");
				// Built from the TimeSpan parts: 1 day 3 h 4 min 5 s gives "1" + string 437 + "3"
				// + string 547 + "4分5秒".
				sb.Append(ts.Days);
				sb.Append(Loader.LanguageManager.GetString(437));
				sb.Append(ts.Hours);
				sb.Append(Loader.LanguageManager.GetString(547));
				sb.Append(ts.Minutes);
				sb.Append("分");
				sb.Append(ts.Seconds);
				sb.Append("秒后结束</color>");
				restTime.text = sb.ToString();
			}

		}
		
		private void eventHandler(string name, System.Object args)
		{
			if(name == "onGetActReward")
			{
				ArrayList arl = args as ArrayList;
				int ret = (int)arl[0];
				string itemString = arl[1] as string;
				int activityId = (int)arl[2];
				Debug.Log("ret" + ret + "itemString" +itemString+"activityId"+activityId);
				// Any non-success result first sets 0/100; -3 then overwrites that with the
				// claimed state and disables the button.
				if(ret != 1){
					progressText.text = "进度0/100";
				}
				if (ret == -3) {
					progressText.text = "进度100/100";
					btnText.text = "已领取";
					btn.enabled = false;
				}
			}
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
