/*
 * Per-player weapon storage counters kept as three parallel sets for silver, elite and gold tiers:
 * energy, resource-siphon and object-siphon exchange counts, and a resource string per tier. For
 * the super tiers it keeps total siphoned energy and the last drawn tid. All fields are volatile,
 * so each single read or write is visible across threads, but increments are not atomic.
 */
using System;
using SSJJ.Model.Constants;
using UnityEngine;
using Loader;

namespace SSJJ.Model
{
	public class WeaponStorageBean
	{
		//白银、精英、黄金武器能量值
		public volatile int silverStorageEnergy = 0;
		
		public volatile int eliteStorageEnergy = 0;
		
		public volatile int goldStorageEnergy = 0;
		
		//白银、精英、黄金武器专属吸收指定资源兑换次数
		public volatile int silverStorageSiphonZr = 0;
		
		public volatile int eliteStorageSiphonZr = 0;
		
		public volatile int goldStorageSiphonZr = 0;
		
		//白银、精英、黄金武器专属吸收指定对象兑换次数
		public volatile int silverStorageSiphonFb = 0;
		
		public volatile int eliteStorageSiphonFb = 0;
		
		public volatile int goldStorageSiphonFb = 0;
		
		//白银、精英、黄金武器专属吸收指定对象兑换次数
		public volatile String silverStorageSiphonFbRes = "";
		
		public volatile String eliteStorageSiphonFbRes = "";
		
		public volatile String goldStorageSiphonFbRes = "";
		
		//封神白银、封神精英、封神黄金对无差别兑换后吸收总能量
		public volatile int superSilverStorageSiphon = 0;
		
		public volatile int superEliteStorageSiphon = 0;
		
		public volatile int superGoldStorageSiphon = 0;
		
		//封神白银、封神精英、封神黄金最近兑换道具
		public volatile int superSilverStorageDrawTid = 0;
		
		public volatile int superEliteStorageDrawTid = 0;
		
		public volatile int superGoldStorageDrawTid = 0;
	}
}
