/*
 * Keeps a clamped client clock and derives from it a render time that lags the estimated server
 * time, for interpolating between server snapshots. updateFrameTime advances ClientRealTime by
 * each frame's duration. updateRenderTime moves RenderTime forward and corrects ServerTimeDelta
 * whenever a new snapshot arrives. UpdateFrameInterpolation turns RenderTime into a fraction
 * between NowSnapshot and NextSnapshot. All of this state lives in one singleton.
 */
using System;
using UnityEngine;

namespace SSJJ.Manager
{
    public class TimeManager
    {
        public const int InterpolateInterval = 100;
        public const int TimeNudge = 30;
        public const int RestTime = 500;


        public int ServerTimeDelta;
        public int DeltaTime;
        public int ShakeTime;

        public static TimeManager Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Returns whole seconds left in the section, never negative. For example, SectionTime
        /// 60000 ms with 15500 ms elapsed gives 44500 / 1000 = 44.
        /// </summary>
        public int RemainingSectionTime
        {
            get
            {
                if (BattleGameManager.Instance.RoomData == null || this.SectionStartTime == DateTime.MinValue) return 0;
                int time = (int)(DateTime.Now - this.SectionStartTime).TotalMilliseconds;
                int remaining = -1;
                remaining = (BattleGameManager.Instance.RoomData.SectionTime - time) / 1000;
                if (remaining < 0) return 0;
                return remaining;
            }
        }

        public DateTime GameBeginTime = DateTime.MinValue;
        public DateTime LastFrameTime = DateTime.MinValue;
        public DateTime SectionStartTime = DateTime.MinValue;

        public int ClientRealTime = 0;
        public int FrameInterval = 0;
        public int RenderTime = 0;
        public bool ExtrapolatedSnapshot = false;

        public float FrameInterpolation = 0;
        private static TimeManager instance = new TimeManager();

        private TimeManager()
        {
        }

        public void Reset()
        {
            GameBeginTime = DateTime.MinValue;
            LastFrameTime = DateTime.MinValue;
            SectionStartTime = DateTime.MinValue;
            ClientRealTime = 0;
            FrameInterval = 0;
            RenderTime = 0;
            ServerTimeDelta = 0;
            DeltaTime = 0;
            ShakeTime = 0;
            ExtrapolatedSnapshot = false;
            FrameInterpolation = 0;
        }

        /// <summary>
        /// Stores server time minus the local clock, so ClientRealTime plus ServerTimeDelta
        /// estimates server time.
        /// </summary>
        public void SetServerTime(int serverTime)
        {
            ServerTimeDelta = serverTime - ClientRealTime;
        }

        public void UpdateTime()
        {
            updateFrameTime();
            updateRenderTime();
        }

        public void UpdateLocalTime()
        {
            updateFrameTime();
        }

        /// <summary>
        /// The first call after Reset adds nothing. Each frame adds at most 120 ms, so a 500 ms
        /// stall advances ClientRealTime by only 120.
        /// </summary>
        private void updateFrameTime()
        {
            DateTime now = DateTime.Now;
            if (LastFrameTime == DateTime.MinValue)
                FrameInterval = 0;
            else
                FrameInterval = (int)(now - LastFrameTime).TotalMilliseconds;

            if (FrameInterval > 120)
                FrameInterval = 120;
            LastFrameTime = now;

            ClientRealTime += FrameInterval;
        }

        private void updateRenderTime()
        {
            // Aims 130 ms behind estimated server time. For example, ClientRealTime 10000 with
            // delta 5000 gives 14870. The max on the next line keeps RenderTime from moving
            // backwards, except for the hard jump below.
            int interpolatedTime = ClientRealTime + ServerTimeDelta - InterpolateInterval - TimeNudge;
            RenderTime = interpolatedTime < RenderTime ? RenderTime : interpolatedTime;
            // Flags that rendering has caught up to within TimeNudge of the newest snapshot.
            if (SnapshotManager.Instance.LatestSnapshot != null
                && RenderTime >= SnapshotManager.Instance.LatestSnapshot.ServerTime - TimeNudge)
                ExtrapolatedSnapshot = true;

            if (SnapshotManager.Instance.NewSnapshot)
            {
                int serverTimeDelta = SnapshotManager.Instance.LatestSnapshot.ServerTime - ClientRealTime;
                // A gap over 500 ms snaps both the delta and RenderTime to the snapshot. A gap
                // over 100 ms averages old and new, since + binds tighter than >>: (5000 + 5200)
                // >> 1 = 5100. Smaller gaps drift by 1 ms, or back off by 2 ms after
                // extrapolation.
                int deltaOfDelta = Math.Abs(serverTimeDelta - ServerTimeDelta);
				if (deltaOfDelta > RestTime) 
				{
					ServerTimeDelta = serverTimeDelta;
					RenderTime = SnapshotManager.Instance.LatestSnapshot.ServerTime;

				}
                else if (deltaOfDelta > InterpolateInterval)
                    ServerTimeDelta = ServerTimeDelta + serverTimeDelta >> 1;
                else
                {
                    if (ExtrapolatedSnapshot)
                    {
                        ExtrapolatedSnapshot = false;
                        ServerTimeDelta -= 2;
                    }
                    else
                    {
                        ServerTimeDelta += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Example: NowSnapshot at 1000, NextSnapshot at 1100 and RenderTime 1050 give DeltaTime 50
        /// and FrameInterpolation 0.5. The result is not clamped, so it can fall below 0 or go
        /// above 1. Equal snapshot times or no next snapshot give 0.
        /// </summary>
        public void UpdateFrameInterpolation()
        {
            if (SnapshotManager.Instance.NextSnapshot != null)
            {
                float duration = SnapshotManager.Instance.NextSnapshot.ServerTime - SnapshotManager.Instance.NowSnapshot.ServerTime;
                if (duration == 0)
                {
                    FrameInterpolation = 0;
                    Instance.DeltaTime = 0;
                }
                else
                {
                    Instance.DeltaTime = Instance.RenderTime - SnapshotManager.Instance.NowSnapshot.ServerTime;

                    FrameInterpolation = Instance.DeltaTime / duration;
                }
            }
            else
            {
                FrameInterpolation = 0;
                Instance.DeltaTime = 0;
            }
        }
    }
}
