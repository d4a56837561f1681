/*
 * Mastery data row with level, count, prerequisite, icon and the number and price arrays. name and
 * description are stored as language ids: the setter parses the string as an int and throws on
 * non-numeric text, and each read looks the text up again through LanguageManager.
 */
using Loader;

using UnityEngine;

namespace SSJJ.Model
{
    public class TplMastery
    {
        public int id;
        public int type;
        public int needlv;
        public int maxnum;
        public int preId;
        private int nameID = 0;
        private int descriptionID = 0;
        public string name
        {
            get { return LanguageManager.GetString(nameID); }
            set { nameID = int.Parse(value); }
        }
        public string description
        {
            get { return LanguageManager.GetString(descriptionID); }
            set { descriptionID = int.Parse(value); }
        }
        public string icon = "";

        public string res = "";

        public int[] number;

        public int[] price;
    }
}
