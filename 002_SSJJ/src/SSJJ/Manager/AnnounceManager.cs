/*
 * Keeps a rotating list of announcements and shows them one at a time as scrolling text. The list
 * is replaced by setAnnounceList or edited one item at a time by callBackPushAnnounceList.
 * playAnnounce, meant to be called repeatedly, checks at most once per second, purges expired
 * items, waits out a 12-second cooldown, then picks the item after the last one played. An item is
 * shown only once its startTime has passed and its intervalTime since its last showing has
 * elapsed.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Model;
using System;
using System.Collections.Generic;
using SSJJ;

using SSJJ.Manager;

namespace SSJJ.Manager
{
public class AnnounceManager{
    private static AnnounceManager instance = new AnnounceManager();

    public static AnnounceManager Instance
    {
        get { return instance; }
    }
	
	//当前播放的游戏公告的ID
	private long nowplayItemID = 0;
	private float nowplayItemStartTime = 0; 
	private int CoolDownTime = 12; // 公告冷却时间 12秒
	/// <summary>
	/// Static list shared by the single instance; its order sets the play rotation.
	/// </summary>
	private static List<AnnounceInfo> AnnounceList = new List<AnnounceInfo>();
	private float lastCheckTime = 0f;
	
	private AnnounceManager()
	{
	}

	public int getAnnounceLen()
	{
		return AnnounceList.Count;
	}
	public void setAnnounceList(ArrayList data)
	{
		AnnounceList.Clear();
		// foreach casts each element to AnnounceInfo, so an element of another type throws
		// InvalidCastException.
		foreach(AnnounceInfo item in data)
		{ 
            AnnounceList.Add(item);
        }
	}
	
	public void callBackPushAnnounceList(int flag,AnnounceInfo data)
	{
		//断线重连的时候，会重复接受之前的数据
		//大喇叭删除和添加都需要进行优化，都要处理是否已经是重复的数据
		if(flag == 0)
		{
			//删除公告
			foreach(AnnounceInfo item in AnnounceList)
            { 
                // Breaking right after Remove is needed, since continuing a foreach over a
                // modified List throws.
                if(item.id == data.id)
				{
					//找到公告并删除
					AnnounceList.Remove(item);
					break;
				}
            }
		}
		else if(flag == 1)
		{
			//判断是否已经存在，有残存数据
			bool isExist = false;
			foreach(AnnounceInfo item in AnnounceList)
            { 
                    if(item.id == data.id)
				    {
					    isExist = true;
					    break;
				    }
            }
			//添加公告
			if(isExist == false)
			{
				//插入新的公告数据
				AnnounceList.Add(data);
			}
		}
	}
	public void ClearAll()
	{
		AnnounceList.Clear();
        CommonManager.Instance.closePopScrollText();
	}

	public void playAnnounce()
    {
        if (lastCheckTime+1f > Time.time) return;
        lastCheckTime = Time.time;

        deleteInvalidAnnounces();
		
		if (AnnounceList.Count == 0) return;
		if (nowplayItemStartTime + CoolDownTime > Time.time) return;
		AnnounceInfo item;
		if (nowplayItemID == 0)//之前没有放过
		{
            item = AnnounceList[0];
        }
		else
		{
			int nowIndex = -1;
			for (int i = 0; i < AnnounceList.Count; i++)
			{
				if (nowplayItemID == AnnounceList[i].id)
				{
					// The next index wraps below: with 3 items and the last played at index 2, 3 %
					// 3 = 0.
					nowIndex = i+1;
					break;
				}
			}
			// The last played item was removed, so the rotation restarts from the first.
			if (nowIndex == -1)
			{
				item = AnnounceList[0];
			}
			else
			{
                item = AnnounceList[nowIndex % AnnounceList.Count];
            }
		}
		// Recorded before the time checks, so a skipped item still advances the rotation on the
		// next call.
		nowplayItemID = item.id;

        if (item.content.Length>0)
        {
            // Server time in seconds; startTime is compared in milliseconds (timeNow*1000), while
            // dateline and intervalTime are in seconds.
            long timeNow = LobbyTimeManager.Instance.getServerTimeLong() / 1000;
            if (item.dateline + item.intervalTime > timeNow)
            {
                return;
            }
            if ( item.startTime > timeNow*1000)
			{
				return;
			}
            Debug.Log("kai===================  "+Time.time + " "+ item.content);
            item.dateline = timeNow;
            nowplayItemStartTime = Time.time;
            if(LobbyManager.Instance.State != LobbyState.Idle)
                CommonManager.Instance.popScrollText(item.content, 7f);
            else
                EventManager.Instance.RaiseEvent("LobbyScrollText", item.content);
        }
    }
	
	private AnnounceInfo getItemById(int id)
	{
		for (int i = 0; i < AnnounceList.Count; ++i)
		{
			if (id == AnnounceList[i].id)
			{
				return AnnounceList[i];
			}
		}
		return null;
	}
	
	public void deleteInvalidAnnounces()
	{
        //判断是否过期，删除并且重新顺序！
        if (AnnounceList.Count == 0) return;
        DateTime timeNow = LobbyTimeManager.Instance.getServerTime();//当前时间
        double nowTime = LobbyTimeManager.Instance.ToTimestampDouble(timeNow);
        List<int> deleteIndex = new List<int>();
        int index = 0;
        foreach (AnnounceInfo item in AnnounceList)
        {
            if (item.endTime <= nowTime)
            {
                deleteIndex.Add(index);
            }
            index++;
        }
        //倒序删除
        for (int i = deleteIndex.Count; i > 0; i--)
        {
            AnnounceList.RemoveAt(deleteIndex[i - 1]);
        }

    }
}
}
