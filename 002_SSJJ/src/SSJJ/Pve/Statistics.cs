/*
 * Keeps one shared set of combat counters for a PVE session, such as kills, shots, hits,
 * headshots, damage and deaths, and derives hit rate, headshot rate and a total score from them.
 * Other classes write the counters. The four Action<float> events let UI rows react, and a counter
 * setter raises them only when the value actually changes. Reset zeroes the counters through those
 * setters, so listeners still hear the zeros unless Clear has dropped them first.
 */
using System;
using UnityEngine;

namespace SSJJ.Pve
{
    public class Statistics
    {
        /// <summary>
        /// Created once, when the class is first used. Every caller of Ins reads and writes this
        /// same instance, so the counters carry over until Reset.
        /// </summary>
        private static readonly Statistics ins = new Statistics();
        public static Statistics Ins { get { return ins; } }

        public Action<float> OnKillNumChange;
        private int _killNum;      //击杀数
        public int KillNum
        {
            get { return _killNum; }
            set
            {
                // Assigning the value it already holds is a no-op and raises nothing.
                if (_killNum != value)
                {
                    _killNum = value;
                    if (OnKillNumChange != null)
                        OnKillNumChange(value);

                    // HitHeadRate divides by KillNum, so a new kill count changes the rate even
                    // without a new headshot.
                    if (OnHitHeadRateChange != null)
                        OnHitHeadRateChange(HitHeadRate);
                }
            }
        }
        public int BackKillNum { get; set; }     //背后击杀
        public int KnifeKillNum { get; set; }    //刀杀

        private int _shootTime;//射击数
        public int ShootTime
        {
            get { return _shootTime; }
            set
            {
                if (_shootTime != value)
                {
                    _shootTime = value;
                    if (OnHitRateChange != null)
                        OnHitRateChange(HitRate);
                    if (OnHitRateChange != null)
                        OnHitRateChange(HitRate);
                }
            }
        }
        private int _hitTargetTime;//命中数
        public int HitTargetTime
        {
            get { return _hitTargetTime; }
            set
            {
                if (_hitTargetTime != value)
                {
                    _hitTargetTime = value;
                    if (OnHitRateChange != null)
                        OnHitRateChange(HitRate);
                }
            }
        }

        /// <summary>
        /// Listeners receive the recomputed HitRate, raised from the ShootTime and HitTargetTime
        /// setters.
        /// </summary>
        public Action<float> OnHitRateChange;
        public float HitRate
        {
            get
            {
                // This is a percentage, not a fraction: 7 hits from 20 shots gives 100 * 7 / 20 =
                // 35. With no shots it reports 0 instead of dividing by zero.
                if (ShootTime != 0)
                    return 100f * HitTargetTime / ShootTime;
                else
                    return  0f;
            }
        }


        public Action<float> OnHitHeadTimeChange;
        private int _hitHeadTime;//爆头数
        public int HitHeadTime
        {
            get { return _hitHeadTime; }
            set
            {
                if (_hitHeadTime != value)
                {
                    _hitHeadTime = value;

                    if (OnHitHeadTimeChange != null)
                        OnHitHeadTimeChange(value);

                    if (OnHitHeadRateChange != null)
                        OnHitHeadRateChange(HitHeadRate);
                }
            }
        }

        public Action<float> OnHitHeadRateChange;
        public float HitHeadRate
        {
            get
            {
                // Headshots per kill as a percentage: 3 headshots over 4 kills gives 75, and zero
                // kills gives 0.
                if (KillNum != 0)
                    return 100f * HitHeadTime / KillNum;
                else
                    return 0f;
            }
        }

        public int TotalDamage { get; set; }       //造成的总伤害
        public int DeadTime { get; set; }         //死亡次数
        public int KillInMomentTime;                //击杀时刻(击杀比赛剩余1s)
        public int OneShootKill { get; set; }      //单枪击杀
        public int StarCount { get; set; }        //达成目标（几颗星）

        public int TotalScore
        {
            get
            {
                // An integer sum. With 2 stars, 1234 damage, 10 kills, 2 deaths, 4 headshots, 1
                // one-shot kill and 1 back or knife kill it gives 2000 + 24 + 50 + 15 + 12 + 10 +
                // 20 = 2131. Damage uses integer division, so under 50 damage adds nothing, and
                // deaths only shrink a 25-point bonus that reaches 0 from five deaths on.
                int val = 1000 * StarCount                                    //达成目标  （每增加一颗星评分增加1000）
                                + TotalDamage / 50                          //总伤害    （每1点伤害*0.02）
                                + KillNum * 5                               //击杀      （每增加一个击杀评分增加5）            
                                + (5 - Mathf.Min(5, DeadTime)) * 5          //死亡      （死亡一次评分-5）
                                + HitHeadTime * 3                           //爆头      （每增加一个爆头评分增加3）
                                + KillInMomentTime * 20                         //击杀时刻   
                                + OneShootKill * 10                            //单枪击杀
                                + (BackKillNum + KnifeKillNum) * 20;           //背杀加分
                return val;
            }
        }

        /// <summary>
        /// Drops every subscriber, including UI handlers added with +=, so rows must bind again
        /// before they get updates.
        /// </summary>
        public void Clear()
        {
            OnKillNumChange = null;
            OnHitRateChange = null;
            OnHitHeadTimeChange = null;
            OnHitHeadRateChange = null;
        }

        /// <summary>
        /// Each assignment goes through its setter, so current subscribers receive change events
        /// carrying zeros. KillNum goes first, so the headshot rate it reports is already 0.
        /// </summary>
        public void Reset()
        {
            KillNum = 0;
            ShootTime = 0;
            HitTargetTime = 0;
            HitHeadTime = 0;
            TotalDamage = 0;
            DeadTime = 0;
            OneShootKill = 0;
            StarCount = 0;
            BackKillNum = 0;
            KnifeKillNum = 0;
        }
    }

} 
