// Stand-in for the lobby server's accounts: the signs /app/login issued and the characters made on
// this machine (kept while the server runs).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class LobbyState
    {
        /// <summary>The one account table of the HTTP and lobby servers.</summary>
        public static readonly LobbyState Accounts = new LobbyState();

        public class Character
        {
            public long Id;
            public string Account;
            public string Name = "";
            public string Token;
        }

        readonly object gate = new object();
        readonly Dictionary<string, string> signs = new Dictionary<string, string>();
        readonly Dictionary<string, Character> characters = new Dictionary<string, Character>();
        long nextId = 10001;
        int nameSeed = 1;

        /// <summary>A new sign for the account (the last one issued is the valid one).</summary>
        public string Issue(string account)
        {
            string sign = Guid.NewGuid().ToString("N");
            lock (gate) signs[account] = sign;
            return sign;
        }

        public bool Verify(string account, string sign)
        {
            lock (gate)
            {
                string issued;
                return account != null && sign != null && signs.TryGetValue(account, out issued) && issued == sign;
            }
        }

        /// <summary>The account's character; a new account gets one without a name yet.</summary>
        public Character Login(string account)
        {
            lock (gate)
            {
                Character c;
                if (!characters.TryGetValue(account, out c))
                {
                    c = new Character { Id = nextId++, Account = account };
                    characters[account] = c;
                }
                c.Token = Guid.NewGuid().ToString("N");
                return c;
            }
        }

        /// <summary>1 when the name may be taken: not empty, at most 14 characters, used by no other character.</summary>
        public int CheckName(string name, string account)
        {
            if (string.IsNullOrWhiteSpace(name) || name.Length > 14)
                return 0;
            lock (gate)
            {
                foreach (var c in characters.Values)
                    if (c.Name == name && c.Account != account)
                        return 0;
            }
            return 1;
        }

        /// <summary>Names the account's character; false when the name is not free or it already has one.</summary>
        public bool Create(string account, string name)
        {
            lock (gate)
            {
                Character c;
                if (account == null || !characters.TryGetValue(account, out c) || c.Name != "")
                    return false;
                if (CheckName(name, account) != 1)
                    return false;
                c.Name = name;
                return true;
            }
        }

        public string RandomName()
        {
            lock (gate) return "玩家" + (nameSeed++).ToString("D4");
        }
    }
}
