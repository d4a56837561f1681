/*
 * Serializable purchasable item: ids, name, base and extra diamond counts, a symbol string,
 * currency type, price and a flag.
 */
using System;

namespace Loader.Model
{
    [Serializable]
    public class Product
    {
        public int id;
        public int product_id;
        public string product_name;
        public int diamond_num;       //基础得到的钻石数
        public string diamond_num_symbol;
        public int diamond_num_1;       //增加得到的钻石数
        public string money_type;
        public int money_num;
        public string flag;
    }
}
