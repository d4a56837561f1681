/*
 * Turns skill levels into the numeric bonuses those levels grant. initData takes an array of
 * levels indexed by skill ID. It sets each bonus field to the level times a fixed per-level step,
 * replacing the previous value.
 */
namespace SSJJ.Model
{
	public class MasteryBean 
	{

		public MasteryBean()
		{
		}

		public int pistolClipNum = 0;						//手枪携带子弹数量
		public float pistolPenetrateBuff = 0;				//手枪穿透
		public int pistolMagazineClipNum = 0;				//手枪弹匣数量
		public float closeDamagebuff = 0;					//近距离武器伤害
		public float closeRangeBuff = 0;					//近距离武器范围伤害
		public float grenadeRangeBuff = 0;					//手雷攻击范围
		public float expAndGpAddBuff = 0;					//战斗经验和GP加成
		public float bioHpAddSpeedbuff = 0;				//生物在野HP恢复速度加成
		public int bioHpMaxBuff = 0;						//成为生物后最大生命值加成
		public float bioGrenadeDamageBuff = 0;				//手雷爆炸伤害加成
		public float reliveTimeReduceBuff = 0;				//复活时间减少
		public float C4useBuff = 0;							//安装排雷时间减少
		public int RifleFirstMagazineClipAdd = 0;			//步枪额外携带子弹数量
		public float RiflePenetrateBuff = 0;				//步枪穿透
		public int SniperFirstMagazineClipAdd = 0;			//狙击枪额外携带子弹数量
		public float SniperMoveSpeedBuff = 0;				//狙击枪移动速度加成
		public float SniperFireSpeedBuff = 0;				//狙击枪射速加成
		public int CFQFirstMagazineClipAdd = 0;				//冲锋枪额外携带子弹
		public int XDQFirstMagazineClipAdd = 0;				//霰弹枪额外携带子弹
		public float LWeaponPenetrateBuff = 0;				//冲锋枪霰弹枪穿透加成
		public float machineGunAccuracyBuff = 0;			//轻机枪散布加成
		public float machineGunPenetrateBuff = 0;			//轻机枪穿透加成
		public int machineGunMoveSpeedBuff = 0;				//轻机枪移动速度减少
		public int pveMWeaponClipNumAdd = 0;				//主武器后备子弹量加成
		public int pveHPMaxAdd = 0;							//HP最大值加成
		public float pveReliveTimeReduce = 0;				//复活时间减少
		public int pveSniperFirstMagazineClipAdd = 0;		//狙击枪额外携带子弹量
		public float pveSniperAccuracyBuff = 0;				//狙击枪散布加成 值越少越准
		public int pveMachineGunClipAdd = 0;				//轻机枪弹匣加成
		public float pveMachineGunDamageBuff = 0;			//轻机枪伤害加成
		public float pveRifleAccuracyBuff = 0;				//步枪散布加成 值越少越准
		public float pveRiflePenetrateBuff = 0;				//步枪穿透加成
		public float pveRifleDamageBuff = 0;				//步枪伤害加成
		public int pveCFClipNumBuff = 0;					//冲锋枪弹匣加成
		public int pveXDClipNumBuff = 0;					//霰弹枪弹匣加成
		public float pveCFXDAccuracyBuff = 0;				//冲锋枪霰弹散布加成 值越少越准
		public float pveCFXDDamageBuff = 0;					//冲锋枪霰弹枪伤害加成

		/// <summary>
		/// Slot 0 and any slot above 34 match no case and are skipped. A field whose slot lies past
		/// the array's end keeps its old value. Calling again recomputes every covered field, so an
		/// all-zero array zeroes them.
		/// </summary>
		public void initData(int[] masteryMap)
		{
			for (int i =0; i<masteryMap.Length; i++)
			{
				// The loop index is the skill ID. For example, level 3 in slot 4 sets
				// closeDamagebuff to 0.02 × 3 = 0.06, and level 2 in slot 9 sets bioHpMaxBuff to
				// 400.
				switch(i)
				{
				case 1:
					// Two per level, so level 3 gives 6.
					pistolClipNum = 2 * masteryMap[i];
					break;
				case 2:
					pistolPenetrateBuff = 0.1f * masteryMap[i];
					break;
				case 3:
					// This slot and several others copy the level itself, with no multiplier.
					pistolMagazineClipNum =masteryMap[i];
					break;
				case 4:
					closeDamagebuff = 0.02f * masteryMap[i];
					break;
				case 5:
					closeRangeBuff = 0.05f * masteryMap[i];
					break;
				case 6:
					grenadeRangeBuff = 0.07f * masteryMap[i];
					break;
				case 7:
					expAndGpAddBuff = 0.03f * masteryMap[i];
					break;
				case 8:
					bioHpAddSpeedbuff = 0.12f * masteryMap[i];
					break;
				case 9:
					bioHpMaxBuff = 200 * masteryMap[i];
					break;
				case 10:
					bioGrenadeDamageBuff = 0.5f * masteryMap[i];
					break;
				case 11:
					reliveTimeReduceBuff = 0.05f * masteryMap[i];
					break;
				case 12:
					C4useBuff = 0.04f * masteryMap[i];
					
					break;
				case 13:
					RifleFirstMagazineClipAdd =masteryMap[i];
					break;
				case 14:
					RiflePenetrateBuff = 0.10f * masteryMap[i];
					break;
				case 15:
					SniperFirstMagazineClipAdd = masteryMap[i];
					break;
				case 16:
					SniperMoveSpeedBuff = 0.02f * masteryMap[i];
					break;
				case 17:
					SniperFireSpeedBuff = 0.08f * masteryMap[i];
					break;
				// One slot feeds two fields: level 2 gives 2 to XDQFirstMagazineClipAdd and 4 to
				// CFQFirstMagazineClipAdd.
				case 18:
					XDQFirstMagazineClipAdd = masteryMap[i];
					CFQFirstMagazineClipAdd = 2 * masteryMap[i];
					break;
				case 19:
					LWeaponPenetrateBuff = 200 * masteryMap[i];
					break;
				case 20:
					machineGunAccuracyBuff = 0.05f * masteryMap[i];
					break;
				case 21:
					machineGunPenetrateBuff = 0.1f * masteryMap[i];
					break;
				case 22:
					pveMWeaponClipNumAdd = 2 * masteryMap[i];
					break;
				case 23:
					pveHPMaxAdd = 10 * masteryMap[i];
					break;
				case 24:
					pveReliveTimeReduce = 0.04f * masteryMap[i];
					break;
				case 25:
					pveSniperFirstMagazineClipAdd = masteryMap[i];
					break;
				case 26:
					pveSniperAccuracyBuff = 0.04f * masteryMap[i];
					break;
				case 27:
					// Four per level, so level 2 gives 8.
					pveMachineGunClipAdd = 4 * masteryMap[i];
					break;
				case 28:
					pveMachineGunDamageBuff = 0.02f * masteryMap[i];
					break;
				case 29:
					pveRifleAccuracyBuff = 0.04f * masteryMap[i];
					break;
				case 30:
					pveRiflePenetrateBuff = 0.04f * masteryMap[i];
					break;
				case 31:
					pveRifleDamageBuff = 0.02f * masteryMap[i];
					break;
				// Two fields at different rates: level 2 gives 12 to pveCFClipNumBuff and 8 to
				// pveXDClipNumBuff.
				case 32:
					pveCFClipNumBuff = 6 * masteryMap[i];
					pveXDClipNumBuff = 4 * masteryMap[i];
					break;
				case 33:
					pveCFXDAccuracyBuff = 0.04f * masteryMap[i];
					break;
				case 34:
					pveCFXDDamageBuff = 0.02f * masteryMap[i];
					break;
				}
			}
		}
	}
}
