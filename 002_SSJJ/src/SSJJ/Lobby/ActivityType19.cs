/*
 * Runs a seven-day login reward panel in which each day has one gift pack and one claim button.
 * Awake caches the seven day slots and their buttons by fixed child positions and subscribes to
 * the event bus. Start looks up the activity template by ActID, then drawRewards fills in each
 * day's items and drawMissionInfo sets each button from OpenDay and the list of packs already
 * claimed. Clicking an unlocked, unclaimed day sends its pack id and date to the server. An
 * "onGetFirstLoginTimerActInfo" event reruns drawMissionInfo, so button states are rebuilt
 * whenever that data changes.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Manager;
using SSJJ.Model;


/// <summary>
/// 活动７　每日登录领取礼包
/// </summary>
namespace SSJJ.Lobby
{
	public class ActivityType19 : MonoBehaviour
	{
		/// <summary>
		/// Day slots in order, where index 0 is day 1; both loops assume exactly seven entries.
		/// </summary>
		private Transform[]  Day7; 

		// 第几天的具体日期
		private string[]  Datetimes = new string[7];

		// 领取按钮
		private Button[] GetBtns;

		// 活动ID
		public int  ActID = 0;

		// 活动开始日期
		public TimeSpan OpenDay;

		/// <summary>
		/// Base date for the claim dates; day i is sent as regday plus i days, formatted
		/// yyyy-MM-dd.
		/// </summary>
		public DateTime regday;
        //计时秒数
        float deltaT = 0f;
		/// <summary>
		/// Template entry matched by ActID; only its first activity id is used, to pick actInfos.
		/// </summary>
		SSJJ.Model.TplActivityList actListInfo;
		/// <summary>
		/// Its packId array supplies one shop pack per day, so it needs at least seven entries for
		/// indices 0 to 6.
		/// </summary>
		SSJJ.Model.TplActivity actInfos;

		/// <summary>
		/// 获取对应id的语言包
		/// </summary>
		private string getStr(int id)
		{
			return Loader.LanguageManager.GetString(id);
		}

		/// <summary>
		/// 初始化
		/// </summary>
		public void  Awake()
		{
			Day7 = new Transform[7];
			GetBtns = new Button[7];

			// 获取七天的奖励容器
			Transform  Week = this.transform.GetChild(0);

			for(int i = 0 ; i < 7 ; ++ i)
			{
				// Children 0 to 2 of the week container are skipped, so day i is child i + 3;
				// child 3 of each day holds that day's claim button.
				Day7[i] = Week.GetChild(i + 3);
				GetBtns[i] = Day7[i].GetChild(3).GetComponent<Button>();
			}

			// Removed again in OnDestroy, so a destroyed panel gets no further events.
			EventManager.Instance.Event += eventHandler;
		}

		/// <summary>
		/// 活动开始
		/// </summary>
		public void  Start()
		{
			actListInfo = TplManager.Instance.getActivityListByID(ActID);
			// Needs actListInfo to be non-null with a non-empty activity list; drawRewards and
			// drawMissionInfo both read actInfos.
			actInfos = TplManager.Instance.getActivityInfo()[actListInfo.activity[0]];
			drawRewards();
			drawMissionInfo();
		}


		/// <summary>
		/// 绘制每天的礼物
		/// </summary>
		private void drawRewards()
		{
			// Two reusable item slots, children 1 and 2 of each day, refilled on every pass of the
			// outer loop.
			Transform[]  giftTrans = new Transform[ 2];
			ShopPackInfo spi;
			for(int i = 0 ; i < 7 ; ++ i)
			{
				giftTrans[0] = Day7[i].GetChild(1);
				giftTrans[1] = Day7[i].GetChild(2);
				spi = TplManager.Instance.getShopPacks()[actInfos.packId[i]];

				// 显示默认的DAY1 -- Day7 每日登入字样
				Day7[i].Find("act1Text").GetComponent<Text>().text = string.Format(getStr(2178), i + 1);

				// 显示该天的物品
				for (int j = 0; j < spi.type.Length; j++)
				{
					// A pack may list more than two items, but there are only two slots, so the
					// rest are not shown.
					if (j == 2) // 最多显示两件物品
						break;

					Sprite spite = SpriteProvider.getSprite(spi.type[j], spi.tid[j], 0);
					if (spite != null)
					{
						Image img = giftTrans[j].GetChild(1).GetComponent<Image>();
						// NOTE：如果是衣服，特殊处理
						if (spi.type[j] == 2)
						{
							// Avatar items (type 2) hide the Image and show the RawImage child
							// instead, placed from the sprite with a 0.6 factor.
							img.enabled = false;
							RawImage raw = img.transform.GetChild(0).GetComponent<RawImage>();
							raw.enabled = true;
							SpriteProvider.setRawImagePivotFromSprite(raw, spite, 0.6f);
						}
						else
						{
							img.sprite = spite;
						}
					}

					// Types other than 1, 2 and 3 leave the name text empty.
					string name = "";
					if (spi.type[j] == 1)
					{
						name = TplManager.Instance.getShopWeapon()[spi.tid[j]].name;
					}
					else if (spi.type[j] == 2)
					{
						name = TplManager.Instance.getShopAvatar()[spi.tid[j]].name;
					}
					else if (spi.type[j] == 3)
					{
						name = TplManager.Instance.getShopStuffItem()[spi.tid[j]].name;
					}
					// 物品名称
					giftTrans[j].GetChild(2).GetComponent<Text>().text = name;

					// 物品的持续时间
					StringBuilder sb = new StringBuilder();
					// The duration is held in hours. A value of 0 shows string 453, except for
					// type 3, which shows nothing. A value of 24 or more shows whole days through
					// integer division, so 72 gives 3 and 30 gives 1 with the remainder dropped.
					// Smaller values show hours with string 547.
					if(spi.time[j] == 0)
					{
						if(spi.type[j] != 3)
							sb.Append(Loader.LanguageManager.GetString(453));
					}
					else if(spi.time[j] >= 24)
					{
						sb.Append(spi.time[j] / 24);
						sb.Append(Loader.LanguageManager.GetString(437));
					}
					else
					{
						sb.Append(spi.time[j]);
						sb.Append(Loader.LanguageManager.GetString(547));
					}
					
					giftTrans[j].GetChild(3).GetComponent<Text>().text = sb.ToString();
				}
				// The second slot is hidden only when the pack has exactly one item.
				giftTrans[1].gameObject.SetActive(spi.type.Length!=1);

			}

		}

		/// <summary>
		/// 绘制每日登录领取礼包的具体信息
		/// </summary>
		private void drawMissionInfo()
		{
			// Whole days since opening; day index i is unlocked when i <= totaldays. For example,
			// 2 days 5 hours gives 2, which unlocks indices 0, 1 and 2.
			int totaldays = OpenDay.Days;
			// Pack ids already claimed, compared as strings against packId.ToString(); a null list
			// means nothing is claimed.
			ArrayList packs = LobbyManager.Instance.activityProxy.firstLoginPacks;
			for (int i = 0; i < 7; i++)
			{
				// 注册时间 + 天数
				Datetimes[i] = regday.AddDays(i).ToString("yyyy-MM-dd");
				
				// Reset on every redraw because the locked branch tints the button gray.
				GetBtns[i].image.color = Color.white;

				int tempi = i;	// 这个参数必须放在这里，作为闭包上下文存在

				// 第i天对应的奖励i天后才有
				if (i <= totaldays)
				{
					Text getTx = GetBtns[i].transform.GetChild(0).GetComponent<Text>();

					// 领取礼物
					bool bhadGet = false;
					if (packs != null)
					{
						for(int j = 0;j < packs.Count;++ j)
						{
							// Entries that are not strings become null under "as" and never match.
							if( (packs[j] as string) == actInfos.packId[i].ToString())
							{
								bhadGet = true;	// 说明领取过
								break;
							}
						}
					}
					// The last day (index 6) also counts as claimed when hasM4A1Zhanyi returns
					// true, even if its pack is not in the list.
					if(i >= 6)
					{
						if(LobbyManager.Instance.hasM4A1Zhanyi())
							bhadGet = true;
					}

					if (!bhadGet)
					{
						// 修复礼品BUG，点击领取后变成重新打开时要把按钮恢复原状
						GetBtns[i].transform.GetChild(0).gameObject.SetActive(true);
						GetBtns[i].transform.GetChild(1).gameObject.SetActive(false);
						GetBtns[i].enabled = true;
						GetBtns[i].interactable = true;
						getTx.text = getStr(366);
						// 移除事件
						GetBtns[i].onClick.RemoveAllListeners();
						GetBtns[i].onClick.AddListener(() => { getActReward(tempi); });
					}
					else
					{
						
						// A claimed day keeps the component enabled but not interactable, and
						// shows child 1 in place of child 0.
						GetBtns[i].enabled = true;
						GetBtns[i].interactable = false;
						GetBtns[i].transform.GetChild(0).gameObject.SetActive(false);
						GetBtns[i].transform.GetChild(1).gameObject.SetActive(true);

						// 如果已经领取
						getTx.text = getStr(1582);
					}
				}
				else
				{
					GetBtns[i].transform.GetChild(0).gameObject.SetActive(true);
					GetBtns[i].transform.GetChild(1).gameObject.SetActive(false);
					Text getTx = GetBtns[i].transform.GetChild(0).GetComponent<Text>();
					//领取按钮标灰
					GetBtns[i].enabled = false;
					GetBtns[i].image.color = new Color(0.75f, 0.75f, 0.75f);
					// Days still to wait equal i - totaldays. With totaldays 2, index 3 gives 1
					// and shows string 3101; index 5 gives 3 and shows string 3102 + "3" + string
					// 437.
					if(i - totaldays == 1)
						getTx.text = getStr(3101);
					else
						getTx.text = getStr(3102) + (i - totaldays) + Loader.LanguageManager.GetString(437);
				}
				
			}
		}

		/// <summary>
		/// 领取奖励
		/// </summary>
		private void getActReward(int packIndex)
		{
			// packIndex is the day index captured by the click closure. The payload becomes
			// {"packId":N,"date":"yyyy-MM-dd"}, using the date stored by drawMissionInfo, so that
			// method must have run first.
			int packid = actInfos.packId[packIndex];
			StringBuilder sb = new StringBuilder();
			sb.Append("{ \"packId\":");
			sb.Append(packid);
			sb.Append(",\"date\":\"");//2018-10-07
			sb.Append(Datetimes[packIndex]);
			sb.Append("\"}");

			Debug.Log(sb.ToString());

			ArrayList arl = new ArrayList();
			// Remote arguments in order: the activity template's id, then the JSON payload string.
			arl.Add(actInfos.id);	//活动id
			arl.Add(sb.ToString());
			CommonManager.Instance.openLoading(1f);
			LobbyManager.Instance.callRemote("getActReward", arl);
		}

		public void  Update()
		{
            deltaT += Time.deltaTime;
            if (deltaT > 0.99f)
            {
                deltaT = 0;
            }
		}

		public void OnDestroy()
		{
            EventManager.Instance.Event -= eventHandler;
		}

		private void eventHandler(string name, System.Object args)
		{
			// Events that arrive while the panel is inactive are dropped, so a hidden panel is
			// only refreshed by a later event.
			if (this.gameObject.activeSelf == false)
				return;
            Debug.Log("Act19"+name);

			if (name == "onGetFirstLoginTimerActInfo")
			{
				drawMissionInfo();
			}
		}



	
	}

}
