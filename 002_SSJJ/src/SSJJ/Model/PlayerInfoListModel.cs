/*
 * Keeps per-player match state in memory, keyed by a long cid, with a side table that maps an int
 * id to that cid. Every accessor goes through getInfo, which creates a default PlayerInfo the
 * first time a cid is seen, so reads and writes never fail on an unknown cid but do add a record.
 * updateAll copies a partial data message into the record, touching only the fields the message
 * marks as specified. updateSkill and removeSkill keep each player's skills in a singly linked
 * list. frame must be called with the elapsed interval to advance skill cooldowns and count down
 * timed states, clearing each timed flag when its timer runs out.
 */
using System.Collections.Generic;
using System;
namespace SSJJ.Model{
	public class PlayerInfoListModel {
		/// <summary>
		/// Holds one record per cid. Records are added by getInfo, whether the caller is reading or
		/// writing, and are removed only by removeInfo. frame and startNewSection walk every entry
		/// here, including records created just by a getter.
		/// </summary>
		public Dictionary<long,PlayerInfo> DicPlayerInfoLists=new Dictionary<long, PlayerInfo >();
		/// <summary>
		/// Maps an int id to a cid so that removeInfo and getCidFromId can find a player by id.
		/// Because addIdList ignores an id that is already present, the first mapping stays until
		/// removeInfo drops it.
		/// </summary>
		public Dictionary<int,long> DicCidList=new Dictionary<int, long>();
		/// <summary>
		/// Creates and stores a default PlayerInfo when the cid is missing, so the result is never
		/// null and every caller can dereference it directly. As a side effect, looking up a cid
		/// that was never sent adds it to the table, and frame will then count down its timers.
		/// </summary>
		public PlayerInfo getInfo(long cid){
			if(!DicPlayerInfoLists.ContainsKey(cid)){
				DicPlayerInfoLists.Add(cid,new PlayerInfo());
			}
			return DicPlayerInfoLists[cid];
		}
		/// <summary>
		/// A duplicate id is ignored rather than overwritten. To point an id at a different cid,
		/// call removeInfo for that id first.
		/// </summary>
		public void addIdList(int id,long cid){
			if(!DicCidList.ContainsKey(id))
			DicCidList.Add(id,cid);
		}
		/// <summary>
		/// Returns 0 for an unmapped id, so a caller cannot tell an unmapped id apart from one
		/// mapped to cid 0.
		/// </summary>
		public long getCidFromId(int id){
			if(DicCidList.ContainsKey(id)){
				return DicCidList[id];
			}
			return 0;
		}
		/// <summary>
		/// Each update/get or set/get pair below writes or reads one PlayerInfo field through
		/// getInfo. Most do nothing more, so the pairs that also start a timer are the ones to
		/// watch.
		/// </summary>
		public void updateBeParasitic(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.beParasitic=b;
		}
		public bool getBeParasitic(long cid){
			PlayerInfo info=getInfo(cid);
			return info.beParasitic;
		}
		public void updateBeVirusmissile(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.beVirusmissile=b;
		}
		public bool getBeVirusmissile(long cid){
			PlayerInfo info=getInfo(cid);
			return info.beVirusmissile;
		}
		public void updateBeAccelerate(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.beAccelerate=b;
		}
		public bool getBeAccelerate(long cid){
			PlayerInfo info=getInfo(cid);
			return info.beAccelerate;
		}
		public void updateSoullink1(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.soullink1=b;
		}
		public bool getSoullink1(long cid){
			PlayerInfo info=getInfo(cid);
			return info.soullink1;
		}
		public void updateSoullink2(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.soullink2=b;
		}
		public bool getSoullink2(long cid){
			PlayerInfo info=getInfo(cid);
			return info.soullink2;
		}
		public void updateParasiticId(long cid,int id){
			PlayerInfo info=getInfo(cid);
			info.parasiticId=id;
		}
		public int getParasiticId(long cid){
			PlayerInfo info=getInfo(cid);
			return info.parasiticId;
		}
		/// <summary>
		/// The parameter named id carries the amount that is stored into money. startNewSection
		/// later resets money to 0.
		/// </summary>
		public void updateMoney(long cid,int id){
			PlayerInfo info=getInfo(cid);
			info.money=id;
		}
		public int getMoney(long cid){
			PlayerInfo info=getInfo(cid);
			return info.money;
		}
		/// <summary>
		/// In updateAll, reliveMoney is fed from the message's ReliveGp field.
		/// </summary>
		public void updateReliveMoney(long cid,int id){
			PlayerInfo info=getInfo(cid);
			info.reliveMoney=id;
		}
		public int getReliveMoney(long cid){
			PlayerInfo info=getInfo(cid);
			return info.reliveMoney;
		}
		/// <summary>
		/// Setting this flag does not start a timer. The countdown uses whatever theGripOfDeathTime
		/// already holds. If that is 0 or less, the next frame clears the flag at once. For
		/// example, with time 0 and interval 100, the time becomes -100 and the flag is set to
		/// false.
		/// </summary>
		public void updateTheGripOfDeath(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.theGripOfDeath=b;
		}
		public bool getTheGripOfDeath(long cid){
			PlayerInfo info=getInfo(cid);
			return info.theGripOfDeath;
		}
		/// <summary>
		/// Sets only the timer. updateStateTime counts it down only while theGripOfDeath is true.
		/// </summary>
		public void updateTheGripOfDeathTime(long cid,int id){
			PlayerInfo info=getInfo(cid);
			info.theGripOfDeathTime=id;
		}
		/// <summary>
		/// As with theGripOfDeath, the flag depends on lightningboundTime being set separately. If
		/// both are specified in updateAll, the flag is applied before the time, and both land
		/// before the next frame.
		/// </summary>
		public void updateLightningbound(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.lightningbound=b;
		}
		public bool getLightningbound(long cid){
			PlayerInfo info=getInfo(cid);
			return info.lightningbound;
		}
		/// <summary>
		/// Counted down in updateStateTime only while lightningbound is true. With time 250 and
		/// interval 100, it goes 150, 50, -50, and on the third frame the flag is cleared and the
		/// time is reset to 0.
		/// </summary>
		public void updateLightningboundTime(long cid,int id){
			PlayerInfo info=getInfo(cid);
			info.lightningboundTime=id;
		}
		/// <summary>
		/// Starts a 6000 countdown together with the id. frame lowers it only while killPlayerID is
		/// above 0, and when it reaches 0 or less it resets both to 0. At an interval of 100 the id
		/// lasts 60 frames.
		/// </summary>
		public void updateKillPlayerID(long cid,int id){
			PlayerInfo info=getInfo(cid);
			info.killPlayerID=id;
			info.killPlayerTime=6000;
		}
		public int getKillPlayerID(long cid){
			PlayerInfo info=getInfo(cid);
			return info.killPlayerID;
		}
		/// <summary>
		/// The 2000 timer is reset even when b is false. The countdown runs only while the flag is
		/// true, so clearing the flag stops the timer where it stands.
		/// </summary>
		public void updateIsTreatmentPlayer(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.isTreatmentPlayer=b;
			info.isTreatmentPlayerTime=2000;
		}
		public bool getIsTreatmentPlayer(long cid){
			PlayerInfo info=getInfo(cid);
			return info.isTreatmentPlayer;
		}
		public void updateGp(long cid,int b){
			PlayerInfo info=getInfo(cid);
			info.gp=b;
		}
		public int getGp(long cid){
			PlayerInfo info=getInfo(cid);
			return info.gp;
		}
		public void updateChickenNum(long cid,int b){
			PlayerInfo info=getInfo(cid);
			info.chickennum=b;
		}
		public int getChickenNum(long cid){
			PlayerInfo info=getInfo(cid);
			return info.chickennum;
		}
		public void updateChickenSectionNum(long cid,int b){
			PlayerInfo info=getInfo(cid);
			info.chickensectionnum=b;
		}
		public int getChickenSectionNum(long cid){
			PlayerInfo info=getInfo(cid);
			return info.chickensectionnum;
		}
		/// <summary>
		/// The value can go negative. updateStateTime keeps subtracting while it is 0 or more, so
		/// from 50 with interval 100 it ends at -50, and from 0 it ends at -100. After that it
		/// stays put until setMaxReliveTime restarts it.
		/// </summary>
		public int getCurrentReliveTime(long cid){
			PlayerInfo info=getInfo(cid);
			return info.currentReliveTime;
		}
		/// <summary>
		/// Sets the maximum and also restarts the current countdown from that maximum. Every
		/// specified MaxReliveTime in updateAll therefore restarts the relive countdown.
		/// </summary>
		public void setMaxReliveTime(long cid,int maxReliveTime){
			PlayerInfo info=getInfo(cid);
			info.maxReliveTime=maxReliveTime;
			info.currentReliveTime=maxReliveTime;
		}
		public int getMaxReliveTime(long cid){
			PlayerInfo info=getInfo(cid);
			return info.maxReliveTime;
		}
		public void updateSkillLockPlayerID(long cid,int b){
			PlayerInfo info=getInfo(cid);
			info.skillLockPlayerID=b;
		}
		public int getSkillLockPlayerID(long cid){
			PlayerInfo info=getInfo(cid);
			return info.skillLockPlayerID;
		}
		/// <summary>
		/// The float is stored as given, with no clamping to any range.
		/// </summary>
		public void updateDenseFogAlpha(long cid,float b){
			PlayerInfo info=getInfo(cid);
			info.denseFogAlpha=b;
		}
		public float getDenseFogAlpha(long cid){
			PlayerInfo info=getInfo(cid);
			return info.denseFogAlpha;
		}
		/// <summary>
		/// The 9000 timer starts only when b is true. Passing false clears the flag but leaves any
		/// remaining time in useDartsTime, which is ignored because the countdown runs only while
		/// the flag is set.
		/// </summary>
		public void updateUseDarts(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.useDarts=b;
			if(b){
				info.useDartsTime=9000;
			}
		}
		public bool getUseDarts(long cid){
			PlayerInfo info=getInfo(cid);
			return info.useDarts;
		}
		/// <summary>
		/// Same pattern as useDarts, with a 1000 timer. A repeated true restarts the timer from
		/// 1000.
		/// </summary>
		public void updateUseTeleportation(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.useTeleportation=b;
			if(b){
				info.useTeleportationTime=1000;
			}
		}
		public bool getUseTeleportation(long cid){
			PlayerInfo info=getInfo(cid);
			return info.useTeleportation;
		}
		public void updateInShadowAlpha(long cid,float b){
			PlayerInfo info=getInfo(cid);
			info.inShadowAlpha=b;
		}
		public float getInShadowAlpha(long cid){
			PlayerInfo info=getInfo(cid);
			return info.inShadowAlpha;
		}
		/// <summary>
		/// Sets the sound id and restarts a 4000 timer. frame lowers the timer while it is 0 or
		/// more but never clears the id, so callers use getTacticsSoundTime to tell whether the id
		/// is still fresh.
		/// </summary>
		public void updateTacticsSoundID(long cid,int b){
			PlayerInfo info=getInfo(cid);
			info.tacticsSoundID=b;
			info.tacticsSoundTime=4000;
		}
		public int getTacticsSoundID(long cid){
			PlayerInfo info=getInfo(cid);
			return info.tacticsSoundID;
		}
		/// <summary>
		/// Goes negative once it has run out: from 0 it drops by one interval and then stops
		/// changing.
		/// </summary>
		public int getTacticsSoundTime(long cid){
			PlayerInfo info=getInfo(cid);
			return info.tacticsSoundTime;
		}
		public void setDamageDeep(long cid,bool b){
			PlayerInfo info=getInfo(cid);
			info.damageDeep=b;
		}
		public bool getDamageDeep(long cid){
			PlayerInfo info=getInfo(cid);
			return info.damageDeep;
		}
		/// <summary>
		/// Called by updateAll from the message's HasLikesFlag field.
		/// </summary>
		public void setHasLikes(long cid,bool value){
			PlayerInfo info=getInfo(cid);
			info.hasLikes=value;
		}
		public bool getHasLikes(long cid){
			PlayerInfo info=getInfo(cid);
			return info.hasLikes;
		}

		/// <summary>
		/// A plain flag with no timer. Only the caller changes it.
		/// </summary>
		public void updateWet(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.wet=b;
		}
		public bool getWet(long cid){
			PlayerInfo info=getInfo(cid);
			return info.wet;
		}

		public void updateAce1(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.ace1=b;
		}
		public bool getAce1(long cid){
			PlayerInfo info=getInfo(cid);
			return info.ace1;
		}
		public void updateAce2(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.ace2=b;
		}
		public bool getAce2(long cid){
			PlayerInfo info=getInfo(cid);
			return info.ace2;
		}
		public void updateAce3(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.ace3=b;
		}
		public bool getAce3(long cid){
			PlayerInfo info=getInfo(cid);
			return info.ace3;
		}
		public void updateMvp(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.mvp=b;
		}
		public bool getMvp(long cid){
			PlayerInfo info=getInfo(cid);
			return info.mvp;
		}
		public void updateLeader(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.leader=b;
		}
		public bool getLeader(long cid){
			PlayerInfo info=getInfo(cid);
			return info.leader;
		}
		/// <summary>
		/// Returns 0 for no record, though getInfo always creates one first, so a fresh record's
		/// favor comes back instead.
		/// </summary>
		public void updateFavor(long cid, int favor){
			PlayerInfo info=getInfo(cid);
			info.favor=favor;
		}
		public int getFavor(long cid){
			PlayerInfo info=getInfo(cid);
			if(info==null){
				return 0;
			}
			return info.favor;
		}
		public void updateFriendly(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.friendly=b;
		}
		public bool getFriendly(long cid){
			PlayerInfo info=getInfo(cid);
			return info.friendly;
		}
		public void updateHasC4(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.hasC4=b;
		}
		public bool getHasC4(long cid){
			PlayerInfo info=getInfo(cid);
			return info.hasC4;
		}
		public void updateKD(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.kd=b;
		}
		public bool getKD(long cid){
			PlayerInfo info=getInfo(cid);
			return info.kd;
		}
		public void updateBlaster(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.blaster=b;
		}
		public bool getBlaster(long cid){
			PlayerInfo info=getInfo(cid);
			return info.blaster;
		}
		public void updateSpecialists(long cid, bool b){
			PlayerInfo info=getInfo(cid);
			info.specialists=b;
		}
		public bool getSpecialists(long cid){
			PlayerInfo info=getInfo(cid);
			return info.specialists;
		}

		/// <summary>
		/// Reads the cid with the dictionary indexer, so an unmapped id throws KeyNotFoundException
		/// before anything is removed. On success it drops both the record and the id mapping,
		/// which lets addIdList map that id again.
		/// </summary>
		public void removeInfo(int id){
			long cid=DicCidList[id];
			DicPlayerInfoLists.Remove(cid);
			DicCidList.Remove(id);
		}
		public void updateLv(long cid, int lv){
			PlayerInfo info=getInfo(cid);
			info.lv=lv;
		}
		public int getLv(long cid){
			PlayerInfo info=getInfo(cid);
			return info.lv;
		}

		/// <summary>
		/// Applies a partial update. Each field is copied only when its Specified flag is set, and
		/// AkheroRecord is checked for null instead, so fields absent from the message keep their
		/// current values. Routing through the setters means side effects still apply:
		/// MaxReliveTime restarts the relive countdown, and a true UseTeleportation or UseDarts
		/// restarts its timer.
		/// </summary>
		public void updateAll(SSJJ.Data.PlayerInfoData playerInfoData){
			long cid=playerInfoData.Cid;
			if(playerInfoData.LvSpecified){
				updateLv(cid,playerInfoData.Lv);
			}
			if(playerInfoData.BeParasiticSpecified){
				updateBeParasitic(cid,playerInfoData.BeParasitic);
			}
			if(playerInfoData.BeVirusmissileSpecified){
				updateBeVirusmissile(cid,playerInfoData.BeVirusmissile);
			}
			if(playerInfoData.BeAccelerateSpecified){
				updateBeAccelerate(cid,playerInfoData.BeAccelerate);
			}
			if(playerInfoData.Soullink1Specified){
				updateSoullink1(cid,playerInfoData.Soullink1);
			}
			if(playerInfoData.Soullink2Specified){
				updateSoullink2(cid,playerInfoData.Soullink2);
			}
			if(playerInfoData.ParasiticIdSpecified){
				updateParasiticId(cid,playerInfoData.ParasiticId);
			}
			if(playerInfoData.MoneySpecified){
				updateMoney(cid,playerInfoData.Money);
			}
			if(playerInfoData.LightningboundSpecified){
				updateLightningbound(cid,playerInfoData.Lightningbound);
			}
			if(playerInfoData.LightningboundTimeSpecified){
				updateLightningboundTime(cid,playerInfoData.LightningboundTime);
			}
			if(playerInfoData.TheGripOfDeathSpecified){
				updateTheGripOfDeath(cid,playerInfoData.TheGripOfDeath);
			}
			if(playerInfoData.TheGripOfDeathTimeSpecified){
				updateTheGripOfDeathTime(cid,playerInfoData.TheGripOfDeathTime);
			}
			if(playerInfoData.GpSpecified){
				updateGp(cid,playerInfoData.Gp);
			}
			if(playerInfoData.ChickenNumSpecified){
				updateChickenNum(cid,playerInfoData.ChickenNum);
			}
			if(playerInfoData.ChickenSectionNumSpecified){
				updateChickenSectionNum(cid,playerInfoData.ChickenSectionNum);
			}
			// The message's ReliveGp is stored as reliveMoney.
			if(playerInfoData.ReliveGpSpecified){
				updateReliveMoney(cid,playerInfoData.ReliveGp);
			}
			if(playerInfoData.SkillLockPlayerIDSpecified){
				updateSkillLockPlayerID(cid,playerInfoData.SkillLockPlayerID);
			}
			// Goes through setMaxReliveTime, so currentReliveTime is reset to the same value.
			if(playerInfoData.MaxReliveTimeSpecified){
				setMaxReliveTime(cid,playerInfoData.MaxReliveTime);
			}
			if(playerInfoData.UseTeleportationSpecified){
				updateUseTeleportation(cid,playerInfoData.UseTeleportation);
			}
			if(playerInfoData.UseDartsSpecified){
				updateUseDarts(cid,playerInfoData.UseDarts);
			}
			if(playerInfoData.DamageDeepSpecified){
				setDamageDeep(cid,playerInfoData.DamageDeep);
			}
			if(playerInfoData.HasLikesFlagSpecified){
				setHasLikes(cid,playerInfoData.HasLikesFlag);
			}
			// Fields from here on use the set-prefixed accessors defined below this method.
			if(playerInfoData.ControlStateSpecified){
				setControlState(cid,playerInfoData.ControlState);
			}
			if(playerInfoData.StarSpecified){
				setStarsCount(cid,playerInfoData.Star);
			}
			if(playerInfoData.BeCursedSpecified){
				setBeCursed(cid,playerInfoData.BeCursed);
			}
			if(playerInfoData.InLaserAttackSpecified){
				setInLaserAttack(cid,playerInfoData.InLaserAttack);				
			}
			if(playerInfoData.IceboundSpecified){
				setIceBound(cid,playerInfoData.Icebound);
			}
			if(playerInfoData.SlowDownSpecified){
				setSlowDown(cid,playerInfoData.SlowDown);
			}
			if(playerInfoData.ProtectiveColorSpecified){
				setProtectiveColor(cid,playerInfoData.ProtectiveColor);
			}
			if(playerInfoData.ThermalfieldSpecified){
				setThermalfield(cid,playerInfoData.Thermalfield);
			}
			if(playerInfoData.Thermalfield2Specified){
				setThermalfield2(cid,playerInfoData.Thermalfield2);
			}
			if(playerInfoData.WildfireSpecified){
				setWildfire(cid,playerInfoData.Wildfire);
			}
			if(playerInfoData.WarrantSpecified){
				setWarrant(cid,playerInfoData.Warrant);
			}
			if(playerInfoData.Ak47HeroSpecified){
				setUseAk47HeroSkill(cid,playerInfoData.Ak47Hero);
			}
			if(playerInfoData.Ak47HeroSkillUserSpecified){
				setUseAk47HeroSkillName(cid,playerInfoData.Ak47HeroSkillUser);
			}
			// CanReliveTime is stored into liveNumber.
			if(playerInfoData.CanReliveTimeSpecified){
				setLiveNumber(cid,playerInfoData.CanReliveTime);						
			}
			if(playerInfoData.ChangeHumanEffectSpecified){
				setChangeHumanEffect(cid,playerInfoData.ChangeHumanEffect);
			}
			// ObtainsuppliesTime has no specified check of its own and is copied whenever
			// Obtainsupplies is specified.
			if(playerInfoData.ObtainsuppliesSpecified){
				setObtainsupplies(cid,playerInfoData.Obtainsupplies,playerInfoData.ObtainsuppliesTime);
			}
			if(playerInfoData.MechWarriorCoverSkillUsingSpecified){
				setMechWarriorCoverSkillUsing(cid,playerInfoData.MechWarriorCoverSkillUsing);
			}
			if(playerInfoData.InCoverSkillUsingSpecified){
				setInCoverSkillUsing(cid,playerInfoData.InCoverSkillUsing);
			}
			if(playerInfoData.RageSkillUsingSpecified){
				setRageSkillUsing(cid,playerInfoData.RageSkillUsing);
			}
			if(playerInfoData.ShockSkillUsingSpecified){
				setShockSkillUsing(cid,playerInfoData.ShockSkillUsing);
			}
			// The rail flag is derived from the count: 0 or 1 gives false, and 2 or more gives
			// true. The count itself is then stored unchanged.
			if(playerInfoData.BagGoldWeaponNumSpecified){
				if(playerInfoData.BagGoldWeaponNum<2){
					setGoldWeaponRail(cid,false);
				}else{
					setGoldWeaponRail(cid,true);
				}
				setGoldWeaponNum(cid,playerInfoData.BagGoldWeaponNum);
			}
			if(playerInfoData.IsFlyingSpecified){
				setFlyMove(cid,playerInfoData.IsFlying);
			}
			if(playerInfoData.Blur2Specified){
				setBlur2(cid,playerInfoData.Blur2);
			}
			// This is a reference type, so a null check stands in for a Specified flag. The stored
			// reference is the message's own object.
			if(playerInfoData.AkheroRecord!=null){
				setAkheroRecord(cid,playerInfoData.AkheroRecord);
			}
			if(playerInfoData.InFearSpecified){
				setInfear(cid,playerInfoData.InFear);
			}
			if(playerInfoData.InMarkSpecified){
				setInMark(cid,playerInfoData.InMark);
			}
			if(playerInfoData.UseGhostshockSpecified){
				setUseGhostshock(cid,playerInfoData.UseGhostshock);
			}
			if(playerInfoData.StartUseGhostshockSpecified){
				setStartUseGhostshock(cid,playerInfoData.StartUseGhostshock);
			}
			// The message's InKuangLuan field is stored as useFrantic.
			if(playerInfoData.InKuangLuanSpecified){
				setUseFrantic(cid,playerInfoData.InKuangLuan);
			}
			if(playerInfoData.RpkHeroSkillActiveSpecified){
				setUserRpkHeroSkillActive(cid,playerInfoData.RpkHeroSkillActive);
			}
			if(playerInfoData.AwmHeroSkillPassiveSpecified){
				setUserAwmHeroSkillPassive(cid,playerInfoData.AwmHeroSkillPassive);
			}
		}
		public void setUserAwmHeroSkillPassive(long cid,bool data){
			PlayerInfo info=getInfo(cid);
			info.awmHeroSkillPassive=data;
		}
		public bool getUserAwmHeroSkillPassive(long cid){
			PlayerInfo info=getInfo(cid);
			return info.awmHeroSkillPassive;
		}
		public void setUserRpkHeroSkillActive(long cid,bool data){
			PlayerInfo info=getInfo(cid);
			info.rpkHeroSkillActive=data;
		}
		public bool getUserRpkHeroSkillActive(long cid){
			PlayerInfo info=getInfo(cid);
			return info.rpkHeroSkillActive;
		}
		public void setUseFrantic(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.useFrantic=p;
		}
		public bool getUseFrantic(long cid){
			PlayerInfo info=getInfo(cid);
			return info.useFrantic;
		}
		public void setStartUseGhostshock(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.startUseGhostshock=p;
		}
		public bool getStartUseGhostshock(long cid){
			PlayerInfo info=getInfo(cid);
			return info.startUseGhostshock;
		}
		public void setUseGhostshock(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.useGhostshock=p;
		}
		public bool getUseGhostshock(long cid){
			PlayerInfo info=getInfo(cid);
			return info.useGhostshock;
		}
		public void setInMark(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.inMark=p;
		}
		public void getInMark(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.inMark=p;
		}
		public void setInfear(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.inFear=p;
		}
		public bool getInfear(long cid){
			PlayerInfo info=getInfo(cid);
			return info.inFear;
		}
		/// <summary>
		/// Stores the reference as given. Changes made through the returned object affect what
		/// later getAkheroRecord calls see.
		/// </summary>
		public void setAkheroRecord(long cid,SSJJ.Data.AKHeroRecord aKHeroRecord){
			PlayerInfo info=getInfo(cid);
			info.akheroRecord=aKHeroRecord;
		}
		public SSJJ.Data.AKHeroRecord getAkheroRecord(long cid){
			PlayerInfo info=getInfo(cid);
			return info.akheroRecord;
		}
		public void setBlur2(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.blur2=p;
		}
		public bool getBlur2(long cid){
			PlayerInfo info=getInfo(cid);
			return info.blur2;
		}
		public void setFlyMove(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.flyMove=p;
		}
		public bool getFlyMove(long cid){
			PlayerInfo info=getInfo(cid);
			return info.flyMove;
		}
		public void setGoldWeaponNum(long cid,int p){
			PlayerInfo info=getInfo(cid);
			info.goldWeaponNum=p;
		}
		public int getGoldWeaponNum(long cid){
			PlayerInfo info=getInfo(cid);
			return info.goldWeaponNum;
		}
		public void setGoldWeaponRail(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.goldWeaponRail=p;
		}
		public bool getGoldWeaponRail(long cid){
			PlayerInfo info=getInfo(cid);
			return info.goldWeaponRail;
		}
		public void setShockSkillUsing(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.shockSkillUsing=p;
		}
		public bool getShockSkillUsing(long cid){
			PlayerInfo info=getInfo(cid);
			return info.shockSkillUsing;
		}
		public void setRageSkillUsing(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.rageSkillUsing=p;
		}
		public bool getRageSkillUsing(long cid){
			PlayerInfo info=getInfo(cid);
			return info.rageSkillUsing;
		}
		public void setInCoverSkillUsing(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.inCoverSkillUsing=p;
		}
		public bool getInCoverSkillUsing(long cid){
			PlayerInfo info=getInfo(cid);
			return info.inCoverSkillUsing;
		}
		public void setMechWarriorCoverSkillUsing(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.mechWarriorCoverSkillUsing=p;
		}
		public bool getMechWarriorCoverSkillUsing(long cid){
			PlayerInfo info=getInfo(cid);
			return info.mechWarriorCoverSkillUsing;
		}
		/// <summary>
		/// Sets the flag and its time together. No countdown for obtainsuppliesTime happens in
		/// frame.
		/// </summary>
		public void setObtainsupplies(long cid,bool p1,int p2){
			PlayerInfo info=getInfo(cid);
			info.obtainsupplies=p1;
			info.obtainsuppliesTime=p2;
		}
		public bool getObtainsupplies(long cid){
			PlayerInfo info=getInfo(cid);
			return info.obtainsupplies;
		}
		public void setChangeHumanEffect(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.changeHumanEffect=p;
		}
		public bool getChangeHumanEffect(long cid){
			PlayerInfo info=getInfo(cid);
			return info.changeHumanEffect;
		}
		/// <summary>
		/// Stores the count passed in from CanReliveTime in updateAll.
		/// </summary>
		public void setLiveNumber(long cid,int p){
			PlayerInfo info=getInfo(cid);
			info.liveNumber=p;
		}
		public int getLiveNumber(long cid){
			PlayerInfo info=getInfo(cid);
			return info.liveNumber;
		}
		/// <summary>
		/// Stores the string as given, including null.
		/// </summary>
		public void setUseAk47HeroSkillName(long cid,string p){
			PlayerInfo info=getInfo(cid);
			info.useAk47HeroSkillName=p;
		}
		public string getUseAk47HeroSkillName(long cid){
			PlayerInfo info=getInfo(cid);
			return info.useAk47HeroSkillName;
		}
		public void setUseAk47HeroSkill(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.useAk47HeroSkill=p;
		}
		public bool getUseAk47HeroSkill(long cid){
			PlayerInfo info=getInfo(cid);
			return info.useAk47HeroSkill;
		}
		public void setWarrant(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.warrant=p;
		}
		public bool getWarrant(long cid){
			PlayerInfo info=getInfo(cid);
			return info.warrant;
		}
		public void setWildfire(long cid,bool p){
			PlayerInfo info=getInfo(cid);
			info.wildfire=p;
		}
		public bool getWildfire(long cid){
			PlayerInfo info=getInfo(cid);
			return info.wildfire;
		}
		public void setThermalfield2(long cid, bool a){
			PlayerInfo info=getInfo(cid);
			info.thermalfield2=a;
		}
		public bool getThermalfield2(long cid){
			PlayerInfo info=getInfo(cid);
			return info.thermalfield2;
		}
		public void setThermalfield(long cid, bool a){
			PlayerInfo info=getInfo(cid);
			info.thermalfield=a;
		}
		public bool getThermalfield(long cid){
			PlayerInfo info=getInfo(cid);
			return info.thermalfield;
		}
		public void setProtectiveColor(long cid, bool a){
			PlayerInfo info=getInfo(cid);
			info.protectiveColor=a;
		}
		public bool getProtectiveColor(long cid){
			PlayerInfo info=getInfo(cid);
			return info.protectiveColor;
		}
		public void setSlowDown(long cid, bool a){
			PlayerInfo info=getInfo(cid);
			info.slowDown=a;
		}
		public bool getSlowDown(long cid){
			PlayerInfo info=getInfo(cid);
			return info.slowDown;
		}
		public void setIceBound(long cid, bool a){
			PlayerInfo info=getInfo(cid);
			info.iceBound=a;
		}
		public bool getIceBound(long cid){
			PlayerInfo info=getInfo(cid);
			return info.iceBound;
		}
		public void setInLaserAttack(long cid, bool a){
			PlayerInfo info=getInfo(cid);
			info.inLaserAttack=a;
		}
		public bool getInLaserAttack(long cid){
			PlayerInfo info=getInfo(cid);
			return info.inLaserAttack;
		}

		public void setBeCursed(long cid, bool a){
			PlayerInfo info=getInfo(cid);
			info.beCursed=a;		
		}
		public bool getBeCursed(long cid){
			PlayerInfo info=getInfo(cid);
			return info.beCursed;
		}

		public void setStarsCount(long cid, int a){
			PlayerInfo info=getInfo(cid);
			info.starsCount=a;
		}
		public int getStarsCount(long cid){
			PlayerInfo info=getInfo(cid);
			return info.starsCount;
		}
		public void setControlState(long cid, int a){
			PlayerInfo info=getInfo(cid);
			info.controlState=a;
		}
		public int getControlState(long cid){
			PlayerInfo info=getInfo(cid);
			return info.controlState;
		}

		/// <summary>
		/// Finds the player's skill by Type. If there is none, it prepends a new node at the head
		/// of the list, so the newest skill is found first. Fields are then overwritten in place.
		/// currentTime becomes CdTime minus CurrentCdTime, so CdTime 5000 and CurrentCdTime 2000
		/// give 3000, and frame then adds each interval to it.
		/// </summary>
		public void updateSkill(long cid,SSJJ.Data.SkillInfoData skillInfo){
			PlayerInfo info=getInfo(cid);
			SkillModel skill=finadTypeSkill(cid,skillInfo.Type,info.skillList);
			if(skill==null){
				skill=new SkillModel();
				skill.nextSkill=info.skillList;
				info.skillList=skill;	
			}
			
			skill.cdTime=skillInfo.CdTime;
			skill.type=skillInfo.Type;
			skill.skillName=skillInfo.SkillName;
			skill.currentTime=skillInfo.CdTime-skillInfo.CurrentCdTime;
			skill.useMp=skillInfo.NeedMp;
			skill.lv=skillInfo.Lv;
		}
		/// <summary>
		/// Removes only the first node whose type matches. The head is handled separately because
		/// it has no predecessor. If no node matches, the list is left unchanged, and a missing
		/// list returns at once.
		/// </summary>
		public void removeSkill(long cid,SSJJ.Data.SkillInfoData skillInfo){
			PlayerInfo info=getInfo(cid);
			SkillModel skill=info.skillList;
			if(skill==null)return;
			if(skill.type==skillInfo.Type){
				info.skillList=skill.nextSkill;
			}else{				
				// Walks with a pointer to the predecessor so the match can be unlinked by
				// bypassing it. break stops after one removal.
				while(skill!=null){
					if(skill.nextSkill!=null){
						if(skill.nextSkill.type==skillInfo.Type){
							skill.nextSkill=skill.nextSkill.nextSkill;
							break;
						}
					}
					skill=skill.nextSkill;
				}	
			}
		}
		/// <summary>
		/// Drops the whole list. The player record itself stays, as does everything else in it.
		/// </summary>
		public void clearAllSkill(long cid){
			PlayerInfo info=getInfo(cid);
			info.skillList=null;
		}
		/// <summary>
		/// Recurses down the list and returns the first node with the given type, or null at the
		/// end. The recursion depth equals the list length.
		/// </summary>
		public SkillModel finadTypeSkill(long cid,int type,SkillModel skillList){
			if(skillList==null){
				return null ;
			}else if(skillList.type==type){
				return skillList ;
			}else{
				return finadTypeSkill(cid,type,skillList.nextSkill);
			}

		}
		/// <summary>
		/// Returns the skill's int skillName field, or 0 when the player has no skill of that type.
		/// </summary>
		public int getSkillName(long cid,int skillType){
			PlayerInfo info=getInfo(cid);
			SkillModel skill=finadTypeSkill(cid,skillType,info.skillList);	
			if(skill!=null){
				return skill.skillName;
			}
			return 0;
		}
		/// <summary>
		/// Returns useMp, or 0 when the type is not found. getSkillUseMP below reads the same field
		/// the same way.
		/// </summary>
		public int getSkillMp(long cid,int skillType){
			PlayerInfo info=getInfo(cid);
			SkillModel skill=finadTypeSkill(cid,skillType,info.skillList);	
			if(skill!=null){
				return skill.useMp;
			}
			return 0;
		}
		/// <summary>
		/// Returns 0 both for a missing skill and for a skill whose cdTime is 0.
		/// </summary>
		public int getSkillCdTime(long cid,int skillType){
			PlayerInfo info=getInfo(cid);
			SkillModel skill=finadTypeSkill(cid,skillType,info.skillList);	
			if(skill!=null){
				return skill.cdTime;
			}
			return 0;
		}
		public int getSkillUseMP(long cid,int skillType)
		{
			PlayerInfo info=getInfo(cid);
			SkillModel skill=finadTypeSkill(cid,skillType,info.skillList);	
			if(skill!=null){
				return skill.useMp;
			}
			return 0;
		}
		//职业
		public void updateCareer(long cid,string career)
		{
			PlayerInfo info=getInfo(cid);
			info.career=career;
		}
		public string getCareer(long cid)
		{
			PlayerInfo info=getInfo(cid);
			return info.career;
		}
		/// <summary>
		/// This is elapsed time that frame keeps raising while cdTime is above 0, with no cap at
		/// cdTime. Callers compare it against getSkillCdTime.
		/// </summary>
		public int getSkillCurrentTime(long cid,int skillType){
			PlayerInfo info=getInfo(cid);
			SkillModel skill=finadTypeSkill(cid,skillType,info.skillList);
			
			if(skill!=null){
				return skill.currentTime;
			}
			return 0;
		}
		/// <summary>
		/// Returns the live node, so changes to it affect the stored list directly.
		/// </summary>
		public SkillModel getSkillModel(long cid,int skillType){
			PlayerInfo info=getInfo(cid);
			SkillModel skill=finadTypeSkill(cid,skillType,info.skillList);
			
			if(skill!=null){
				return skill;
			}
			return null;
		}
		/// <summary>
		/// Advances every stored player by one interval: skill cooldowns first, then timed states.
		/// Records created only by a getter are included.
		/// </summary>
		public void frame(int frameInterval){
			foreach(KeyValuePair<long,PlayerInfo> pi in DicPlayerInfoLists){
				PlayerInfo info=pi.Value;
				updateSkillTime(info.skillList,frameInterval);
				updateStateTime(info,frameInterval);
			}
		}
		/// <summary>
		/// Recurses to the tail before updating the current node. Each node is handled
		/// independently, so the order changes nothing. Only skills with cdTime above 0 advance.
		/// </summary>
		public void updateSkillTime(SkillModel skill,int frameInterval){
			if(skill==null){
				return;
			}else{
				if(skill.nextSkill!=null){
					updateSkillTime(skill.nextSkill,frameInterval);
				}
				if(skill.cdTime>0){
					skill.currentTime+=frameInterval;
				}
			}			
		}
		/// <summary>
		/// Each timed flag loses one interval per call. When its timer reaches 0 or less, the flag
		/// is turned off and the timer is set back to 0, so a later restart begins from a clean
		/// value.
		/// </summary>
		public void updateStateTime(PlayerInfo playerInfo,int frameInterval){
			if(playerInfo.lightningbound){
				playerInfo.lightningboundTime-=frameInterval;
				if(playerInfo.lightningboundTime<=0){
					playerInfo.lightningbound=false;
					playerInfo.lightningboundTime=0;
				}
			}
			if(playerInfo.theGripOfDeath){
				playerInfo.theGripOfDeathTime-=frameInterval;
				if(playerInfo.theGripOfDeathTime<=0){
					playerInfo.theGripOfDeath=false;
					playerInfo.theGripOfDeathTime=0;
				}
			}
			// killPlayerID works as its own flag: the timer runs only while it is above 0, so 0 or
			// a negative id never counts down.
			if(playerInfo.killPlayerID>0){
				playerInfo.killPlayerTime-=frameInterval;
				if(playerInfo.killPlayerTime<=0){
					playerInfo.killPlayerID=0;
					playerInfo.killPlayerTime=0;
				}
			}
			if(playerInfo.isTreatmentPlayer){
				playerInfo.isTreatmentPlayerTime-=frameInterval;
				if(playerInfo.isTreatmentPlayerTime<=0){
					playerInfo.isTreatmentPlayer=false;
					playerInfo.isTreatmentPlayerTime=0;
				}
			}
			if(playerInfo.useTeleportation){
				playerInfo.useTeleportationTime-=frameInterval;
				if(playerInfo.useTeleportationTime<=0){
					playerInfo.useTeleportation=false;
					playerInfo.useTeleportationTime=0;
				}
			}
			if(playerInfo.useDarts){
				playerInfo.useDartsTime-=frameInterval;
				if(playerInfo.useDartsTime<=0){
					playerInfo.useDarts=false;
					playerInfo.useDartsTime=0;
				}
			}
			// Both of these counters only run down and then stop just below 0. Nothing here clears
			// the related ids or flags.
			if(playerInfo.currentReliveTime>=0){
				playerInfo.currentReliveTime-=frameInterval;
			}
			if(playerInfo.tacticsSoundTime>=0){
				playerInfo.tacticsSoundTime-=frameInterval;
			}
		}

		/// <summary>
		/// This name writes the overload field.
		/// </summary>
		public void updateBigheadKing(long cid,bool v){
			PlayerInfo info=getInfo(cid);
			info.overload=v;
		}
		public bool getBigheadKing(long cid){
			PlayerInfo info=getInfo(cid);
			return info.overload;
		}
		/// <summary>
		/// Writes terminator, the same field used by updateTerminator and getTerminator, so the two
		/// pairs are interchangeable.
		/// </summary>
		public void updateKillBigHeadKing(long cid,bool v){
			PlayerInfo info=getInfo(cid);
			info.terminator=v;
		}
		public bool getKillBigheadKing(long cid){
			PlayerInfo info=getInfo(cid);
			return info.terminator;
		}
		/// <summary>
		/// At a section boundary, resets only the kill streak, lv and money for every record.
		/// Skills, flags, timers and the id mapping carry over.
		/// </summary>
		public void startNewSection(){
			foreach(PlayerInfo info in DicPlayerInfoLists.Values){
				info.evenkillCount=0;
				info.lv=0;
				info.money=0;
			}
		}
		/// <summary>
		/// The int is stored as given, with no range check.
		/// </summary>
		public void updateStealthFlag(long cid,int stealthFlag){
			PlayerInfo info=getInfo(cid);
			info.stealthFlag=stealthFlag;
		}
		public int getStealthFlag(long cid){
			PlayerInfo info=getInfo(cid);
			return info.stealthFlag;
		}
		public void updateDetsctorStealthFlag(long cid,int detsctorStealthFlag){

			PlayerInfo info=getInfo(cid);
			info.detsctorStealthFlag=detsctorStealthFlag;
		}
		public int getDetsctorStealthFlag(long cid){
			PlayerInfo info=getInfo(cid);
			return info.detsctorStealthFlag;
		}
		/// <summary>
		/// The float is stored as given, with no clamping.
		/// </summary>
		public void updateStealthAlpha(long cid,float stealthAlpha){
			PlayerInfo info=getInfo(cid);
			info.stealthAlpha=stealthAlpha;
		}
		public float getStealthAlpha(long cid){
			PlayerInfo info=getInfo(cid);
			return info.stealthAlpha;
		}
		/// <summary>
		/// Shares its field with updateKillBigHeadKing.
		/// </summary>
		public void updateTerminator(long cid,bool v){
			PlayerInfo info=getInfo(cid);
			info.terminator=v;
		}
		public bool getTerminator(long cid){
			PlayerInfo info=getInfo(cid);
			return info.terminator;
		}
		/// <summary>
		/// A plain flag. Nothing in frame or startNewSection resets it.
		/// </summary>
		public void updateGoldHunter(long cid,bool v){
			PlayerInfo info=getInfo(cid);
			info.goldHunter=v;
		}
		public bool getGoldHunter(long cid){
			PlayerInfo info=getInfo(cid);
			return info.goldHunter;
		}
	}
}
