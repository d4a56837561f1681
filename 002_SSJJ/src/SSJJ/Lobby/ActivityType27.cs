/*
 * Runs a one-time purchase panel for remote activity 640. Start finds the template for ActID, sets
 * flag27 when the user's activity ids contain "640-1", draws the bought state and shows the
 * countdown, which Update refreshes about once a second. A click while not bought checks the
 * client-side gold against 880 and either shows a notice or calls the buyActivityPack remote. A
 * successful onGetActReward for 640 stores "hasFinish27" = 1 in PlayerPrefs, sets flag27 and grays
 * the button.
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
	public class ActivityType27 : MonoBehaviour
	{
		
		private bool 			flag27 = false;			//活动礼包是否已经购买
		private Button			buyButton;
		private Text			btnText;
		public  DateTime		OpenDay;
		private DateTime 		tomorrow;

		private Text			restTime;
		
		public  int				ActID = 27;
		
		private SSJJ.Model.TplActivityList 	actInfo;
		private Model.TplActivity			acts;
		
		private float			deltaT = 0f;
		
		
		
		public void Awake()
		{
			buyButton = ObjectUtility.FindComponent<Button>("buyButton");
			btnText = ObjectUtility.FindComponentInChild<Text>(buyButton.transform,"Text");
			buyButton.onClick.AddListener(getReward);
			restTime = ObjectUtility.FindComponent<Text>("restTime");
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
			// Needs a template matching ActID; showRestTime reads acts.endTime on every tick.
			acts = TplManager.Instance.getActivityInfo () [actInfo.activity [0]];
	
			// An "640-1" entry in activityIds means the pack is already bought.
			flag27 = LobbyManager.Instance.userInfo.activityIds.Contains("640-1");
			Debug.Log(flag27);
			showCurrentState ();
			showRestTime();
		}
		
		public void Update()
		{
			deltaT += Time.deltaTime;
			if (deltaT > 0.99f)
			{
				deltaT = 0f;
				showRestTime();
			}
		}
		
		private void getReward ()
		{
			// Clicks after purchase do nothing; the button is also disabled by showCurrentState.
			if (!flag27) {
				int gold = LobbyManager.Instance.userInfo.gold;
				// A gold value below 880 stops the request on the client; the server call is made
				// only at 880 or more.
				if (gold < 880)
				{
					// The notice joins strings 646 and 1558 and is shown with a -100 vertical
					// offset.
					CommonManager.Instance.popWordY(LanguageManager.GetString(646)+LanguageManager.GetString(1558),-100f);
				}
				else
				{
					
					ArrayList list = new ArrayList();
					list.Add(640);
					LobbyManager.Instance.callRemote("buyActivityPack", list);
				}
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
			// Returns early when the label was not found, so Update ticks do nothing on a panel
			// without it.
			if(restTime == null) return;
			System.DateTime now = LobbyTimeManager.Instance.getServerTime();
			
			TimeSpan ts = acts.endTime-now;
			// Less than half a second left counts as ended; otherwise it shows the days, hours,
			// minutes and seconds parts of the remaining TimeSpan.
			if (ts.TotalSeconds < 0.5)
			{
				restTime.text = "活动已结束";
			}
			else
			{
				
				StringBuilder	sb = new StringBuilder();
				sb.Append("活动倒计时 : <color=#FECA39FF>");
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
			if (name == "onGetActReward") {
				ArrayList arl = args as ArrayList;
				int ret = (int)arl[0];
				string itemString = arl[1] as string;
				int activityId = (int)arl[2];
				Debug.Log("ret" + ret + "itemString" +itemString+"activityId"+activityId);
				// Only a success for activity 640 marks the purchase; other results leave the
				// button unchanged.
				if(ret == 1 && activityId == 640)
				{
					PlayerPrefs.SetInt("hasFinish27", 1);
					flag27 = true;
					showCurrentState();
				}
			}
		}

		/// <summary>
		/// 显示已购买状态
		/// flag27为true表示已购买;
		/// </summary>
		private void showCurrentState ()
		{
			// The stored key or flag27 each apply the same gray, disabled look, so either source
			// alone marks the pack as bought.
			if(PlayerPrefs.GetInt("hasFinish27") == 1)
			{
				buyButton.image.color = new Color(0.75f,0.75f,0.75f);
				btnText.text = "   已购买";
				buyButton.enabled = false;
			}			
			if(flag27)
			{
				buyButton.image.color = new Color(0.75f,0.75f,0.75f);
				btnText.text = "   已购买";
				buyButton.enabled = false;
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
