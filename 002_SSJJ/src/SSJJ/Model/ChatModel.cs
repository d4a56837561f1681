using UnityEngine;
using SSJJ.UI;

namespace SSJJ.Model {
    /// <summary>
    /// Implicit values; battle_ and observer types follow the lobby channels.
    /// </summary>
    public enum MessageType {
        bugle,      //喇叭消息
        system,     //系统消息
        friend,     //好友消息
        current,    //附近消息
        room,       //房间消息
        team,       //团队消息
        personal, //和私人聊天
        battle_all, //战斗场景的所有人
        battle_team, //战斗场景的自己人
        battle_observer_all,//观察者的所有人
        abnormal //异常 服务器踢人提示
    }

    /// <summary>
    /// none is 0 implicitly, and the rest match the ThirdButton tab names.
    /// </summary>
    public enum RecommendMark {
        none,   //空
        recommend = 1, //推荐
        sale = 2, //出售
        pack = 3, //套装
        pvp = 4, //竞技
        pve = 5, //pve
        novice = 6 //新手
    }
}
