/*
 * Runs a lobby panel that sells one activity pack. Start resolves ActID to its first activity,
 * loads the banner texture from the activity's asset bundle, and calls Show. buyClick sends the
 * purchase through getActReward. Every "onGetActReward" event re-runs Show, which disables the
 * button when the pack is already fully owned.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Manager;
using Loader;
using System.Collections.Generic;
using SSJJ.Model;
using System.Text;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
public class ActivitySell : MonoBehaviour {
	public int ActID=0;
	Button buyBtn;
	private string getStr(int id){
		return Loader.LanguageManager.GetString(id);
	}
	public void Awake(){
		buyBtn=transform.Find("belowBG/buyButton").GetComponent<Button>();
		buyBtn.onClick.AddListener(buyClick);
		
		EventManager.Instance.Event+=eventHandler;
	}
	float time = 0;
	void buyClick()
	{
		// Rejects any click within one second of the last accepted click; time starts at 0.
		if(time+1f>Time.time)
		{
			Debug.Log("延迟购买");
			return;
		}
		time = Time.time;
	
		// Money is checked on the client only when priceType is 5.
		if(actInfo.priceType==5 && actInfo.price>LobbyManager.Instance.userInfo.money)
		{
			LobbyManager.Instance.Scene.dontHavaEnoughMoney();
			return;
		}
		ArrayList args=new ArrayList();
		args.Add(actInfo.id);
		args.Add("");
		LobbyManager.Instance.callRemote("getActReward",args);
	}
	TplActivity actInfo;
	
	void Show()
	{
		ShopPackInfo pack=TplManager.Instance.getShopPackByID(actInfo.packId[0]); 
		int reCheckNum=0;
		// Any item that is not an avatar returns at once, leaving the button as it was. Only
		// avatar-only packs can be disabled.
		for (int i=0; i<pack.type.Length; i++) 
		{
			if(pack.type[i]==2)//头像
			{
				if(TplManager.Instance.getShopAvatar()[pack.tid[i]].type==1)//永久头像
				{
					foreach(KeyValuePair<long,StorageBean> item1 in LobbyManager.Instance.userInfo.avatars)
					{
						if(item1.Value.tid==pack.tid[i]&&item1.Value.expiredTime==0)
						{
							reCheckNum++;
						}
					}
				}
			}
			else{
				return;
			}
		}

		// When every item counted as an owned permanent avatar, the button is disabled and child 1
		// is shown in place of child 0.
		if(reCheckNum==pack.type.Length)
		{
			buyBtn.interactable=false;
			buyBtn.transform.GetChild(0).gameObject.SetActive(false);
			buyBtn.transform.GetChild(1).gameObject.SetActive(true);
		}
		
	}
	
	public void Start()
	{
		TplActivityList activity=TplManager.Instance.getActivityListByID(ActID);
		actInfo=TplManager.Instance.getActivityInfo()[activity.activity[0]];
		
		AssetBundle asset = Loader.AssetManager.GetBundle(activity.bundle);
		if(asset!=null)
		{
			Texture tex=asset.LoadAsset<Texture>(activity.asset);
			if(tex!=null)
				transform.GetChild(0).GetComponent<RawImage>().texture=tex;
		}
		Show();
	}
	
	public void OnDestroy()
	{
		EventManager.Instance.Event-=eventHandler;
	}
	void eventHandler(string name, object args)
	{
		if (name == "onGetActReward")
		{
			Show();
		}
	}
	
}
}
