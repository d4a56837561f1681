using UnityEngine;
using SSJJ.Data;
using SSJJ.Model.Weapon;

namespace SSJJ.Model {
    /// <summary>
    /// Negative values are special pages; 0 and up are regular shop and bag tabs.
    /// </summary>
    public enum FirstButton {

        //  商店&背包
        artifact = -3,
        other = -2,
        none = -1,
        common = 0,
        welfare = 1,//福利
        newweapon = 2,
        goldweapon = 3,
        heroweapon = 4,
        /// <summary>Count of the tabs from common (0) on: loops run to it.</summary>
        end,
    }
}
