/*
 * Data row for one entry in the activity list: its name and description text, the ids listed in
 * show, the ids of the activities it contains, and asset and bundle name strings.
 */
using System.Collections.Generic;

using Loader;

using SSJJ.UI;
using SSJJ.Data;
using SSJJ.Manager;

namespace SSJJ.Model
{
    public class TplActivityList
    {
        public int id = 0;           //         活动id
        private int nameID = 0;
        public string name = "";         //     活动名字
        public int type;         //           0商品 1任务
        public string description; //         描述
        public List<int> show = new List<int>(); // 展示
        public List<int> activity = new List<int>(); // 包含活动
        public string asset = "";
    
        public string bundle = "";
    }
}
