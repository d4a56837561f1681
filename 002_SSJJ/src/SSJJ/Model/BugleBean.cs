/*
 * Holds one message entry: an integer type code, a sender name and a text, all set together by the
 * constructor.
 */
namespace SSJJ.Model
{
    public class BugleBean
    {
        public string name;
        public string msg;
        public int type = 0;

        public BugleBean(int type, string name, string msg)
        {
            this.type = type;
            this.name = name;
            this.msg = msg;
        }
    }
}
