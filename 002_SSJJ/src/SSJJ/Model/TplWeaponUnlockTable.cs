/*
 * TplWeaponUnlock rows hold unlock level, group, target id and position, with mode 2 by default;
 * WeaponUnlockBean pairs an id with a status.
 */
namespace SSJJ.Model
{
    public class TplWeaponUnlock
    {
        public int id;
        public int kind;
        public int group;
        public int lv;
        public int type;
        public int tId;
        public int position;
        public int mode = 2;  // 2 不是系列武器
    }

    public class WeaponUnlockBean
    {
        public int id = 0;
        public int status = 0;
    }
}
