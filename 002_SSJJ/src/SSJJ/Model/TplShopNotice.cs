/*
 * A TplShopNotice ties a shop id and an item id to a list of TplShopNoticeItem entries, each
 * holding an id, a type and a name.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Loader;

using SSJJ.UI;
using SSJJ.Data;


namespace SSJJ.Model
{
    public class TplShopNotice
    {
        public int shopid = 0;
        public int itemid = 0;
        public List<TplShopNoticeItem> infoList = new List<TplShopNoticeItem>();
    }

    public class TplShopNoticeItem
    {
        public int id = 0;
        public int type = 0;
        public string name = "";
    }
}
