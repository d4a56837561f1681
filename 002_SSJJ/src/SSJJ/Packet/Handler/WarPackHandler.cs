/*
 * Weapon-related handlers. Each reads the packet's APC or typed data, sometimes updates state on
 * LobbyManager, and raises an EventManager event for listeners. The storage-energy handlers add to
 * fields of LobbyManager's _WeaponStorageBean, so that bean must first be stored by
 * onGetWeaponStorageHandler. Unlock data is handed over as a whole list by
 * callBackShowWeaponUnlock and one bean at a time by callBackWeaponUnLock.
 */
using System.Collections;
using common.net;
using SSJJ.Model;
using SSJJ.Manager;
using UnityEngine;
namespace SSJJ.Packet.Handler
{
    /// <summary>
    /// 王者战升级武器等级
    /// </summary>
    public class UpgradeWeaponLvHandler : TcpPacketHandler
    { 
        //这类的TCP回调函数，实现起来都比较简单：
            //第一步：把回调数据为Apc类的data，强制转换为该类型（以本函数为例，转变为KingOfGunScoreData类型）
            //第二步：调用EventManager类的RaiseEvent，在该函数中需要有代表具体操作的string（以本函数为例，就是“upgradeWeaponLv”）
        public override void HandleTcpPacket(TcpPacket packet)
        {
            // `as` gives null when the payload is not a KingOfGunScoreData, and that null is still
            // raised to upgradeWeaponLv listeners.
            SSJJ.Data.KingOfGunScoreData data = packet.GetAPCData("KingOfGunScoreData") as SSJJ.Data.KingOfGunScoreData;
            
            EventManager.Instance.RaiseEvent("upgradeWeaponLv", data);
        }
    }
    public class onGetWeaponStorageHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // The bean is stored before the event, so onGetWeaponStorgae listeners read it
                // from LobbyManager. A parameter of another type stores null.
                LobbyManager.Instance._WeaponStorageBean = apc.parameters[0] as WeaponStorageBean;
                EventManager.Instance.RaiseEvent("onGetWeaponStorgae");
            }
        }
    }
    public class OncallBackLuckyDrawStartup : TcpPacketHandler
    {
        
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // Only the int result code goes to listeners here, not the APC; the unbox throws
                // if parameters[0] is not a boxed int.
                int result = (int)apc.parameters[0];
                EventManager.Instance.RaiseEvent("callBackLuckyDrawStartup",result);
            }
        }
    }
    public class OnCallBackLuckyDrawSingle : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                // The int cast above still runs, so a non-int first parameter throws before this
                // event and listeners never get the APC.
                EventManager.Instance.RaiseEvent("CallBackLuckyDrawSingle",apc);
            }
        }
    }
    public class callBackGetExistForeverWeapon : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                EventManager.Instance.RaiseEvent("callBackGetExistForeverWeapon", apc);
            }
        }
    }
    public class OnCallBackLuckyDrawBulk : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                // The three casts require int, int and string in that order. A mismatch throws
                // InvalidCastException and no event is raised.
                int sameIdCount = (int)apc.parameters[1];
                string timeStr=(string)apc.parameters[2];
                EventManager.Instance.RaiseEvent("CallBackLuckyDrawBulk", apc);
            }
        }
    }
    public class OnCallBackChangeSilverStorageEnergy : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                // Adds the signed delta to the stored bean, e.g. energy 40 with result 15 becomes
                // 55, and with result -15 becomes 25. A null _WeaponStorageBean throws
                // NullReferenceException here.
                LobbyManager.Instance._WeaponStorageBean.silverStorageEnergy += result;
                EventManager.Instance.RaiseEvent("CallBackChangeSilverStorageEnergy", apc);
            }
        }
    }
    public class OnCallBackChangeEliteStorageEnergy : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                // Same delta rule as the silver handler, applied to eliteStorageEnergy on the same
                // stored bean.
                LobbyManager.Instance._WeaponStorageBean.eliteStorageEnergy += result;
                EventManager.Instance.RaiseEvent("CallBackChangeSilverStorageEnergy", apc);
            }
        }
    }
    public class OnCallBackChangeGoldStorageEnergy : TcpPacketHandler
    {

        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                // Same delta rule again, applied to goldStorageEnergy.
                LobbyManager.Instance._WeaponStorageBean.goldStorageEnergy += result;

                EventManager.Instance.RaiseEvent("CallBackChangeSilverStorageEnergy", apc);
            }
        }
    }
    public class callBackLuckyDrawStartupSuper : TcpPacketHandler
    {
        
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                int result = (int)apc.parameters[0];
                EventManager.Instance.RaiseEvent("callBackLuckyDrawStartupSuper", apc);
            }
        }
    }
    public class callBackShowWeaponUnlock : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
         
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // The whole list is handed to LobbyManager and no event is raised. A non-ArrayList
                // parameter is passed as null.
                LobbyManager.Instance.setWeaponUnlock(apc.parameters[0] as ArrayList);
            }
        }  
    }
    public class callBackWeaponUnLock : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            APC apc = packet.GetAPCData();
            if (apc != null)
            {
                // The bean goes to LobbyManager in every lobby state, but the event fires only in
                // LobbyState.WeaponUnlock, so listeners hear nothing in other states.
                LobbyManager.Instance.updateWeaponUnlock(apc.parameters[0] as WeaponUnlockBean);
                if(LobbyManager.Instance.State==LobbyState.WeaponUnlock)
                EventManager.Instance.RaiseEvent("callBackWeaponUnLock", apc.parameters[0] as WeaponUnlockBean);
            }
        }
    }





}
