/*
 * Copies the selected lobby avatar's career and the player's name into one shared instance for
 * battle code; Career stays null until Init runs, since only Init sets it.
 */
using SSJJ.Manager;
using SSJJ.Model;

/// <summary>
/// 存储来自大厅的玩家信息
/// </summary>
public class LobbyToBattle
{
    public static LobbyToBattle Ins = new LobbyToBattle();

    private string PVECareer;
    private string playerName;

    public string Career
    {
        get { return this.PVECareer; }
    }

    public string PlayerName
    {
        get { return this.playerName; }
        set { this.playerName = value; }
    }

    public void Init()
    {
        this.PVECareer = TplManager.Instance.getShopAvatarByID(LobbyManager.Instance.Scene.currentLobbyAvatarId).carrer;
        this.PlayerName = LobbyManager.Instance.userInfo.playerName;
    }
}
