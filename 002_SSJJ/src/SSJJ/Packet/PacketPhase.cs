namespace SSJJ.Packet
{
    /// <summary>
    /// The battle server's TCP message ids as the handler table and the senders name them. The
    /// values are those of ClientTcpMethod (server to client) and ServerTcpMethod (client to
    /// server), so two members may share a value when they travel in opposite directions.
    /// </summary>
    public enum TcpPacketPhase
    {
        // client to server
        TestLogin = ServerTcpMethod.TestLogin,
        Login = ServerTcpMethod.Login,

        // server to client
        CallbackLogin = ClientTcpMethod.CallbackLogin,
        ConnectionID = ClientTcpMethod.TcpConnectionID,
        SnapshotByTcp = ClientTcpMethod.SnapshotByTCP,
        OnGameInit = ClientTcpMethod.OnGameInit,
        BroadcastScore = ClientTcpMethod.BroadcastScore,
        Win = ClientTcpMethod.Win,
        KillPlayerInfo = ClientTcpMethod.KillPlayerInfo,
        /// <summary>The respawn time sent to a player who was killed (BeKill).</summary>
        IntData = ClientTcpMethod.BeKill,
        AllKillInfo = ClientTcpMethod.AllKillInfo,
        PlayerLogin = ClientTcpMethod.PLAYER_LOGIN,
        PlayerLogout = ClientTcpMethod.PLAYER_LOGOUT,
        RoomData = ClientTcpMethod.RoomData,
        StartSection = ClientTcpMethod.StartNewSection,
        OnC4Active = ClientTcpMethod.C4ACTIVE,
        ProgressData = ClientTcpMethod.START_PROGRESS,
        C4MessageData = ClientTcpMethod.C4MESSAGE,
        LastMvp = ClientTcpMethod.LastMvp,
        MissionSuccess = ClientTcpMethod.MissionSuccess,
        MissionFailed = ClientTcpMethod.MissionFailed,
        DamageCount = ClientTcpMethod.damageCount,
        ResetYaw = ClientTcpMethod.ResetYaw,
        TacticsSound = ClientTcpMethod.TACTICS_SOUND,
        BioDeadPlayerNum = ClientTcpMethod.BioDeadPlayerNum,
        PingList = ClientTcpMethod.Ping,
        BioMessage = ClientTcpMethod.BioMessage,
        BioDamage = ClientTcpMethod.BioDamage,
        SkillCdTime = ClientTcpMethod.SKILLCDTIME,
        AssistsNum = ClientTcpMethod.ASSISTSNUM,
        ObserverInfo = ClientTcpMethod.OBSERVERINFO,
        GameMessage = ClientTcpMethod.GameMessage,
        NewPlayerList = ClientTcpMethod.NewPlayerList,
        NewWeaponList = ClientTcpMethod.NewWeaponList,
        ShowChangeZombi = ClientTcpMethod.SHOWCHANGEZOMBI,
        ShowChangeHero = ClientTcpMethod.ShowChangeHero,
        GameSetup = ClientTcpMethod.GameServerSetup,
        KingOfGunKingInfo = ClientTcpMethod.kingOfGunKingInfo,
        KingOfGunSelfInfo = ClientTcpMethod.kingOfGunSelfInfo,
        ShowWeaponList = ClientTcpMethod.showWeaponList,
        UpgradeWeaponLv = ClientTcpMethod.upgradeWeaponLv,
        GroupKingOfGunKillNum = ClientTcpMethod.groupKingOfGunKillNum,
        GroupKingOfGunMessage = ClientTcpMethod.groupKingOfGunMessage,
        PlayerSkillAdditional = ClientTcpMethod.PlayerSkillAdditional,
        ShowPlayerSkillList = ClientTcpMethod.showPlayerSkillList,
        ShowChangeWomanHero = ClientTcpMethod.ShowChangeHeroWoman,
        DeathMatchMessage = ClientTcpMethod.deathMatchMessage,
        UpdatePlayerFriendly = ClientTcpMethod.updatePlayerFriendly,
        FinalBioMessage = ClientTcpMethod.FinalBioMessage,
        BioChemicalBest = ClientTcpMethod.biochemicalBest,
        PlayerInfo = ClientTcpMethod.playerInfo,
        clearForNewSection = ClientTcpMethod.clearForNewSection,
        BigHeadProgress = ClientTcpMethod.bigHeadProgress,
        BigHeadMessage = ClientTcpMethod.bigHeadMessage,
        UpdateExp = ClientTcpMethod.updateExp,
        AddExp = ClientTcpMethod.addExp,
        UpdateMp = ClientTcpMethod.updateMp,
        SkillTreeList = ClientTcpMethod.skillTreeList,
        ShowHpType = ClientTcpMethod.showHpType,
        PveMessage = ClientTcpMethod.pveMessage,
        PeekabooGetLikes = ClientTcpMethod.peekabooLikesCount,
        UpdateStronghold = ClientTcpMethod.updateStronghold,
        BladeStrongholdMessage = ClientTcpMethod.bladeStrongholdMessage,
        BuyPanel = ClientTcpMethod.buyPanel,
        BuyArea = ClientTcpMethod.buyArea,
        HeadShotAddGold = ClientTcpMethod.headShot,
        MechHumanLvUp = ClientTcpMethod.mechWarriorHumanInfo,
        MechWarriorLvUp = ClientTcpMethod.mechWarriorInfo,
        MechWarriorMessage = ClientTcpMethod.mechWarriorMessage,
        MechWarriorChargeGift = ClientTcpMethod.mechCharageMessage,
        MechWarriorMaxScore = ClientTcpMethod.updateMechMaxScoreMessage,
        RobChicken = ClientTcpMethod.robChickenMessage,
        BeingHitMessage = ClientTcpMethod.beingHitMessage,
        /// <summary>
        /// Free-text info from the server, the answer channel of PacketType.DebugInfo; outside the
        /// range -1..1000 that the framework reserves.
        /// </summary>
        ReceiveStringInfo = (int)SSJJ.Server.PacketType.DebugInfo
    }

    /// <summary>The battle server's UDP ids: ClientUdpMethod (to the client) and ServerUdpMethod (to the server).</summary>
    public enum UdpPacketPhase
    {
        P2P = ClientUdpMethod.P2p,
        Snapshot = ClientUdpMethod.Shapshot,
        UserCmd = ServerUdpMethod.OnUserCmd
    }
}

namespace SSJJ.Server
{
    /// <summary>The TCP messages the client sends to the battle server (ServerTcpMethod).</summary>
    public enum PacketType
    {
        LoadingSuccess = SSJJ.Packet.ServerTcpMethod.LoadingSuccess,
        DisConnect = SSJJ.Packet.ServerTcpMethod.disConnected,
        TacticsSound = SSJJ.Packet.ServerTcpMethod.tacticsSound,
        SceneMasteryPlayerSelected = SSJJ.Packet.ServerTcpMethod.selectPlayerID,
        StudioSkillName = SSJJ.Packet.ServerTcpMethod.StudioSkillName,
        UseControlItem = SSJJ.Packet.ServerTcpMethod.BuyItem,
        /// <summary>Client diagnostics; outside the range -1..1000 that the framework reserves.</summary>
        DebugInfo = 1001
    }
}
