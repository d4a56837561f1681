/*
 * Plain log record of one weapon treasure draw: server, character name, pool, rarity, and the
 * drawn item's kind, num, tid, duration and dateline.
 */
using System;
using SSJJ.Model;
using SSJJ.Model.Constants;
using UnityEngine;
using Loader;

namespace SSJJ.Manager
{
	public class LogWeaponTreasureLuckyBean
	{
		public int id;
		public int serverId;
        public String charName = "";
		public int treasurePool = 0;//术石
		public int kind;
		public int num;
        public int tid;
		public int duration;
		public int rarity = 0;//術石档次
        public long dateline;
	}
}
