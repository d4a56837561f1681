using UnityEngine;
using System;

namespace SSJJ.Model
{
    /// <summary>
    /// A red-packet reward row. rate is in units of one ten-thousandth, so 250 means 2.5%.
    /// </summary>
    [Serializable]
    public class TplHongBao
    {
        // 红包id
        public int id;
        // 红包池
        public int pool;
        // 商品id
        public int itemId;
        // 数量
        public int num;
        // 时限
        public int time;
        // 概率          万分之一
        public int rate;
        // 红包 类型
        public int kind;
        // 说明
        public string commnet;
    };
}
