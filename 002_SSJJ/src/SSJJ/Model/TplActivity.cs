using System;
using System.Collections.Generic;

namespace SSJJ.Model
{
    /// <summary>
    /// An activity template. The Chinese comments give each field's meaning. packId 0 means buying
    /// an item and 10000 means a red-packet activity.
    /// </summary>
    public class TplActivity
    {
        // 活动id
        public int id = 0;
        // 活动名字
        public string name;
        //  活动类型
        public int type;
        // 描述
        public string comment;
        // （0买道具，10000红包，state 3开始  4结束 2领完）
        public List<int> packId = new List<int>();
        // 任务完成情况()
        public List<int> missionId = new List<int>();
        // 商品的货币类型
        public int priceType;
        // 价格
        public int price;
        // 是否上柜
        public int onShelf;
        // 开始时间
        public DateTime startTime;
        // 任务完成时间
        public DateTime endTime;
        // 限购次数
        public int buyTimes;
        // 限制的角色等级
        public int charLv;
        // 红包池
        public int pool;
        // 天/时长
        public int battleTime;
        // 连接时长
        public int onlineTime;
    }
}
