/*
 * Builds, once, a table from tactics message type ids to a voice clip base name and localized
 * text, and serves clips and text from it. The static instance is created on first use of the
 * class. The battle mode read at that moment decides which entries exist, and later mode changes
 * don't rebuild the table.
 */
using System.Collections.Generic;
using System.Text;
using SSJJ.Battle;
using Loader;
using SSJJ.Manager;

namespace SSJJ.Sound
{
	public class TacticsSound
	{
		public static TacticsSound Ins = new TacticsSound();
		private TacticsSound() 
		{
			AddSound();
		}

		/// <summary>
		/// 戰術訊息-聲音
		/// </summary>
		public enum TacticsSoundType
		{
			Fireinthehole = 0, //"準備攜出機密檔案"，無語音
			Carefulflash = 1,  //"小心炸彈補光"，無語音
			Attack = 2,	  //"快上!攻佔A點"，語音gogogo
			Defense = 3,  //"緊急防守中!全線防守撤退"，語音teamfallback
			FallinA = 4,  //"找到A點(佈雷地)"，語音headingtoa
			FallinB = 5,  //"找到B點(隱藏區域)"，語音headingtob
			FindEnemy = 6,//"注意!發現敵襲!"，語音enemyspotted
			FindC4 = 7,   //"注意!搜敵目標攜帶了機密檔案"，語音findthec4
			Needbackup = 8, //"請求支援!"，語音needbackup
			Nice = 9, //"團隊合作!不錯呀!"，語音nice
		}
		/// <summary>
		/// Keyed by the int value of TacticsSoundType; Fireinthehole and Carefulflash are never
		/// added here, so lookups for them miss.
		/// </summary>
		Dictionary<int, TacticsSoundInfo> manSoundDic = new Dictionary<int, TacticsSoundInfo>();
		string AssetPath = "Sound/sound_common";
		public void AddSound()
		{
			// Both mode checks can pass; their keys don't overlap, so Add never meets a duplicate
			// within one call.
			if (Rule.isExploade(BattleGameManager.Instance.RaceType))
			{
				manSoundDic.Add((int)TacticsSoundType.Attack, new TacticsSoundInfo((int)TacticsSoundType.Attack, "gogogo", 2599));
				manSoundDic.Add((int)TacticsSoundType.Defense, new TacticsSoundInfo((int)TacticsSoundType.Defense, "teamfallback", 2600));
				manSoundDic.Add((int)TacticsSoundType.FallinA, new TacticsSoundInfo((int)TacticsSoundType.FallinA, "headingtoa", 2601));
				manSoundDic.Add((int)TacticsSoundType.FallinB, new TacticsSoundInfo((int)TacticsSoundType.FallinB, "headingtob", 2602));
				manSoundDic.Add((int)TacticsSoundType.FindEnemy, new TacticsSoundInfo((int)TacticsSoundType.FindEnemy, "enemyspotted", 2603));
				manSoundDic.Add((int)TacticsSoundType.FindC4, new TacticsSoundInfo((int)TacticsSoundType.FindC4, "findthec4", 2604));
				manSoundDic.Add((int)TacticsSoundType.Nice, new TacticsSoundInfo((int)TacticsSoundType.Nice, "nice", 2606));
			}
			if (Rule.IsBountyMode( BattleGameManager.Instance.RaceType))
			{
				manSoundDic.Add((int)TacticsSoundType.Needbackup, new TacticsSoundInfo((int)TacticsSoundType.Needbackup, "needbackup", 2598));
			}
		}

		public TacticsSoundInfo GetTacticsSoundInfo(int id)
		{
			if (manSoundDic.ContainsKey(id))
			{
				return manSoundDic[id];
			}
			return null;
		}

		public UnityEngine.AudioClip GetAudioClip(int id, bool isWoman)
		{
			if (manSoundDic.ContainsKey(id))
			{
				TacticsSoundInfo info = manSoundDic[id];
				// E.g. id 2 for a female voice loads "gogogo_woman" from AssetPath.
				string audioName = isWoman ? info.Name + "_woman" : info.Name;
				return AssetManager.GetAudio(AssetPath, audioName);
			}
			return null;
		}

		public string GetSoundText(int id)
		{
			// Unlike the two lookups above, a missing id throws KeyNotFoundException here instead
			// of returning null.
			return manSoundDic[id].Text;
		}
	}

	public class TacticsSoundInfo
	{		
		public int ID;
		public string Name;
		public string Text;

		public TacticsSoundInfo(int id, string name, int textid)
		{
            ID = id;
			Name = name;
            // Text is string 2605 followed by the message's own string, both from LanguageManager
            // and resolved once at construction.
            Text = LanguageManager.GetString(2605) + LanguageManager.GetString(textid);
		}
	}
}
