/*
 * Shop item templates. TplShopBase holds what all shop goods share: id, kind, icons, and a name
 * and description kept as language ids and resolved through LanguageManager on every read.
 * TplShopAvatar and TplShopStuffItem add their own fields, and TplShopStuffItem overrides the
 * purchase label so counted items show a quantity instead of a duration.
 */
using UnityEngine;
using Loader;

namespace SSJJ.Model
{
    public class TplShopBase
    {
        public int id = 0;           // 物品id
        public int kind = 0;         // 物品主类型			
        private int nameID = 0;
        /// <summary>
        /// The setter stores only the parsed language id, so the value must be a numeric string or
        /// int.Parse throws. The getter returns text in the current language.
        /// </summary>
        public string name {
            get { return LanguageManager.GetString(nameID); }
            set { nameID = int.Parse(value); }
        }             // 物品名称			
        public string icon = "";         // 物品image  页面加载无需再加
        public string res = "";          // 3d图标  页面加载无需再加
        private int descriptionID = 0;
        public string description {
            get { return LanguageManager.GetString(descriptionID); }
            set { descriptionID = int.Parse(value); }
        }   // 介绍
        /// <summary>
        /// Builds "name X duration" with time given in hours. Twenty-four hours or more are shown
        /// as whole days and the leftover hours are dropped by the integer division, so 36 gives 1
        /// plus the day word and 12 gives 12 plus the hour word. num is ignored here.
        /// </summary>
        public virtual string getTimeNumString(int time, int num = 1)
        {
            var sbld = new System.Text.StringBuilder();
            sbld.Append(name);
            sbld.Append('X');
            int day = time / 24;
            if (day > 0)
            {
                sbld.Append(day);
                sbld.Append(LanguageManager.GetString(437)); //"天"
            }
            else
            {
                sbld.Append(time);
                sbld.Append(LanguageManager.GetString(547));// "小时"
            }
            return sbld.ToString();
        }
        /// <summary>
        /// Looked up again on every access from kind and id, with 0 as the third argument.
        /// </summary>
        public Sprite sprite
        {
            get { return SpriteProvider.getSprite(kind, id, 0); }
        }

    }

    public class TplShopAvatar : TplShopBase
    {
        public string carrer = "";        //   职业定位
        public int charId = 0;         //队长id限定
        public int type = 0;         //头像表情（1/2）
        public int groupID = 0;      //头像表情组
        public int sex = 1;          //限定性别（0/1）
        public int subType = 1;      //表情系列,(1表示8个表情,2表示16个,3表示4个)
        public int renew = 0;              // 续费限制
        public int buffType = 0;             // Buff种类
        public int buffValue = 0;            // Buff值
    }

    public class TplShopStuffItem : TplShopBase
    {
        public int type = 0;         //物品类别
        public int useType = 1;      //使用方式
        public int useMode = 1;      //使用方式
        public string script = "";         //script键值对
        public int num = 0;          //个数
        public int stack = 0;            //商品数量上限
        public int codeName = 0;

        /// <summary>
        /// Works like name and description: the setter parses a language id and the getter resolves
        /// it.
        /// </summary>
        private int description2ID = 0;
        public string description2
        {
            get { return LanguageManager.GetString(description2ID); }
            set { description2ID = int.Parse(value); }
        }   // 介绍

        public int renew = 1;            //是否可以续费
        /// <summary>
        /// When useType is 1 the label shows the count instead, so num 3 gives the name, X, 3 and
        /// the localized piece word. Any other useType uses the same day or hour rule as the base
        /// class.
        /// </summary>
        public override string getTimeNumString(int time, int num = 1)
        {
            var sbld = new System.Text.StringBuilder();
            sbld.Append(name);
            sbld.Append('X');
            if (useType == 1)
            {
                sbld.Append(num);
                sbld.Append(LanguageManager.GetString(8)); //"个"
                return sbld.ToString();
            }
            int day = time / 24;
            if (day > 0)
            {
                sbld.Append(day);
                sbld.Append(LanguageManager.GetString(437)); //"天"
            }
            else
            {
                sbld.Append(time);
                sbld.Append(LanguageManager.GetString(547));// "小时"
            }
            return sbld.ToString();
        }
    }
}
