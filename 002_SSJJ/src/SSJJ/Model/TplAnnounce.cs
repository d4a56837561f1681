/*
 * Data row for an announcement: id, name, title, description, on-shelf flag and message type,
 * which defaults to 1.
 */
namespace SSJJ.Model
{
    public class TplAnnounce
    {
        public int id = 0;            //   //  活动id
        public string name = "";         // //  活动
        public int onshelf = 0;       //  //  是否上柜
        public int type = 1;          // // 消息类型
        public string title = "";         //    //  活动标题
        public string description;  //   // 活动描述
    }
}
