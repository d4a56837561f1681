/*
 * Calls the room server's static room functions directly, through the gs extern alias, and asserts
 * on their return codes and on room state. Each test builds a room with NewRoom and ends by having
 * its users leave, because a left-empty room is no longer found by Find.
 */
extern alias gs;
using System.Collections;
using System.Collections.Generic;
using Xunit;
using StandInRooms = gs::GameServer.Rooms;

namespace Tests.Rooms
{
    /// <summary>The stand-in room server's rules the room jobs rest on: who may join a room, the search by a room's
    /// number, and the result of a room's battle.</summary>
    public class RoomRulesTests
    {
        static StandInRooms.Room NewRoom(int limit, string password = "")
        {
            // raceType 12 and sceneId 45 are what the List check matches on, and gameLimitNumber
            // caps the seats.
            var info = new Hashtable { { "roomName", "test" }, { "raceType", 12 }, { "sceneId", 45 }, { "gameLimitNumber", limit }, { "password", password } };
            // The room goes in channel 1, with the owner as creator.
            return StandInRooms.Create(1, info, new StandInRooms.User { Id = 100000000L + 777, Name = "owner" });
        }

        [Fact]
        public void AFullRoomOrAWrongPasswordRefusesTheJoin_AFreeSeatTakesThePlayerOnTheSmallerTeam()
        {
            var room = NewRoom(2, "abc");
            // Wrong password gives -4, and the room is left unchanged.
            Assert.Equal(-4, StandInRooms.Join(room, "xyz", new StandInRooms.User { Id = 100000000L + 778, Name = "b" }));
            Assert.Equal(0, StandInRooms.Join(room, "abc", new StandInRooms.User { Id = 100000000L + 778, Name = "b" }));
            // The owner is on team 1, so the second player goes to team 2, the smaller team.
            Assert.Equal(new[] { 1, 2 }, room.Users.ConvertAll(u => u.Team).ToArray());
            // With limit 2 both seats are taken, so a third join gives -2.
            Assert.Equal(-2, StandInRooms.Join(room, "abc", new StandInRooms.User { Id = 100000000L + 779, Name = "c" }));
            Assert.Equal(-5, StandInRooms.Join(null, "", new StandInRooms.User { Id = 100000000L + 779, Name = "c" }));
            // the creator leaving hands the room to the next player; the last one leaving ends it
            StandInRooms.Leave(room, 100000000L + 777);
            Assert.Equal(100000000L + 778, room.CreatorId);
            StandInRooms.Leave(room, 100000000L + 778);
            Assert.Null(StandInRooms.Find(room.Id));
        }

        [Fact]
        public void ARoomIsFoundByItsChannelAndNumber_ANumberNoRoomHasFindsNone()
        {
            var room = NewRoom(4);
            // The channel is the room id divided by ChannelShift, here 1.
            Assert.Equal(1, (int)(room.Id / StandInRooms.ChannelShift));
            Assert.Same(room, StandInRooms.FindByDisplayId(1, room.DisplayId));
            Assert.Null(StandInRooms.FindByDisplayId(2, room.DisplayId));
            Assert.Null(StandInRooms.FindByDisplayId(1, 999999));
            // The second argument 12 matches the room's raceType, while 6 does not.
            Assert.Contains(room, StandInRooms.List(0, 12, 0));
            Assert.DoesNotContain(room, StandInRooms.List(0, 6, 0));
            StandInRooms.Leave(room, room.CreatorId);
        }

        [Fact]
        public void TheBattlesResult_TeamsScoreTheirKills_TheHigherWins_AnEvenScoreIsADraw()
        {
            var room = NewRoom(4);
            StandInRooms.Join(room, "", new StandInRooms.User { Id = 100000000L + 780, Name = "red" });
            // Each user maps to an array whose first value counts as kills: team 1 scores 3 and
            // team 2 scores 1, so team 1 wins.
            var report = StandInRooms.Report(room, 5000, new Dictionary<long, int[]> { { 100000000L + 777, new[] { 3, 1 } }, { 100000000L + 780, new[] { 1, 3 } } });
            Assert.Equal(3, report.team1Score);
            Assert.Equal(1, report.team2Score);
            Assert.Equal(1, report.winTeam);
            Assert.Equal(2, report.userReportList.Count);
            // With no entries both scores are 0, so winTeam is 0, a draw.
            Assert.Equal(0, StandInRooms.Report(room, 5000, new Dictionary<long, int[]>()).winTeam);
            StandInRooms.Leave(room, 100000000L + 780);
            StandInRooms.Leave(room, 100000000L + 777);
        }
    }
}
