/*
 * Weapon shop template built on TplShopBase, with rarity color, combat stats, durability,
 * experience and gold values, and tab icons. getSprite always passes 1 as the kind to
 * SpriteProvider instead of the inherited kind field. setColorName writes the localized name into
 * a Text and tints it through WeaponNameColor by rarity color.
 */
using Loader;
using SSJJ.UI;
using UnityEngine.UI;
using UnityEngine;

namespace SSJJ.Model
{
    public class TplShopWeaponItem : TplShopBase
    {
        // 武器稀有色
        public int color = 0;
        public string codeName = "";  // 武器代码名 枪名字 XXXXXX瞄准镜	
        public string comment;
        // 装备属性
        public int type = 0; // 是子弹还是枪还是装备
        public int subType = 0;
        /// <summary>
        /// Unlike the description properties in the base class, description2ID and description2
        /// here are separate plain fields: setting one does not change the other.
        /// </summary>
        public int description2ID = 0;
        public string description2;   // 短介绍
        // 枪属性
        public int bullet = 0; // 子弹数量
        public int bulletMax = 0;
        public float power = 0.0f; // 杀伤力
        public float limitCycle = 0.0f; // 射速
        public float accurate = 0.0f; // 精准度
        public float weight = 0.0f; // 重量
        public float penetrate = 0.0f; // 穿透
        public float stability = 0.0f; // 稳定性
        public float scope = 0.0f; // 射程
        public int durability = 0;//总耐久度
        public int priceType = 2;//坚持展示为点卷	优惠出的道具 当前售价(3-时卷)   积分类（4 - 点券）
        public int heroWeapon = 0;//英雄装备类型（0不是，1是系列任务所需装备，2是给主播福利装备）
        public float selfExp = 0;//自己吃单枪提供的经验
        public float otherExp = 0;//被他人吃提供的经验
        public float selfGp = 0;//自己吃单枪提供的金币
        public float otherGp = 0;//被他人吃提供的金币
        public string tabIcon = "";//分类标页icon（多个|隔开）
        public int bulletBuffNum = 0;//超频子弹数量
        public int goldenWeapon = 0;//1是武器皮肤，2是子弹，0是其他装备

        public Sprite getSprite()
        {
            return SpriteProvider.getSprite(1, this.id, 0);
        }

        public void setColorName(Text go)
        {
            go.text = this.name;
            WeaponNameColor.SetColorName(go.gameObject, this.color);
        }
    }
}
