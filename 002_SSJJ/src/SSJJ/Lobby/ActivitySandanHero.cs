/*
 * Runs a lobby draw-activity panel with one free draw and paid draws of 1 or 10. Awake finds the
 * UI and subscribes to the shared EventManager. Start then resolves ActID to its two activities:
 * acts1 is the free draw and acts2 the paid draw. It wires the buttons and asks the server for the
 * lucky-winner list. Each frame, Update refreshes the online-time text, the free-button state, the
 * scrolling winner ticker and the purchase count from activityProxy. Server replies reach
 * eventHandler, which builds the ticker or marks the free reward as claimed.
 */
using UnityEngine;
using System.Collections;
using System;
using SSJJ.Manager;
using Loader;
using System.Collections.Generic;
using SSJJ.Model;
using System.Text;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
public class ActivitySandanHero : MonoBehaviour
{
	/// <summary>
	/// Matched against TplActivityList.id in Start; the first entry with this id wins.
	/// </summary>
	public int ActID=45;
	bool flagSandanHero;
	private bool sendMessaage;
	public LobbyScene Scene;
	Button freeBtn;
	Button goldBtn1;
	Button goldBtn10;
	public DateTime OpenDay;
	Text restTime;
	Text luckyText;
	float strlen;
	Text buyTimesText;

	bool openRecharge = true;
	/// <summary>
	/// Cached copies of the proxy values, so label text is rebuilt only when a value changes.
	/// </summary>
	int todayOnlineTime = 0;
	int buyTimes = 0;

	public void Awake()
	{
		freeBtn=ObjectUtility.FindComponent<Button>("freeBtn");
		goldBtn1=ObjectUtility.FindComponent<Button>("goldBtn1");
		goldBtn10=ObjectUtility.FindComponent<Button>("goldBtn10");
		restTime=ObjectUtility.FindComponent<Text>("onlineTimeText");
		luckyText=ObjectUtility.FindComponent<Text>("luckyText");
		buyTimesText=ObjectUtility.FindComponent<Text>("sandanHeroBuyTimes");
		EventManager.Instance.Event+=eventHandler;
	}

	// Use this for initialization
	public void Start ()
	{
		DateTime date1=OpenDay.AddDays(1);
		List<TplActivityList> tplActList=TplManager.Instance.getActivityList();
		for(int i=0; i<tplActList.Count; i++)
		{
			if(tplActList[i].id==ActID)
			{
				actInfo=tplActList[i];
				break;
			}
		}
		acts1=new TplActivity();
		// Only the first two entries of actInfo.activity are used: index 0 is the free draw and
		// index 1 the paid draw.
		acts1=TplManager.Instance.getActivityInfo()[actInfo.activity[0]];
		acts2=new TplActivity();
		acts2=TplManager.Instance.getActivityInfo()[actInfo.activity[1]];

		freeBtn.onClick.AddListener(()=>{getReward(acts1.id);});
		goldBtn1.onClick.AddListener(()=>{
			getRewardbyTimes(acts2.id,1);
		});
		goldBtn10.onClick.AddListener(()=>{
			getRewardbyTimes(acts2.id,10);
		});

		ArrayList arr = new ArrayList();
		arr.Add(acts2.id);
		// The reply arrives as the "onGetWeaponTreasureLuckyInfo" event, which fills the ticker
		// through setLuckyText.
		LobbyManager.Instance.callRemote("getWeaponTreasureLuckyInfo",arr);
	}

	// Update is called once per frame
	public void Update ()
	{
		showRestTime();
		ShowScroll();
		showBuyTimes();
	}

	/// <summary>
	/// Claims a reward with an empty parameter string; an id of -1 sends nothing.
	/// </summary>
	void getReward(int id)
	{
		Debug.Log("getReward id "+id);
		ArrayList args = new ArrayList();
		if(id==-1) return;
		args.Add(id);
		args.Add("");
		LobbyManager.Instance.callRemote("getActReward",args);
		sendMessaage=true;
	}
	void getRewardbyTimes(int id,int times)
	{
		Debug.Log("getReward id "+id);

		if(!checkEnoughMoney(times))
		{
			LobbyManager.Instance.Scene.dontHavaEnoughMoney();
			return;
		}

		ArrayList args = new ArrayList();
		if(id==-1) return;
		args.Add(id);
		// Draw count is sent as JSON: for times=10 the string is {"drawCount":10}.
		args.Add("{\"drawCount\":"+times+"}");
		LobbyManager.Instance.callRemote("getActReward",args);
		sendMessaage=true;
	}

	/// <summary>
	/// Each draw costs 10 of money. A 10-draw needs at least 100, so 99 fails and 100 passes.
	/// </summary>
	bool checkEnoughMoney(int times)
	{
		if(LobbyManager.Instance.userInfo.money < times*10){
			return false;
		}
		return true;
	}

	public void OnDestroy()
	{
		// Unsubscribes so the shared EventManager stops calling into a destroyed component.
		EventManager.Instance.Event-=eventHandler;
		isShowScroll = false;
	}

	void showRestTime()
	{
		if(todayOnlineTime!=LobbyManager.Instance.activityProxy.todayOnlineTime)
		{
			todayOnlineTime=LobbyManager.Instance.activityProxy.todayOnlineTime;

			// Only the displayed minutes are capped at 30: 45 online minutes shows 30, while 12
			// shows 12. The cached value itself stays uncapped.
			if(todayOnlineTime > 30){
				restTime.text=string.Format("每日在线30分钟可免费打开一次，今日已在线{0}分钟",30);
			}
			else
			{
				restTime.text=string.Format("每日在线30分钟可免费打开一次，今日已在线{0}分钟",todayOnlineTime);
			}
		}
		if(LobbyManager.Instance.activityProxy.OnlineTimeActInfos.ContainsKey(acts1.id))
		{
			// The indexer is reached only when the dictionary holds acts1.id.
			bool b1=LobbyManager.Instance.activityProxy.OnlineTimeActInfos[acts1.id];
			// Enabled only while the free reward is unclaimed and the uncapped online minutes
			// reach acts1.onlineTime.
			freeBtn.interactable=!b1&&todayOnlineTime>=acts1.onlineTime;
		}
	}

	void showBuyTimes()
	{
		// Because the cache starts at 0, a stored count of 0 never rewrites the label.
		if(LobbyManager.Instance.activityProxy.buyTimeActInfos.ContainsKey(actInfo.activity[1])
			&&LobbyManager.Instance.activityProxy.buyTimeActInfos[actInfo.activity[1]]!=buyTimes)
		{
			buyTimes = LobbyManager.Instance.activityProxy.buyTimeActInfos[actInfo.activity[1]];
				
			buyTimesText.text=string.Format("已购买{0}次",buyTimes);
		}
	}

	TplActivity acts1;
	TplActivity acts2;
	TplActivityList actInfo;
	float deltaT=0;
	private float moveDistence=0;
	private float moveTime=0;
	private float moveTimeFromStart=0;
	bool isShowScroll=false;
	/// <summary>
	/// Joins every winner into one rich-text line of the form name, a coloured label, then weapon
	/// name plus duration. Entries whose tid maps to null in the shop weapon table are skipped.
	/// </summary>
	void setLuckyText()
	{
		string luckStr="";
		ArrayList list=LobbyManager.Instance.activityProxy.getLuckyList(acts2.id);
		if(list.Count>0)
		{
			for (int i= 0; i< list.Count; i++) 
			{
				LogWeaponTreasureLuckyBean temp=list[i] as LogWeaponTreasureLuckyBean;
				// Duration is in seconds and divided as an integer: 7200 gives 2 hours, 5400 gives
				// 1, and 0 gives the permanent label.
				string time=temp.duration==0?"(永久)":temp.duration/3600+"小时";

				if (TplManager.Instance.getShopWeapon()[temp.tid]!=null)
				{
					luckStr+=temp.charName +" <size=14><color=#EA826FFF>"+" 获得"+"</color></size>"+" <color=#FBA403FF>"+TplManager.Instance.getShopWeapon()[temp.tid].name+time+"</color>"+"     ";
				}
			}
			luckyText.text=luckStr;
			strlen=luckyText.preferredWidth+30;
			luckyText.rectTransform.sizeDelta=new Vector2(strlen,40);
			// Starts the text right of the view: for strlen 400 the x position is 460.
			luckyText.rectTransform.anchoredPosition3D = new Vector3(strlen/2+260,0,0);
			isShowScroll = true;
		}
	}

	/// <summary>
	/// Moves the text left at 50 units per second. Once x passes -(strlen/2+260) it jumps back to
	/// +(strlen/2+260). With strlen 400 the text runs from 460 to -460, so each pass takes about
	/// 18.4 seconds.
	/// </summary>
	void ShowScroll()
	{
		if(!isShowScroll)
			return;
		Vector3 v3=new Vector3(-50,0,0);
		RectTransform r1 = luckyText.rectTransform;
		if(r1.anchoredPosition3D.x< -(strlen/2+260))
			r1.anchoredPosition3D = new Vector3( strlen/2+260,0,0);
		r1.anchoredPosition3D += v3*Time.deltaTime;	
	}
	void eventHandler(string name, object args)
	{
		if(name == "onGetWeaponTreasureLuckyInfo")
		{
			setLuckyText();
		}
		if (name == "onGetActTreasureReward")
		{
			ArrayList ret1 = args as ArrayList;
		}
		
		if(name == "onGetActReward")
		{
			ArrayList ret1=args as ArrayList;
			int index = (int)ret1[0];
			int type=(int)ret1[2];
			// Marks the free reward as claimed locally when element 0 is 1 and element 2 is
			// acts1.id, so the next showRestTime disables freeBtn.
			if(index == 1&&type==acts1.id)
			{
				LobbyManager.Instance.activityProxy.OnlineTimeActInfos[acts1.id]=true;
			}
		}
	}

	 
	 private string getStr(int id){
	 	return Loader.LanguageManager.GetString(id);
	 }
}
}
