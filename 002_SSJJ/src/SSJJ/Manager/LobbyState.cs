/*
 * Enumerates the lobby screens and sub-screens, such as shop and bag tabs, channels, rooms, ranks,
 * mail, country lobby and recharge. Values are implicit from Login at 0, so adding a member
 * anywhere but the end renumbers every member after it.
 */
using UnityEngine;
using SSJJ.Server;
using SSJJ.Data;
using SSJJ.Model;
using SSJJ.Packet;
using SSJJ.UI;
using SSJJ.Network;
using SSJJ;
using SSJJ.Event;
using SSJJ.Lobby;
using SSJJ.Sound;
using SSJJ.Battle;

namespace SSJJ.Manager {
    public enum LobbyState {
        Login,
        Idle,
        Shop,
        shopWeapon,
        shopRole,
        shopStuff,
        Bag,
        weaponBag,
        rolesBag,
        stuffBag,
        Gameing,
        ChannelSelecting,
        RoomSelecting,
        InRoom,
        RoomSetting,
        Equip,
        RaceGame,
        Activity,
        WeaponUnlock,
        Rank,
        Friend,
        WeaponStorage,
        pveRoom,
        Mail,
        CountryLobby,//乡镇大厅
        CountryRank,//乡镇组队竞技模式排位赛
        CountryRooM,//乡镇组队模式大厅的房间界面
        Mastery,//专精
        CountryRoomSetting,//乡镇房间设置界面
        Welfare,
        WeaponShop2,
        Team,
        WareHouse,//仓库
        Compare,//属性比较
        Task,
        AR,
        Artifact,
        TrainField,
        Information,
        SingleTower,//单人塔防
        SceneUI,//场景界面
        openRecharge,//充值
    }
}
