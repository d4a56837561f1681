using System;
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
	public class BottomRecord : MonoBehaviour
	{
		// 底部战绩记录
		public Transform RootList;

		private Sprite _1headshot;

		private Sprite _1helpkill;

		private Sprite _1kill;

		private Sprite _5helpkill;

		private Sprite _5kill;

		private Sprite _10helpkill;

		private Sprite _10kill;

		private Sprite _50helpkill;

		private Sprite _50kill;

		private Sprite _100helpkill;

		private Sprite _100kill;

		private int HelpKill;

		private int Kill;

		private int _100_kill;

		private int _50_kill;

		private int _10_kill;

		private int _5_kill;

		private int _1_kill;

		private int _100_helpkill;

		private int _50_helpkill;

		private int _10_helpkill;

		private int _5_helpkill;

		private int _1_helpkill;

		public void Awake()
		{
			this.RootList = base.transform.Find("List");
			this._1headshot = this.RootList.Find("1headshot").GetComponent<Image>().sprite;
			this._1helpkill = this.RootList.Find("1helpkill").GetComponent<Image>().sprite;
			this._1kill = this.RootList.Find("1kill").GetComponent<Image>().sprite;
			this._5helpkill = this.RootList.Find("5helpkill").GetComponent<Image>().sprite;
			this._5kill = this.RootList.Find("5kill").GetComponent<Image>().sprite;
			this._10helpkill = this.RootList.Find("10helpkill").GetComponent<Image>().sprite;
			this._10kill = this.RootList.Find("10kill").GetComponent<Image>().sprite;
			this._50helpkill = this.RootList.Find("50helpkill").GetComponent<Image>().sprite;
			this._50kill = this.RootList.Find("50kill").GetComponent<Image>().sprite;
			this._100helpkill = this.RootList.Find("100helpkill").GetComponent<Image>().sprite;
			this._100kill = this.RootList.Find("100kill").GetComponent<Image>().sprite;
			// The template icons exist only to supply sprites; they are destroyed after their
			// sprites are read, so the list starts empty.
			foreach (Transform transform in this.RootList)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}

		private void AddImage(Sprite sprite, int count)
		{
			for (int i = 0; i < count; i++)
			{
				GameObject gameObject = new GameObject("Image");
				gameObject.AddComponent<Image>().sprite = sprite;
				gameObject.AddComponent<LayoutElement>();
				gameObject.transform.SetParent(this.RootList);
				gameObject.transform.localScale = Vector3.one;
			}
		}

		public void OnEnable()
		{
			EventBehavior.GenEvent<BottomRecord>(this);
		}

		public void OnDestroy()
		{
			EventBehavior.ClearEvent<BottomRecord>(this);
		}

		[GenEventable("KillPlayerInfo")]
		public void KillPlayerInfo(object args)
		{
			if (MyPlayerManager.Instance.isObserver)
			{
				return;
			}
			KillPlayerInfoData killPlayerInfoData = args as KillPlayerInfoData;
			// A kill counts only when the killer name matches the local player and the victim is
			// someone else, so suicides do not add a medal.
			if (killPlayerInfoData.KillPlayerName == MyPlayerManager.Instance.MyEntity.PlayerName && killPlayerInfoData.BeKillPlayerId != MyPlayerManager.Instance.MyEntity.ID)
			{
				this.Kill++;
				this.Recalculate(killPlayerInfoData.Headshot);
			}
		}

		[GenEventable("OnPacket_AssistsNum")]
		public void OnPacket_AssistsNum(object args)
		{
			if (MyPlayerManager.Instance.isObserver)
			{
				return;
			}
			this.HelpKill++;
			this.Recalculate(false);
		}

		public void Recalculate(bool isHeadShot)
		{
			// Counts are split greedily into 100/50/10/5/1 medals, e.g. 67 kills gives one 50, one
			// 10, one 5 and two 1 icons.
			int num = this.Kill / 100;
			int num2 = (this.Kill - num * 100) / 50;
			int num3 = (this.Kill - num * 100 - num2 * 50) / 10;
			int num4 = (this.Kill - num * 100 - num2 * 50 - num3 * 10) / 5;
			int num5 = this.Kill - num * 100 - num2 * 50 - num3 * 10 - 5 * num4;
			int num6 = this.HelpKill / 100;
			int num7 = (this.HelpKill - num6 * 100) / 50;
			int num8 = (this.HelpKill - num6 * 100 - num7 * 50) / 10;
			int num9 = (this.HelpKill - num6 * 100 - num7 * 50 - num8 * 10) / 5;
			int num10 = this.HelpKill - num6 * 100 - num7 * 50 - num8 * 10 - num9 * 5;
			// The row is rebuilt whenever a larger medal count changes; a change only in the
			// single-unit counts takes the cheaper paths below, which append one icon.
			if (this._100_kill != num || this._50_kill != num2 || this._10_kill != num3 || this._5_kill != num4 || this._100_helpkill != num6 || this._50_helpkill != num7 || this._10_helpkill != num8 || this._5_helpkill != num9 || (this._1_helpkill != num10 - 1 && this._1_kill != num5 - 1))
			{
				// Destroy is deferred to the end of the frame, so the old icons are still children
				// while the new ones are added.
				foreach (Transform transform in this.RootList)
				{
					UnityEngine.Object.Destroy(transform.gameObject);
				}
				this._100_kill = num;
				this._50_kill = num2;
				this._10_kill = num3;
				this._5_kill = num4;
				this._1_kill = num5;
				this._100_helpkill = num6;
				this._50_helpkill = num7;
				this._10_helpkill = num8;
				this._5_helpkill = num9;
				this._1_helpkill = num10;
				this.AddImage(this._100kill, num);
				this.AddImage(this._50kill, num2);
				this.AddImage(this._10kill, num3);
				this.AddImage(this._5kill, num4);
				this.AddImage(this._1kill, num5);
				this.AddImage(this._100helpkill, num6);
				this.AddImage(this._50helpkill, num7);
				this.AddImage(this._10helpkill, num8);
				this.AddImage(this._5helpkill, num9);
				this.AddImage(this._1helpkill, num10);
			}
			else if (this._1_kill != num5)
			{
				// Only an incrementally added kill can become a headshot icon; when the row is
				// rebuilt, all singles use the plain kill sprite.
				if (isHeadShot)
				{
					this.AddImage(this._1headshot, 1);
				}
				else
				{
					this.AddImage(this._1kill, 1);
				}
				this._1_kill = num5;
			}
			else if (this._1_helpkill != num10)
			{
				this.AddImage(this._1helpkill, 1);
				this._1_helpkill = num10;
			}
		}
	}
}
