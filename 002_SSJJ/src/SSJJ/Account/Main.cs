/*
 * Holds the current account in an eagerly created singleton whose private constructor limits it to
 * one shared instance. AccountIDInt reads AccountID by parsing the string and writes it back as
 * the number's decimal text.
 */
namespace SSJJ.Account
{
    public class Account
    {
        public string AccountID;
        public string AccountName;
        public string Name;
        public int AccountIDInt
        {
            get
            {
                int accountID = -1;
                // Parsed on every read, nothing cached, so it always reflects the current
                // AccountID string.
                int.TryParse(AccountID, out accountID);
                return accountID;
            }
            set
            {
                AccountID = value.ToString();
            }
        }
    }

    public class AccountManager
    {
        private static AccountManager instance = new AccountManager();

        public static AccountManager Instance
        {
            get
            {
                return instance;
            }
        }

        public Account Account = new Account();
        private AccountManager()
        {
        }
    }

}
