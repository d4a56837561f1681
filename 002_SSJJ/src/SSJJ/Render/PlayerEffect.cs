/*
 * Turns a player's current state into visual effects and keeps them running, entering effects as
 * their conditions start to hold and exiting them when they stop. On each Update, EffectCheck
 * rebuilds a reusable EffectQueue from the entity's state flags, the battle's player info and the
 * race rule. Compare then merges that queue into curQueue by EffectType and priority, and
 * curQueue.Execute updates whatever is left. An EffectQueue holds at most one effect per
 * EffectType and discards its earlier entries when an effect of higher priority is added. A
 * separate path keeps a single overriding effect in curEffect. In death-rule modes the class also
 * builds and caches a rescue marker for each dead teammate, which Remove tears down together with
 * the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SSJJ.Utility;
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using SSJJ.Model;
using UnityEngine.UI;

namespace SSJJ.Render
{
    /// <summary>
    /// Holds one player's effect state. The effect definitions it is given are only looked up,
    /// never changed, so every effect must have an entry there before it can be shown.
    /// </summary>
    public class PlayerEffect
    {
        /// <summary>
        /// Definitions keyed by EffectType. Each condition in EffectCheck checks ContainsKey first,
        /// so a type missing here is skipped without error.
        /// </summary>
        private Dictionary<EffectType, EffectData> Effects;
        /// <summary>
        /// Used only by the single-effect EffectProcess overload. A new effect replaces it only
        /// when its priority is strictly higher.
        /// </summary>
        private GameEffect curEffect = null;                        //单例特效，互相覆盖
        private Dictionary<int,GameEffect> curEfftctList = new Dictionary<int ,GameEffect>();   //叠加特效
        /// <summary>
        /// The effects that are actually running. Compare enters and exits entries here, and
        /// Execute updates them once per Update.
        /// </summary>
        private EffectQueue curQueue = new EffectQueue();
        /// <summary>
        /// Passed by ref to both stealth condition checks, so whatever the first-person check
        /// writes is what the third-person check starts from in the same call, and the value
        /// carries over to the next frame.
        /// </summary>
        private float stealth;                                      //隐身参数
        /// <summary>
        /// Keyed by (int)entity.ID and filled together with the next two tables when a rescue
        /// marker is built. The cleanup branch only runs when all three contain the ID.
        /// </summary>
        private Hashtable waitrescueList = new Hashtable();                    //前端获取的死亡条客户端缓存
        private Hashtable beingrescuedList = new Hashtable();                    //前端获取的死亡条客户端缓存
        private Hashtable CanBeRescuedTimeList = new Hashtable();               //计时条
        private GameObject Berescue;
        private int rule;
        /// <summary>
        /// Reused scratch list. It collects keys during enumeration so they are removed from the
        /// dictionary only after the loop, because removing inside a foreach over a Dictionary
        /// would throw.
        /// </summary>
        private List<EffectType> removeList = new List<EffectType>();
        /// <summary>
        /// Reused for every EffectCheck call instead of a new queue per frame. Its GameEffect
        /// instances may be handed over to curQueue, which is why it is emptied with Clear2 (no
        /// Exit) rather than Clear.
        /// </summary>
        private EffectQueue effectQueue = new EffectQueue();
        public PlayerEffect(Dictionary<EffectType, EffectData> effectDatas)
        {
            Effects = effectDatas;
        }
        /// <summary>
        /// Runs once per frame for one entity: build the wanted set, reconcile it with the running
        /// set, then tick the running set.
        /// </summary>
        public void Update(PlayerEntity entity)
        {
            // EffectCheck returns an EffectQueue, so this resolves to the queue overload below,
            // not the single GameEffect one.
            EffectProcess(EffectCheck(entity));

            // Runs after the reconcile, so effects entered this frame get their first Update in
            // the same call.
            curQueue.Execute();
        }
        /// <summary>
        /// Keeps one overriding effect. Passing null exits and clears the current one. A new effect
        /// replaces the current one only if its priority is strictly greater: with current priority
        /// 2, an effect of priority 3 replaces it, while 2 or 1 is ignored and the current effect
        /// keeps running.
        /// </summary>
        public void EffectProcess(GameEffect effect)
        {
            if (effect == null)
            {
                if (curEffect != null)
                {
                    curEffect.Exit();
                    curEffect = null;
                }
                return;
            }
            // The asset is loaded before the priority test, so it is loaded even when the effect
            // is then ignored. If either the name or the bundle name is empty, obj stays null and
            // Enter receives null.
            UnityEngine.Object obj = null;
            if (!string.IsNullOrEmpty(effect.data.name) && !string.IsNullOrEmpty(effect.data.bundleName))
            {
                obj = BattleUtility.LoadAsset(effect.data.bundleName, effect.data.name);
            }

            // 动画覆盖
            if (curEffect == null)
            {
                curEffect = effect;
                curEffect.Enter(effect, obj);
            }
            else
            {
                // Equal priority does not replace, so the first of two same-priority effects stays
                // in place.
                if (effect.data.priority > curEffect.data.priority)
                {
                    curEffect.Exit();
                    curEffect = effect;
                    curEffect.Enter(effect, obj);
                }
            }
        }
        /// <summary>
        /// The public entry used by Update. curQueue is always the side that changes, and newQueue
        /// is only read.
        /// </summary>
        public void EffectProcess(EffectQueue newQueue)
        {
            Compare(curQueue, newQueue);
        }
        /// <summary>
        /// Reconciles the running queue with the wanted one in three passes: update or enter each
        /// wanted key, exit running keys that are no longer wanted, then remove those keys.
        /// </summary>
        private void Compare(EffectQueue oldQueue, EffectQueue newQueue)
        {
            // Cleared first because the list is a shared field and would otherwise keep the
            // previous call's keys.
            removeList.Clear();
            foreach (var item in newQueue.GetDic())
            {
                var newData = item;
                if (oldQueue.Contains(newData.Key))
                {
                    // An effect that is already running keeps its instance and only receives the
                    // new arguments. The fresh GameEffect built by EffectCheck for that key is
                    // dropped, and Enter is not called again.
                    oldQueue[newData.Key].Set(newData.Value.args);
                }
                else
                {
                    // A new key with a higher priority than the running set exits and discards
                    // every running effect first. Example: running priority 1 and new priority 3
                    // give Clear, then Priority = 3. Because Priority was raised here, the Add
                    // call that follows does not clear the queue again.
                    if (oldQueue.Priority < newData.Value.data.priority)
                    {
                        oldQueue.Clear();
                        oldQueue.Priority = newData.Value.data.priority;
                    }
                    // When the running priority is equal or higher, the new key is still added
                    // next to the existing entries.
                    oldQueue.Add(newData.Key, newData.Value);
                    // The instance taken from newQueue is now owned by oldQueue. Its asset is
                    // loaded here, and the effect is given itself plus that asset.
                    oldQueue[newData.Key].Enter(oldQueue[newData.Key], GetObjByEffect(oldQueue[newData.Key].data));
                }
            }
            // This pass sees effects just entered in the first pass too, but those keys are all in
            // newQueue, so only stale ones are exited.
            foreach (var item in oldQueue.GetDic())
            {
                var oldData = item;
                if (!newQueue.Contains(oldData.Key))
                {
                    removeList.Add(oldData.Key);
                    oldData.Value.Exit();
                }
            }
            // Deferred removal. Exit has already run above, so only the dictionary entry is
            // dropped here.
            for (int i = 0; i < removeList.Count; i++)
            {
                oldQueue.Remove(removeList[i]);
            }
        }
        /// <summary>
        /// Builds the set of effects this entity should show right now. Most branches split between
        /// the local player (the _First types) and other players by comparing IDs with MyEntity.
        /// Returns null when there is no entity. Otherwise it returns the shared effectQueue field,
        /// not a copy.
        /// </summary>
        public EffectQueue EffectCheck(PlayerEntity entity)
        {
            if (entity == null)
            {
                return null;
            }

            // The race type is read once per call and reused by every rule test below.
            rule = BattleGameManager.Instance.RaceType;
            
            // Empties the reused queue without calling Exit, because its entries from the previous
            // call may now be running inside curQueue.
            effectQueue.Clear2();
           

            // The stealth check may update the shared stealth field through ref. The stealth value
            // is passed as the effect's argument.
            if(EffectCondition.UpdateFirstStealth(entity, ref stealth))
            {
                if (Effects.ContainsKey(EffectType.Stealth_First))
                {
                    effectQueue.Add(EffectType.Stealth_First, new GameEffect(Effects[EffectType.Stealth_First], null,stealth));
                }
            }

            // The supplies flag is consumed: it is reset right after queuing, so on the next frame
            // the key is missing from the new queue and Compare exits the effect unless the flag
            // has been set again. The reset only happens when the effect definition exists.
            if (BattleGameManager.Instance.PlayerInfoList.getObtainsupplies(entity.CharacterID) && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.ObtainSupplies_First))
                {
                    // The reset happens before the effect is added, on the local player only. The
                    // warrant block below follows the same consume-once pattern.
                    BattleGameManager.Instance.PlayerInfoList.setObtainsupplies(entity.CharacterID, false, 0);
                    effectQueue.Add(EffectType.ObtainSupplies_First, new GameEffect(Effects[EffectType.ObtainSupplies_First], null, null));
                }
            }
            if (BattleGameManager.Instance.PlayerInfoList.getWarrant(entity.CharacterID) && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.BeWarrant_First))
                {
                    BattleGameManager.Instance.PlayerInfoList.setWarrant(entity.CharacterID, false);
                    effectQueue.Add(EffectType.BeWarrant_First, new GameEffect(Effects[EffectType.BeWarrant_First], null, null));
                }
            }
         
            // The bit tested here is also tested further down for other players, where it selects
            // Disarm instead of BeDisarm_First. The 2u bit is split the same way into
            // Accelerate_First and Speed_Up.
            if ((entity.PlayerStateFlag & 4u) > 0 && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.BeDisarm_First))
                {
                    effectQueue.Add(EffectType.BeDisarm_First, new GameEffect(Effects[EffectType.BeDisarm_First], null, null));
                }
            }
            if ((entity.PlayerStateFlag & 2u) > 0 && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.Accelerate_First))
                {
                    effectQueue.Add(EffectType.Accelerate_First, new GameEffect(Effects[EffectType.Accelerate_First], null, null));
                }
            }
            if ((entity.PlayerStateFlag & PlayerStateTypeConstant.PLAYER_BIGJUMP_FLAG) > 0 && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.SuperJump_First))
                {
                    effectQueue.Add(EffectType.SuperJump_First, new GameEffect(Effects[EffectType.SuperJump_First], null, null));
                }
            }
            if (BattleGameManager.Instance.PlayerInfoList.getRageSkillUsing(entity.CharacterID) && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.SuperShoot_First))
                {
                    effectQueue.Add(EffectType.SuperShoot_First, new GameEffect(Effects[EffectType.SuperShoot_First], null, null));
                }
            }
            // If the local player is dead, the skill flag is cleared, but the effect is still
            // queued on this frame. It drops out on the next frame through Compare.
            if (BattleGameManager.Instance.PlayerInfoList.getUserRpkHeroSkillActive(entity.CharacterID) && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (MyPlayerManager.Instance.MyEntity.IsDead)
                {
                    BattleGameManager.Instance.PlayerInfoList.setUserRpkHeroSkillActive(entity.CharacterID, false);
                }

                if (Effects.ContainsKey(EffectType.RpkHero_First))
                {
                    effectQueue.Add(EffectType.RpkHero_First, new GameEffect(Effects[EffectType.RpkHero_First], null, null));
                }
            }
            if (BattleGameManager.Instance.PlayerInfoList.getUserAwmHeroSkillPassive(entity.CharacterID) && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.AwpHero_First))
                {
                    effectQueue.Add(EffectType.AwpHero_First, new GameEffect(Effects[EffectType.AwpHero_First], null, null));
                }
            }
            if (BattleGameManager.Instance.PlayerInfoList.getUseAk47HeroSkill(entity.CharacterID) && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.AKHero_First))
                {
                    effectQueue.Add(EffectType.AKHero_First, new GameEffect(Effects[EffectType.AKHero_First], null, null));
                }
            }
            if (BattleGameManager.Instance.PlayerInfoList.getMechWarriorCoverSkillUsing(entity.CharacterID) && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.MechShield_First))
                {
                    effectQueue.Add(EffectType.MechShield_First, new GameEffect(Effects[EffectType.MechShield_First], null, null));
                }
            }
            // Each of these local-player checks tests a single bit of PlayerStateFlag. Several
            // bits can be set at once, so several effects can be queued together, subject to the
            // queue's priority rule.
            if ((entity.PlayerStateFlag & 262144u) > 0 && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.EnergyShield_Speed_First))
                {
                    effectQueue.Add(EffectType.EnergyShield_Speed_First, new GameEffect(Effects[EffectType.EnergyShield_Speed_First], null, null));
                }
            }
            if ((entity.PlayerStateFlag & 64u) > 0 && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.EnergyShield_First))
                {
                    effectQueue.Add(EffectType.EnergyShield_First, new GameEffect(Effects[EffectType.EnergyShield_First], null,entity));
                }
            }
            if ((entity.PlayerStateFlag & 32768u) > 0 && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.AmmunitionPackage_First))
                {
                    effectQueue.Add(EffectType.AmmunitionPackage_First, new GameEffect(Effects[EffectType.AmmunitionPackage_First], null, null));
                }
            }
            if ((entity.PlayerStateFlag & 65536u) > 0 && MyPlayerManager.Instance.MyEntity.ID == entity.ID)
            {
                if (Effects.ContainsKey(EffectType.MedicalPackage_First))
                {
                    effectQueue.Add(EffectType.MedicalPackage_First, new GameEffect(Effects[EffectType.MedicalPackage_First], null, null));
                }
            }

            // Runs for every entity, local or not, with the same shared stealth field. The
            // argument array carries the ID as a string plus the current stealth value.
            if (EffectCondition.UpdateThirdStealth(entity, ref stealth))
            {
                if (Effects.ContainsKey(EffectType.Stealth_Third))
                {
                    effectQueue.Add(EffectType.Stealth_Third, new GameEffect(Effects[EffectType.Stealth_Third], null, new object[] { entity.ID.ToString(), stealth }));
                }
            }

            // The ice-bound and slow-down checks have no local/other split, so they apply to every
            // entity, including the local player.
            if (BattleGameManager.Instance.PlayerInfoList.getIceBound(entity.CharacterID))
            {
                if (Effects.ContainsKey(EffectType.PLAYER_ICEBOUND))
                {
                    effectQueue.Add(EffectType.PLAYER_ICEBOUND, new GameEffect(Effects[EffectType.PLAYER_ICEBOUND], entity, null));
                }
            }
            if (BattleGameManager.Instance.PlayerInfoList.getSlowDown(entity.CharacterID))
            {
                if (Effects.ContainsKey(EffectType.PLAYER_SLOW_DOWN))
                {
                    effectQueue.Add(EffectType.PLAYER_SLOW_DOWN, new GameEffect(Effects[EffectType.PLAYER_SLOW_DOWN], null,entity.ID));
                }
            }

            // Only for other players of the two careers tested here.
            if (MyPlayerManager.Instance.MyEntity.ID != entity.ID && (PlayerCareerConstant.isDoun(entity.Career) || PlayerCareerConstant.isEmpress(entity.Career)))
            {
                // Strictly below 500 and still alive: HP 499 queues Dying, HP 500 does not, and a
                // dead entity never does.
                if (entity.HP < 500 && !entity.IsDead)
                {
                    if (Effects.ContainsKey(EffectType.Dying))
                    {
                        effectQueue.Add(EffectType.Dying, new GameEffect(Effects[EffectType.Dying], null,entity.ID.ToString()));
                    }
                }
            }
            // The 65536u bit is also used above for MedicalPackage_First on the local player. For
            // others it depends on the rule: big-head mode, then PVE, and in any other mode
            // nothing is queued.
            if ((entity.PlayerStateFlag & 65536u) > 0 && MyPlayerManager.Instance.MyEntity.ID != entity.ID)
            {
                if (Battle.Rule.isBigHeadMode(rule))
                {
                    if (Effects.ContainsKey(EffectType.AddBlood_BigHead))
                    {
                        effectQueue.Add(EffectType.AddBlood_BigHead, new GameEffect(Effects[EffectType.AddBlood_BigHead], entity, null));
                    }
                }
                else if (Battle.Rule.isPve(rule))
                {
                    if (Effects.ContainsKey(EffectType.AddBlood_PVE))
                    {
                        effectQueue.Add(EffectType.AddBlood_PVE, new GameEffect(Effects[EffectType.AddBlood_PVE], entity, null));
                    }
                }
            }
            if ((entity.PlayerStateFlag & 4u) > 0 && MyPlayerManager.Instance.MyEntity.ID != entity.ID)
            {
                if (Effects.ContainsKey(EffectType.Disarm))
                {
                    effectQueue.Add(EffectType.Disarm, new GameEffect(Effects[EffectType.Disarm],null,entity.ID.ToString()));
                }
            }
            // For other players: PVE uses Speed_Up_PVE, and every other rule uses Speed_Up.
            if ((entity.PlayerStateFlag & 2u) > 0 && MyPlayerManager.Instance.MyEntity.ID != entity.ID)
            {
                if (Battle.Rule.isPve(rule))
                {
                    if (Effects.ContainsKey(EffectType.Speed_Up_PVE))
                    {
                        effectQueue.Add(EffectType.Speed_Up_PVE, new GameEffect(Effects[EffectType.Speed_Up_PVE], entity, null));
                    }
                }
                else
                {
                    if (Effects.ContainsKey(EffectType.Speed_Up))
                    {
                        effectQueue.Add(EffectType.Speed_Up, new GameEffect(Effects[EffectType.Speed_Up], entity, null));
                    }
                }
            }
            // No local/other test here: any same-team entity of the tested career qualifies,
            // including the local player.
            if (BattleGameManager.Instance.PlayerInfoList.getGoldWeaponRail(entity.CharacterID) &&
                entity.Team == MyPlayerManager.Instance.MyEntity.Team &&
                PlayerCareerConstant.isHumanity(entity.Career))
            {
                if (Effects.ContainsKey(EffectType.GoldWeaponTrail))
                {
                    GameEffect gameEffect = new GameEffect(Effects[EffectType.GoldWeaponTrail], entity, null);
                    // Passes the object of the effect that is already running, or null on the
                    // first frame, along with the ID. Compare only calls Set on a running key, so
                    // the running effect receives its own object back each frame.
                    object o = null;
                    if (curQueue.Contains(EffectType.GoldWeaponTrail))
                        o = curQueue[EffectType.GoldWeaponTrail].effectObj;
                    gameEffect.args = new object[]{ o ,entity.ID };
                    effectQueue.Add(EffectType.GoldWeaponTrail, gameEffect);
                }

                if (Effects.ContainsKey(EffectType.GoldWeaponFollowEffect))
                {
                    GameEffect gameEffect = new GameEffect(Effects[EffectType.GoldWeaponFollowEffect], entity, null);
                    object o = null;
                    if (curQueue.Contains(EffectType.GoldWeaponFollowEffect))
                        o = curQueue[EffectType.GoldWeaponFollowEffect].effectObj;
                    gameEffect.args = new object[] {o,  entity.ID};
                    effectQueue.Add(EffectType.GoldWeaponFollowEffect, gameEffect);
                }
            }

            // Only queued while the third-person body exists and is active. A hidden or missing
            // body exits the effect on the next reconcile.
            if ((entity.PlayerStateFlag & 131072u) > 0 && MyPlayerManager.Instance.MyEntity.ID != entity.ID)
            {
              
               
                if (Effects.ContainsKey(EffectType.PLAYER_DARK_ASH))
                {
                    // The lookup is done here rather than at the top, so it only happens when the
                    // bit is set and the effect is defined.
                    ThirdPerson tp = ThirdPlayerManager.Instance.getThirdPlayer(entity.ID);
                    if(tp != null && tp.body !=null && tp.body.activeSelf)
                    {

                        effectQueue.Add(EffectType.PLAYER_DARK_ASH, new GameEffect(Effects[EffectType.PLAYER_DARK_ASH], entity, entity.ID));
                    }
                }
            }
            

            // Only the first matching branch applies, in this order: PVE, then final-bio mode for
            // the career tested, then bio mode. Other rules show no shield for other players.
            if ((entity.PlayerStateFlag & 64u) > 0 && MyPlayerManager.Instance.MyEntity.ID != entity.ID)
            {
                if (Battle.Rule.isPve(rule))
                {
                    if (Effects.ContainsKey(EffectType.EnergyShield_PVE))
                    {
                        effectQueue.Add(EffectType.EnergyShield_PVE, new GameEffect(Effects[EffectType.EnergyShield_PVE], entity, null));
                    }
                }
                else if(Battle.Rule.isFinalBioMode(rule) && PlayerCareerConstant.isDoun(entity.Career))
                {
                    if (Effects.ContainsKey(EffectType.FioBio_Shield))
                    {
                        effectQueue.Add(EffectType.FioBio_Shield, new GameEffect(Effects[EffectType.FioBio_Shield], entity, null));
                    }
                }
                else if (Battle.Rule.isBioMode(rule))
                {
                    if (Effects.ContainsKey(EffectType.EnergyShield))
                    {
                        effectQueue.Add(EffectType.EnergyShield, new GameEffect(Effects[EffectType.EnergyShield], entity, null));
                    }
                }
            }
            // Either flag is enough. The warrant flag read here belongs to another player, so it
            // is not the one consumed by the local-player warrant block above.
            if ((BattleGameManager.Instance.PlayerInfoList.getWarrant(entity.CharacterID) || BattleGameManager.Instance.PlayerInfoList.getShockSkillUsing(entity.CharacterID))  && MyPlayerManager.Instance.MyEntity.ID != entity.ID)
            {
                if (Effects.ContainsKey(EffectType.Roar))
                {
                    effectQueue.Add(EffectType.Roar, new GameEffect(Effects[EffectType.Roar], entity, null));
                }
            }

            // Rescue handling for death rules: a dead teammate with the 524288u bit gets the
            // BeRescue effect plus a world-space marker. Otherwise any cached marker for that ID
            // is torn down.
            if (Battle.Rule.isDeathRule(rule))
            {
                // The bit test is done in the same condition as death and team, so a teammate who
                // is alive, or dead without the bit, falls to the cleanup branch.
                if (entity.IsDead && entity.Team == MyPlayerManager.Instance.MyEntity.Team &&
                    (entity.PlayerStateFlag & 524288u) != 0)
                {
                    if (Effects.ContainsKey(EffectType.BeRescue))
                    {
                        effectQueue.Add(EffectType.BeRescue, new GameEffect(Effects[EffectType.BeRescue], entity, null));


                        // The marker is built once per ID, at the entity's current position. Its
                        // three child parts are cached by (int)ID so later frames only toggle
                        // them. Berescue keeps only the most recently built marker.
                        if (!waitrescueList.Contains((int)entity.ID) && !beingrescuedList.Contains((int)entity.ID) && !CanBeRescuedTimeList.Contains((int)entity.ID))
                        {
                            Berescue = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_death", "RescueEffect"), SnapshotManager.Instance.GetEntityPositionUnity(entity.ID), Quaternion.identity, "FX/fx_asset_death", "RescueEffect");
                            waitrescueList.Add((int)entity.ID, Berescue.transform.Find("waitrescue").gameObject);
                            beingrescuedList.Add((int)entity.ID, Berescue.transform.Find("beingrescued").gameObject);
                            CanBeRescuedTimeList.Add((int)entity.ID, Berescue.transform.Find("waitrescue/CanBeRescueTime").GetComponent<Text>());
                        }
                        GameObject waitrescue = waitrescueList[(int)entity.ID] as GameObject;
                        GameObject beingrescued = beingrescuedList[(int)entity.ID] as GameObject;
                        if (waitrescue != null && beingrescuedList != null)
                        {
                            // The 1048576u bit picks which child is visible. When the bit is
                            // clear, the waiting part is shown with its countdown text.
                            if ((entity.PlayerStateFlag & 1048576u) != 0)
                            {
                                waitrescue.SetActive(false);
                                beingrescued.SetActive(true);
                            }
                            else
                            {
                                waitrescue.SetActive(true);
                                beingrescued.SetActive(false);

                                Text _CanBeRescuedTime = CanBeRescuedTimeList[(int)entity.ID] as Text;
                                // Divides CanReliveTime by 1000 for display. For example, 5000 is
                                // shown as 5.
                                _CanBeRescuedTime.text = (entity.CanReliveTime / 1000).ToString();
                            }
                        }
                    }
                }
                else
                {
                    // The cleanup runs only when all three tables hold the ID, which matches how
                    // they are filled together above.
                    if (waitrescueList.Contains((int)entity.ID) && beingrescuedList.Contains((int)entity.ID) && CanBeRescuedTimeList.Contains((int)entity.ID))
                    {
                        beingrescuedList.Remove(entity.ID);
                        CanBeRescuedTimeList.Remove(entity.ID);
                        waitrescueList.Remove(entity.ID);
                        if (Berescue != null)
                        {
                            UnityEngine.Object.Destroy(Berescue);
                        }
                    }
                }
            }




            // PVE-only effects. Each check here has no local/other split unless written in its
            // condition.
            if (Battle.Rule.isPve(rule))
            {
                // Compares this entity with the player that the local player's lock skill
                // currently targets.
                if (entity.ID == BattleGameManager.Instance.PlayerInfoList.getSkillLockPlayerID(MyPlayerManager.Instance.MyEntity.CharacterID))
                {
                    if (Effects.ContainsKey(EffectType.LockPlayer))
                    {
                        effectQueue.Add(EffectType.LockPlayer, new GameEffect(Effects[EffectType.LockPlayer], null, entity));
                    }
                }

                // Only the entity whose ID matches the boss ID known to PVEUI can show this
                // effect.
                if(entity.ID == PVEUI.BossID)
                {
                    if (BattleGameManager.Instance.PlayerInfoList.getTheGripOfDeath(entity.CharacterID))
                    {
                        effectQueue.Add(EffectType.GripOfDeath, new GameEffect(Effects[EffectType.GripOfDeath], null, null));
                    }
                }

                // The dart effect variant is chosen by exact career string. Any other career shows
                // no dart effect.
                if(BattleGameManager.Instance.PlayerInfoList.getUseDarts(entity.CharacterID))
                {
                    if (entity.Career == "boss02_1")
                    {
                        if (Effects.ContainsKey(EffectType.UseDarts_White))
                        {
                            effectQueue.Add(EffectType.UseDarts_White, new GameEffect(Effects[EffectType.UseDarts_White], entity, null));
                        }
                    }
                    else if (entity.Career == "boss02")
                    {
                        if (Effects.ContainsKey(EffectType.UseDarts_Black))
                        {
                            effectQueue.Add(EffectType.UseDarts_Black, new GameEffect(Effects[EffectType.UseDarts_Black], entity, null));
                        }
                    }
                }

                // Human players only, since bots are excluded here. The lightning check below is
                // for bots only.
                if(!entity.isBot && entity.IsDead)
                {
                    if (Effects.ContainsKey(EffectType.PveDie))
                    {
                        effectQueue.Add(EffectType.PveDie, new GameEffect(Effects[EffectType.PveDie], entity, null));
                    }
                }

                if(entity.isBot && BattleGameManager.Instance.PlayerInfoList.getLightningbound(entity.CharacterID))
                {
                    if(Effects.ContainsKey(EffectType.HasLightningBound))
                    {
                        effectQueue.Add(EffectType.HasLightningBound, new GameEffect(Effects[EffectType.HasLightningBound], entity, null));
                    }
                }
            }


            // For other red-team players who are dead. The arguments carry the ID as a string and
            // a fixed 0f.
            if (Battle.Rule.isGhostExpode(rule))
            {
                if (entity.Team == (int)TeamType.RedTeam
                && entity.IsDead && entity.ID != MyPlayerManager.Instance.MyEntity.ID)
                {
                    if (Effects.ContainsKey(EffectType.GhostDeath))
                    {
                        effectQueue.Add(EffectType.GhostDeath, new GameEffect(Effects[EffectType.GhostDeath], entity, new object[] { entity.ID.ToString(), 0f }));
                    }
                }
            }

            // Mech effects for other players whose career passes isMech.
            if(Battle.Rule.isMechRule(rule))
            {
                if (entity.ID != MyPlayerManager.Instance.MyEntity.ID 
                    && PlayerCareerConstant.isMech(entity.Career))
                {
                    // The sprint flag alone queues both MechSprint and MechFly, while fly movement
                    // alone queues only MechFly.
                    if((entity.PlayerStateFlag & PlayerStateTypeConstant.PLAYER_FLY_SPRINT_FLAG) != 0)
                    {
                        if (Effects.ContainsKey(EffectType.MechSprint))
                        {
                            effectQueue.Add(EffectType.MechSprint, new GameEffect(Effects[EffectType.MechSprint], entity,entity.ID));
                        }
                    }
                    if (BattleGameManager.Instance.PlayerInfoList.getFlyMove(entity.CharacterID) ||
                        (entity.PlayerStateFlag & PlayerStateTypeConstant.PLAYER_FLY_SPRINT_FLAG) != 0)
                    {
                        if (Effects.ContainsKey(EffectType.MechFly))
                        {
                            effectQueue.Add(EffectType.MechFly, new GameEffect(Effects[EffectType.MechFly], entity,entity.ID));
                        }
                    }

                    //机甲准备打开
                    if(BattleGameManager.Instance.PlayerInfoList.getMechWarriorCoverSkillUsing(entity.CharacterID))
                    {
                        if (Effects.ContainsKey(EffectType.MechShield))
                        {
                            // Like the gold-weapon effects, this carries the running effect's
                            // object forward and adds the player's level from player info as the
                            // second argument.
                            GameEffect gameEffect = new GameEffect(Effects[EffectType.MechShield], entity, null);
                            object o = null;
                            if (curQueue.Contains(EffectType.MechShield))
                                o = curQueue[EffectType.MechShield].effectObj;

                            gameEffect.args = new object[] {o, BattleGameManager.Instance.PlayerInfoList.getLv(entity.CharacterID) };
                            effectQueue.Add(EffectType.MechShield, gameEffect);
                        }
                    }
                }
            }
            // This is the shared field itself. Compare moves its instances into curQueue, and the
            // next call empties it with Clear2.
            return effectQueue;
        }
        /// <summary>
        /// Returns null unless both the asset name and the bundle name are set.
        /// </summary>
        private UnityEngine.Object GetObjByEffect(EffectData data)
        {
            UnityEngine.Object obj = null;
            if (!string.IsNullOrEmpty(data.name) && !string.IsNullOrEmpty(data.bundleName))
            {
                obj = BattleUtility.LoadAsset(data.bundleName, data.name);
            }
            return obj;
        }
        /// <summary>
        /// Tears down this player's effect state: destroys the rescue marker held in Berescue,
        /// exits and drops every running queued effect, and removes the player's rescue cache
        /// entries. curEffect is not touched here.
        /// </summary>
        public void Remove(PlayerEntity entity)
        {
            UnityEngine.Object.Destroy(Berescue);
            Berescue = null;
            // Clear calls Exit on every running effect before emptying the queue, unlike Clear2.
            curQueue.Clear();
            waitrescueList.Remove(entity.ID);
            beingrescuedList.Remove(entity.ID);
            CanBeRescuedTimeList.Remove(entity.ID);
        }
    }
    /// <summary>
    /// A set of effects keyed by EffectType, at most one per type, with a priority level that can
    /// only rise as effects are added until the queue is cleared.
    /// </summary>
    public class EffectQueue
    {
        #region 属性
        /// <summary>
        /// Raw stored level. Read it through Priority, which hides it while the queue is empty.
        /// </summary>
        private int priority;
        /// <summary>
        /// Reads 0 when the queue is empty, whatever was stored last, so the first effect with a
        /// positive priority added to an empty queue always passes the test in Add.
        /// </summary>
        public int Priority { get { return effectDic.Count > 0 ? priority : 0; } set { priority = value; } }
        private Dictionary<EffectType, GameEffect> effectDic = new Dictionary<EffectType, GameEffect>();
        /// <summary>
        /// Throws KeyNotFoundException for a missing type, so callers test Contains first.
        /// </summary>
        public GameEffect this[EffectType type]
        {
            get
            {
                return effectDic[type];
            }
        }
        #endregion
        /// <summary>
        /// Calls Update on every effect once. Nothing here changes the dictionary during the loop.
        /// </summary>
        public void Execute()
        {
            foreach (var item in effectDic)
            {
                item.Value.Update();
            }
        }
        /// <summary>
        /// Adding an effect with a higher priority discards earlier entries without calling Exit.
        /// Example: add A (priority 1), then B (3), then C (2): A goes in, B clears A and raises
        /// Priority to 3, and C is added next to B, leaving {B, C}.
        /// </summary>
        public void Add(EffectType type, GameEffect effect)
        {
            if (Priority < effect.data.priority)
            {
                effectDic.Clear();
                Priority = effect.data.priority;
            }
            // A type that is already present keeps its instance, and only the new arguments are
            // passed on through Set.
            if (!effectDic.ContainsKey(type))
            {
                effectDic.Add(type, effect);
            }
            else
            {
                effectDic[type].Set(effect.args);
            }
        }
        /// <summary>
        /// Does nothing if the type is absent, and does not call Exit. Compare calls Exit itself
        /// before removing.
        /// </summary>
        public void Remove(EffectType type)
        {
            if (effectDic.ContainsKey(type))
            {
                effectDic.Remove(type);
            }
        }
        public bool Contains(EffectType type)
        {
            return effectDic.ContainsKey(type);
        }
        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made through it affect the queue. It
        /// must not be changed while it is being enumerated.
        /// </summary>
        public Dictionary<EffectType, GameEffect> GetDic()
        {
            return effectDic;
        }
        /// <summary>
        /// Exits every effect and then empties the queue. Use this for a queue whose effects are
        /// running.
        /// </summary>
        public void Clear()
        {
            foreach (var item in effectDic)
            {
                item.Value.Exit();
            }
            Priority = 0;
            effectDic.Clear();
        }
        /// <summary>
        /// Empties the queue without calling Exit. Use this for a queue whose instances may now
        /// belong to another queue.
        /// </summary>
        public void Clear2()
        {
            Priority = 0;
            effectDic.Clear();
        }
    }
}
