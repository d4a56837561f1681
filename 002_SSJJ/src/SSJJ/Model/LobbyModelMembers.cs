namespace SSJJ.Model
{
    partial class SpriteProvider
    {
        /// <summary>The template kinds getSprite(type, tid) takes.</summary>
        public static class SpriteType
        {
            public const int tplshop_weapon = 1;
        }

        /// <summary>
        /// The hex colour (no '#') of a quality colour id, for rich text: the top colour
        /// WeaponNameColor paints names with (1 green, 2 blue, 3 purple, 4 orange, 5 gold, else grey).
        /// </summary>
        public static string getColorAvater(int color)
        {
            switch (color)
            {
                case 1: return "3DBC46";
                case 2: return "67BCF7";
                case 3: return "DA7AE5";
                case 4: return "EFA86E";
                case 5: return "FCD77C";
                default: return "CACACA";
            }
        }
    }

    /// <summary>An achievement title (tpl_title.xml): granted at level lv; rank 1 is the first of its line.</summary>
    public class TplTitle
    {
        public int id;
        public int rank;
        public int lv;
        public string name = "";
    }

    /// <summary>A weapon sold with an avatar (tpl_shop_avatar_weapon.xml), with its quality colour.</summary>
    public class TplAvatarWeapon
    {
        public int id;
        public int color;
        public string codeName = "";
    }

    public partial class TplManager
    {
        private System.Collections.Generic.Dictionary<int, TplTitle> title;
        private System.Collections.Generic.Dictionary<int, TplAvatarWeapon> avatarWeaponShop;

        /// <summary>The achievement titles by id (read from tpl_title.xml on first use).</summary>
        public System.Collections.Generic.Dictionary<int, TplTitle> Title
        {
            get
            {
                if (title == null)
                {
                    title = new System.Collections.Generic.Dictionary<int, TplTitle>();
                    foreach (var row in SSJJ.Lobby.XmlReader.Instance.readXML("tpl_title.xml"))
                    {
                        var item = new TplTitle { id = int.Parse(row["id"]), rank = int.Parse(row["rank"]), lv = int.Parse(row["lv"]) };
                        string name;
                        if (row.TryGetValue("name", out name)) item.name = name;
                        title[item.id] = item;
                    }
                }
                return title;
            }
        }

        /// <summary>The avatar shop's weapons by id (read from tpl_shop_avatar_weapon.xml on first use).</summary>
        public System.Collections.Generic.Dictionary<int, TplAvatarWeapon> AvatarWeaponShop
        {
            get
            {
                if (avatarWeaponShop == null)
                {
                    avatarWeaponShop = new System.Collections.Generic.Dictionary<int, TplAvatarWeapon>();
                    foreach (var row in SSJJ.Lobby.XmlReader.Instance.readXML("tpl_shop_avatar_weapon.xml"))
                    {
                        var item = new TplAvatarWeapon { id = int.Parse(row["id"]), color = int.Parse(row["color"]) };
                        string codeName;
                        if (row.TryGetValue("codeName", out codeName)) item.codeName = codeName;
                        avatarWeaponShop[item.id] = item;
                    }
                }
                return avatarWeaponShop;
            }
        }

        /// <summary>True for an avatar limited to the female sex (TplShopAvatar.sex 0).</summary>
        public bool isGirlAvatar(int avatarId)
        {
            TplShopAvatar avatar;
            return getShopAvatar().TryGetValue(avatarId, out avatar) && avatar.sex == 0;
        }
    }

    public partial class UserInfo
    {
        /// <summary>The avatar the player shows (defaultAvatar).</summary>
        public int getEquipAvatarId()
        {
            return defaultAvatar;
        }

        /// <summary>
        /// The code name of the main weapon in the first bag (the bag's storage item, its shop
        /// template); "" when the bag or the item is missing.
        /// </summary>
        public string getEquipWeaponToken()
        {
            if (bagBeanVec == null || bagBeanVec.Count == 0)
                return "";
            BagBean bag = bagBeanVec[0] as BagBean;
            StorageBean storage;
            if (bag == null || !weapons.TryGetValue(bag.masterWeapon, out storage) || storage == null)
                return "";
            TplShopWeaponItem item;
            return TplManager.Instance.getShopWeapon().TryGetValue(storage.tid, out item) ? item.codeName : "";
        }
    }
}
