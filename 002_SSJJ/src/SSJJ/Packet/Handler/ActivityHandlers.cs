using System;
using System.Collections;
using SSJJ.Data;
using APC = common.net.APC;
using SSJJ.Manager;
using SSJJ.Model;
using common.net;

namespace SSJJ.Packet.Handler
{
    // Lobby answers of the activity, announcement and artifact calls: each hands the parameters to
    // the proxy that keeps them and then raises the event named after the call, which the activity
    // panels listen for (EventManager.Event, by name).

    /// <summary>The open activities: triples of id, start and end time (seconds).</summary>
    public class onGetAvilableActivityList : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.setList(apc.parameters[0] as ArrayList);
                EventManager.Instance.RaiseEvent("onGetAvilableActivityList", apc.parameters);
            }
        }
    }

    /// <summary>One activity opened or closed: [id, isOpen].</summary>
    public class onChangeActivityStatus : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.ChangeActivityStatus(apc.parameters);
                EventManager.Instance.RaiseEvent("onChangeActivityStatus", apc.parameters);
            }
        }
    }

    /// <summary>A daily recharge activity's state: [id, date, state].</summary>
    public class onGetEverydayRechargeActInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.callbackEverydayRechargeMisssionInfo(apc.parameters);
                EventManager.Instance.RaiseEvent("onGetEverydayRechargeActInfo", apc.parameters);
            }
        }
    }

    /// <summary>How often today the player bought in an activity: [id, times].</summary>
    public class onGetBuyTimesActInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.addBuyTimesList(Convert.ToInt32(apc.parameters[0]), Convert.ToInt32(apc.parameters[1]));
                EventManager.Instance.RaiseEvent("onGetBuyTimesActInfo", apc.parameters);
            }
        }
    }

    /// <summary>The online-time activities: [ids, id → rewarded, today's online time].</summary>
    public class onGetOnlineTimeActInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.setOnlineTimeList(apc.parameters[0] as ArrayList, apc.parameters[1] as Hashtable, Convert.ToInt32(apc.parameters[2]));
                EventManager.Instance.RaiseEvent("onGetOnlineTimeActInfo", apc.parameters);
            }
        }
    }

    /// <summary>The answer to a reward claim: ActivityProxy counts it and raises onGetActReward, or shows why not.</summary>
    public class onGetActReward : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
                LobbyManager.Instance.activityProxy.ProcessNewData(apc.parameters);
        }
    }

    /// <summary>The daily missions (ClientEveryDayMissionBean list).</summary>
    public class onGetEverydayMissionActInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.setEveryDayMissionBean(apc.parameters[0] as ArrayList);
                EventManager.Instance.RaiseEvent("onGetEverydayMissionActInfo", apc.parameters);
            }
        }
    }

    /// <summary>The answer to a treasure draw; listeners read the parameter list.</summary>
    public class onGetActTreasureReward : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
                EventManager.Instance.RaiseEvent("onGetActTreasureReward", apc.parameters);
        }
    }

    /// <summary>The first-login-of-the-week activity; ActivityProxy raises the event itself.</summary>
    public class onGetFirstLoginTimerActInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
                LobbyManager.Instance.activityProxy.ProcessFisrtLoginData(apc.parameters);
        }
    }

    /// <summary>Friend-match counts as "id-count|id-count"; ActivityProxy raises FriendMissionInfoOK.</summary>
    public class onGetGatherFriendBeanByActivityIdArr : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
                LobbyManager.Instance.activityProxy.ProcessFriendMission(apc.parameters.Count > 0 && apc.parameters[0] != null ? apc.parameters[0].ToString() : "");
        }
    }

    /// <summary>Whether the player took an activity's pack award; ActivityProxy raises ProcessPackAward.</summary>
    public class ongetClientLogPackAwardBeanByActivityId : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.ProcessPackAward(apc.parameters);
            }
        }
    }

    /// <summary>The lucky winners of a weapon treasure: [activity id, LogWeaponTreasureLuckyBean list].</summary>
    public class onGetWeaponTreasureLuckyInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                LobbyManager.Instance.activityProxy.setWeaponTreasureLuckyList(Convert.ToInt32(apc.parameters[0]), apc.parameters[1] as ArrayList);
                EventManager.Instance.RaiseEvent("onGetWeaponTreasureLuckyInfo", apc.parameters);
            }
        }
    }

    /// <summary>The answer to a gift code: [code, items]; ActivityUI shows it.</summary>
    public class callbackExchangePack : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
                EventManager.Instance.RaiseEvent("callbackExchangePack", apc.parameters);
        }
    }

    /// <summary>The whole announcement list (AnnounceInfo beans).</summary>
    public class callBackGetAnnounceList : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                AnnounceManager.Instance.setAnnounceList(apc.parameters[0] as ArrayList);
                EventManager.Instance.RaiseEvent("callBackGetAnnounceList", apc.parameters);
            }
        }
    }

    /// <summary>One announcement added (flag 1) or removed (flag 0).</summary>
    public class callBackPushAnnounceList : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                AnnounceManager.Instance.callBackPushAnnounceList(Convert.ToInt32(apc.parameters[0]), apc.parameters[1] as AnnounceInfo);
                EventManager.Instance.RaiseEvent("callBackPushAnnounceList", apc.parameters);
            }
        }
    }

    /// <summary>The artifact shop's goods; the artifact panels read the APC (parameters[0] is the goods text).</summary>
    public class GetArtifactGoodsInfo : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
                EventManager.Instance.RaiseEvent("onGetArtifactGoodsInfo", apc);
        }
    }

    /// <summary>Battle: experience gained (AddExpData) for the PVE panel.</summary>
    public class AddExpHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            AddExpData data = packet.GetAPCData("AddExpData") as AddExpData;
            EventManager.Instance.RaiseEvent("AddExp", data);
        }
    }

    /// <summary>
    /// Battle: the whole kill list (AllKillInfoData). It replaces MyPlayerManager.AllKillInfo, which
    /// the score panels read on OnPacket_AllKillInfo.
    /// </summary>
    public class AllKillInfoHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            AllKillInfoData data = packet.GetAPCData("AllKillInfoData") as AllKillInfoData;
            if (data == null)
                return;
            MyPlayerManager.Instance.AllKillInfo.Clear();
            foreach (OneKillInfoData info in data.List)
                MyPlayerManager.Instance.AllKillInfo.Add(info);
            EventManager.Instance.RaiseEvent("OnPacket_AllKillInfo", data);
        }
    }
}
