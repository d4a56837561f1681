/*
 * Fills the client's friend, mail, talk and team proxies directly with beans, as their handlers
 * would, and checks their ordering, replacing and lookup rules. Only the team test touches the
 * shared LobbyManager singleton. It sets the user's character id, on which the member order
 * depends, and puts the old user back in finally so other tests see it unchanged.
 */
using System.Collections;
using SSJJ.Manager;
using SSJJ.Model;
using Xunit;

namespace Tests.Lobby
{
    /// <summary>The rules the friends, mail and team screens rest on: the client's proxies as the handlers fill them.</summary>
    public class SocialRulesTests
    {
        [Fact]
        public void MailIsListedUnreadThenNewestAndAnUpdateChangesOnlyItsMail()
        {
            var proxy = new MailProxy();
            proxy.setMailList(new ArrayList
            {
                new MailBean { id = 1, readFlag = 1, receivePackFlag = 0, dateline = 500 },
                new MailBean { id = 2, readFlag = 0, receivePackFlag = 1, dateline = 200 },
                new MailBean { id = 3, readFlag = 0, receivePackFlag = 0, dateline = 100 },
                new MailBean { id = 4, readFlag = 0, receivePackFlag = 0, dateline = 300 },
            });
            // Unread mail comes before read mail, and within each group newer dateline comes
            // first. Mails 4 (300), 2 (200) and 3 (100) are unread, and the read mail 1 is last
            // even though its dateline of 500 is the newest. Mail 2's receivePackFlag does not
            // move it ahead of 4.
            Assert.Equal(new long[] { 4, 2, 3, 1 }, proxy.mailList.ConvertAll(m => m.id).ToArray());

            // The update is matched by id and copies readFlag and content. The expected title is
            // "" rather than "ignored", so the update's title is not taken.
            proxy.updateMail(new MailBean { id = 3, readFlag = 1, content = "{\"content\":\"read\"}", title = "ignored" });
            var third = proxy.mailList.Find(m => m.id == 3);
            Assert.Equal(1, third.readFlag);
            Assert.Equal("{\"content\":\"read\"}", third.content);
            Assert.Equal("", third.title);
            // Mail 4 is still unread, so the update changed only its own mail.
            Assert.Equal(0, proxy.mailList.Find(m => m.id == 4).readFlag);

            // A page read with flag 0 replaces the list; the friend requests are a list of their own.
            proxy.ClearMailList();
            // Two friend requests share id 9, and one delete with that id leaves none. This shows
            // that deletion removes every matching request.
            proxy.setFriendMailList(new ArrayList { new MailBean { id = 9, type = 3 }, new MailBean { id = 9, type = 3 } });
            proxy.deleteFriendMail(9);
            Assert.Empty(proxy.mailList);
            Assert.Empty(proxy.getFriendMail());
        }

        [Fact]
        public void FriendsAreKeptByIdFoundByNameAndASearchedPlayerIsKeptApart()
        {
            var proxy = new FriendProxy();
            proxy.setFriends(new ArrayList { new CommonCharInfo { characterId = 7, characterName = "Alpha" } });
            proxy.addFriend(new CommonCharInfo { characterId = 8, characterName = "Bravo" });
            // Adding id 7 again replaces the entry instead of adding a third. The count stays 2,
            // the stored name becomes Alpha2, and the old name no longer finds anything.
            proxy.addFriend(new CommonCharInfo { characterId = 7, characterName = "Alpha2" });
            Assert.Equal(2, proxy.friendsList.Count);
            Assert.Equal("Alpha2", proxy.getFriendByCid(7).characterName);
            Assert.Null(proxy.getFriendByName("Alpha"));

            // addTempUser returns the id of the player it stored. A searched player is kept
            // outside friendsList, so only getTempUserByName finds it.
            Assert.Equal(9, proxy.addTempUser(new ArrayList { new CommonCharInfo { characterId = 9, characterName = "Charlie" } }));
            Assert.Null(proxy.getFriendByName("Charlie"));
            Assert.Equal(9, proxy.getTempUserByName("Charlie").characterId);

            proxy.deleteFriend(8);
            Assert.Null(proxy.getFriendByCid(8));
            Assert.Single(proxy.friendsList);
        }

        [Fact]
        public void AFriendsChatIsReplacedByTheServersHistory()
        {
            var talk = new TalkProxy();
            Assert.Empty(talk.getFriendMessage(5));
            talk.setFriendMessage(5, new ArrayList { new ClientChatMessageBean { sendCharName = "Alpha", content = "a" } });
            // The second history replaces the first instead of being appended, so "a" is gone and
            // "b", "c" keep the server's order.
            talk.setFriendMessage(5, new ArrayList { new ClientChatMessageBean { sendCharName = "hero1", content = "b" },
                new ClientChatMessageBean { sendCharName = "Alpha", content = "c" } });
            Assert.Equal(new[] { "b", "c" }, talk.getFriendMessage(5).ConvertAll(m => m.content).ToArray());
        }

        [Fact]
        public void TheOwnMemberComesFirstThenOnlineMembersByRankAndATeamIsFullAtItsLimit()
        {
            var saved = LobbyManager.Instance.userInfo;
            try
            {
                LobbyManager.Instance.userInfo = new UserInfo { characterId = 10001 };
                var team = new TeamProxy();
                // Only 10001 matches the user set above, so it goes first. The online members
                // (status 1) follow in ascending jobFlag: 3 (jobFlag 2) before 2 (jobFlag 4).
                // Offline member 1 comes last despite having the lowest jobFlag.
                team.InitMemberList(new ArrayList
                {
                    new ClientTeamUserBean { charId = 1, status = 0, jobFlag = 1 },
                    new ClientTeamUserBean { charId = 2, status = 1, jobFlag = 4 },
                    new ClientTeamUserBean { charId = 10001, status = 1, jobFlag = 4 },
                    new ClientTeamUserBean { charId = 3, status = 1, jobFlag = 2 },
                });
                Assert.Equal(new[] { 10001, 3, 2, 1 }, team.teamMemberList.ConvertAll(m => m.charId).ToArray());
            }
            finally
            {
                LobbyManager.Instance.userInfo = saved;
            }

            // A team counts as full once mNumber equals its limit, here 30 of 30.
            Assert.True(new ClientTeamRankBean { mNumber = 30, mNumberLimit = 30 }.IsFull());
            Assert.False(new ClientTeamRankBean { mNumber = 2, mNumberLimit = 30 }.IsFull());
            // 4500 team exp is where rank 0 ends: 4499 still gives 0 and 4500 gives 1.
            Assert.Equal(0, new ClientTeamRankBean { teamExp = 4499 }.getTeamRankByExp());
            Assert.Equal(1, new ClientTeamRankBean { teamExp = 4500 }.getTeamRankByExp());
        }
    }
}
