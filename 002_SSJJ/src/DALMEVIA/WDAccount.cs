/*
 * Holds one account's identity, credential and device fields, derives a game account string from
 * the numeric ID, and formats a one-line summary.
 */
namespace DALMEVIA
{
    public class WDAccount
    {
        public int ID;
        public string Name;
        public string Password;
        public string CryptedPassword;
        public bool BindPhone;
        public int DeviceID;
        public string NickName;
        public string RulePassword;

        /// <summary>
        /// Recomputed from ID on every read, so ID 42 gives "42" and it follows any later change to
        /// ID.
        /// </summary>
        public string GameAccount
        {
            get
            {
                return ID.ToString();
            }
        }
        /// <summary>
        /// Prints CryptedPassword rather than Password.
        /// </summary>
        public override string ToString()
        {
            return "uid : " + ID + ", name : " + Name + ", pass : " +
                CryptedPassword + ", bind : " + BindPhone + ", dev_id : " + DeviceID;
        }
        /// <summary>
        /// Starts at -1 until something assigns it.
        /// </summary>
        public int RegType = -1;
    }
}
