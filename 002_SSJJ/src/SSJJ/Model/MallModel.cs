using UnityEngine;
using SSJJ.Data;
using SSJJ.UI;
using SSJJ.Manager;
using SSJJ.Model.Weapon;

namespace SSJJ.Model {
    /// <summary>
    /// none = -1 makes recommend 0, weapon 1 and so on.
    /// </summary>
    public enum SecondButton {
        none = -1,//默认空
        recommend,//推荐
        weapon,//武器分页
        role,    //角色分页
        tool, //配件分页
        /// <summary>Count of the tabs: loops run to it.</summary>
        end,
    };

    /// <summary>
    /// none = 0 shifts all later tabs by one compared with SecondButton numbering.
    /// </summary>
    public enum ThirdButton {
        none = 0,
        home,       // 首页
        sale,       //促销
        pack,       // 礼包
        pvp,        // 竞技
        pve,        // pve
        novice,     // 新手
        all,        // 全部

        rifle,      // 步枪
        sniper,     // 狙击枪
        machine_gun,// 机枪
        secondary_weapon, // 手枪
        melee,      // 近战
        threw,      // 投掷
        submachine_gun, // 冲锋枪
        shotgun,    // 霰弹枪

        lt,         //小陶
        fb, //企鹅
        zombie, //僵尸军团
        ornament, // 装扮
        detial, //明细

    };
}
