/*
 * Answers two lobby lookups. isBioAvatar checks an avatar id by a linear scan of bioAvatar, and
 * getGameZoneName gives a zone's display name from a table filled on first use.
 */
namespace SSJJ.Model
{
    public class LobbyConstants
    {
        public static bool isBioAvatar(int tid)
        {
            for (int i = 0; i < bioAvatar.Length; i++)
                if (tid == bioAvatar[i]) return true;
            return false;
        }
        public static int[] bioAvatar = new int[] { 53, 57, 58 };
    }

    public class GameZoneName
    {
        public static System.Collections.Hashtable gameZoneList = new System.Collections.Hashtable();

        private static void init()
        {
            gameZoneList.Add(1, "沙鹰战区");
            gameZoneList.Add(2, "圣光战区");
            gameZoneList.Add(3, "生死战区");
            gameZoneList.Add(8, "雷霆战区");
            gameZoneList.Add(9, "铁血战区");
            gameZoneList.Add(10, "荣耀战区");
            gameZoneList.Add(7, "审判战区");
            gameZoneList.Add(13, "无端战区");
            gameZoneList.Add(20, "Miền Bắc");
            gameZoneList.Add(21, "Miền Nam");
        }
        public static string getGameZoneName(int did)
        {
            // The table is filled only while it is empty, so entries added to the public table
            // beforehand stop init from running. An unknown id, such as 4, comes back as its
            // number, "4".
            if (gameZoneList.Count == 0)
                init();
            if (gameZoneList.ContainsKey(did))
                return gameZoneList[did].ToString();
            else
                return did.ToString();
        }
    }

}
