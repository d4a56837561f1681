/*
 * Runs an activity panel whose buyBtn click calls the getActReward remote with activity 3 and an
 * empty payload string. It subscribes to the event bus in Awake and unsubscribes in OnDestroy, and
 * its handler takes no action.
 */
using System.Collections;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
public class ActivityType2 : MonoBehaviour {


	public int			ActID = 0;


	/// <summary>
	/// 获取对应id的语言包
	/// </summary>
	private string getStr(int id)
	{
		return LanguageManager.GetString(id);
	}
	public void	Awake()
	{
		Button getReward = transform.Find("buyBtn").GetComponent<Button>();
		getReward.onClick.AddListener(buyClick);
		EventManager.Instance.Event += eventHandler;

	}

	void buyClick()
	{
		Debug.Log("买买买");
		ArrayList arrayParam = new ArrayList();
		// Argument order: activity id first, then the payload string, here left empty.
		arrayParam.Add(3);//活动三
		arrayParam.Add("");
		LobbyManager.Instance.callRemote ("getActReward",arrayParam);
	}
	public void	Start()
	{
		
	}
	public void	OnDestroy()
	{
        EventManager.Instance.Event -= eventHandler;
	}


	private void eventHandler(string name, System.Object args)
	{
		if (this.gameObject.activeSelf == false)
			return;
	}
}
}
