/*
 * Shows the local player's kills and assists as a row of icons, splitting each count into units of
 * 100, 50, 10, 5 and 1 and drawing one icon per unit. Awake takes the sprites from template
 * children and then clears them. The two event handlers increase the totals, and Recalculate
 * either rebuilds the row or appends a single icon. The private per-unit counters remember what
 * the row currently shows.
 */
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

		/// <summary>
		/// Sprites copied from the template children in Awake; the templates themselves are then
		/// destroyed.
		/// </summary>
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

		/// <summary>
		/// Running totals of the local player's assists and kills since this component was created.
		/// </summary>
		private int HelpKill;

		private int Kill;

		/// <summary>
		/// Per-unit icon counts currently shown, compared in Recalculate to choose between a full
		/// rebuild and a single append.
		/// </summary>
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
			// The templates are removed once their sprites are read, which leaves RootList empty
			// for AddImage.
			foreach (Transform transform in this.RootList)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}

		/// <summary>
		/// Appends count icons at the end of RootList and resets each one's scale after parenting;
		/// a count of 0 adds nothing.
		/// </summary>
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
			// Kills are matched by comparing the killer's name with the local entity's name, and a
			// kill of oneself is not counted.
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
			// Each event counts as exactly one assist; the payload is not read.
			this.HelpKill++;
			this.Recalculate(false);
		}

		public void Recalculate(bool isHeadShot)
		{
			// Greedy split into units, e.g. 67 kills gives 0 hundreds, 1 fifty, 1 ten, 1 five and
			// 2 ones.
			int kill100 = this.Kill / 100;
			int kill50 = (this.Kill - kill100 * 100) / 50;
			int kill10 = (this.Kill - kill100 * 100 - kill50 * 50) / 10;
			int kill5 = (this.Kill - kill100 * 100 - kill50 * 50 - kill10 * 10) / 5;
			int kill1 = this.Kill - kill100 * 100 - kill50 * 50 - kill10 * 10 - 5 * kill5;
			int helpKill100 = this.HelpKill / 100;
			int helpKill50 = (this.HelpKill - helpKill100 * 100) / 50;
			int helpKill10 = (this.HelpKill - helpKill100 * 100 - helpKill50 * 50) / 10;
			int helpKill5 = (this.HelpKill - helpKill100 * 100 - helpKill50 * 50 - helpKill10 * 10) / 5;
			int helpKill1 = this.HelpKill - helpKill100 * 100 - helpKill50 * 50 - helpKill10 * 10 - helpKill5 * 5;
			// The row is rebuilt when a larger unit changed, or when neither ones count is exactly
			// one more than shown. For example, going from 4 to 5 kills turns four one-icons into
			// a single five-icon. A rebuild draws plain kill icons, so earlier headshot icons are
			// replaced.
			if (this._100_kill != kill100 || this._50_kill != kill50 || this._10_kill != kill10 || this._5_kill != kill5 || this._100_helpkill != helpKill100 || this._50_helpkill != helpKill50 || this._10_helpkill != helpKill10 || this._5_helpkill != helpKill5 || (this._1_helpkill != helpKill1 - 1 && this._1_kill != kill1 - 1))
			{
				foreach (Transform transform in this.RootList)
				{
					UnityEngine.Object.Destroy(transform.gameObject);
				}
				this._100_kill = kill100;
				this._50_kill = kill50;
				this._10_kill = kill10;
				this._5_kill = kill5;
				this._1_kill = kill1;
				this._100_helpkill = helpKill100;
				this._50_helpkill = helpKill50;
				this._10_helpkill = helpKill10;
				this._5_helpkill = helpKill5;
				this._1_helpkill = helpKill1;
				this.AddImage(this._100kill, kill100);
				this.AddImage(this._50kill, kill50);
				this.AddImage(this._10kill, kill10);
				this.AddImage(this._5kill, kill5);
				this.AddImage(this._1kill, kill1);
				this.AddImage(this._100helpkill, helpKill100);
				this.AddImage(this._50helpkill, helpKill50);
				this.AddImage(this._10helpkill, helpKill10);
				this.AddImage(this._5helpkill, helpKill5);
				this.AddImage(this._1helpkill, helpKill1);
			}
			else if (this._1_kill != kill1)
			{
				// Otherwise only the kill ones count grew by one, so a single icon is appended, a
				// headshot icon if the kill was one. Appended icons land after any assist icons
				// already in the row.
				if (isHeadShot)
				{
					this.AddImage(this._1headshot, 1);
				}
				else
				{
					this.AddImage(this._1kill, 1);
				}
				this._1_kill = kill1;
			}
			else if (this._1_helpkill != helpKill1)
			{
				// An assist that does not change a larger unit appends one assist icon at the end
				// of the row.
				this.AddImage(this._1helpkill, 1);
				this._1_helpkill = helpKill1;
			}
		}
	}
}
