/*
 * Tracks the local player's race room: its member list, creator, capacity, status, a ban timer and
 * two per-character tables. createRaceRoom fills the state from a server room and user list, and
 * clears both tables. addUser, raceUserLeave and refreshRaceUserStatus then keep the list in step.
 * leaveRaceRoom empties everything, and setting creatorId back to 0 makes isInRaceTeam and
 * isMatching false.
 */
using System;
using System.Collections;

namespace SSJJ.Model
{
	public class MatchProxy
	{
		public const int STATUS_WAIT = 0;
		public const int STATUS_IN_RACE = 1;
		public const int STATUS_IN_GAME = 2;
        public ArrayList users = new ArrayList();  
		public bool Disable;              

		public int creatorId; 
		public int capacity; 
		public int banTimer;  
		public int status;
		public bool isReady;

		public Hashtable zhanjiProp = new Hashtable();
		public Hashtable raceProp = new Hashtable();

		public void createRaceRoom(ClientRaceRoom _clientRaceRoom, ArrayList user)
		{
			// The caller's ArrayList is kept by reference, not copied, so later Add, RemoveAt and
			// Clear calls here also change that list.
			users = user;
			creatorId = _clientRaceRoom.creatorId;
			capacity = _clientRaceRoom.capacity;
			status = _clientRaceRoom.status;
			// Disable is true only while the room is in STATUS_WAIT.
			if(status == STATUS_WAIT)
			{
				Disable = true;
			}
			else
			{
				Disable = false;
			}
			raceProp.Clear();
			zhanjiProp.Clear();
		}

		public void leaveRaceRoom(int bTimer)
		{
			users.Clear();
			creatorId = 0;
			isReady = false;
			banTimer = bTimer;
			raceProp.Clear();
			zhanjiProp.Clear();
		}

		public void addUser(LoginRaceUser user)
		{
			users.Add(user);
		}

		public void raceUserLeave(int charId,int createId)
		{
			creatorId = createId;
			int i = 0;
			for(;i < users.Count ; i ++)
			{
				if((users[i] as LoginRaceUser).cId == charId)
					break;
			}
			if(i < users.Count)
				users.RemoveAt(i);

			// The entries are set to null rather than removed, so the character id stays as a key
			// in both tables.
			raceProp[charId] = null;
			zhanjiProp[charId] = null;
		}

		public void refreshRaceUserStatus(int charId,bool isReady)
		{
			for(int i = 0; i < users.Count; i++)
			{
				if((users[i] as LoginRaceUser).cId == charId)
				{
					(users[i] as LoginRaceUser).isReady = isReady;
					return;
				}
			}
		}

		public bool bFindInTeam(int cid)
		{
			for(int i = 0; i < users.Count; i ++)
			{
				if((users[i] as LoginRaceUser).cId == cid)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Mutates the passed object. Any zero in killNum, deadNum, runNum or battleEndNum is
		/// raised to 1 before the object is stored under its cId. For example, killNum 0 and
		/// deadNum 4 are stored as 1 and 4. A null argument is ignored.
		/// </summary>
		public void addRacePop(ClientRaceUserOverviewInfo data)
		{
			if(data != null)
			{
				if(data.killNum == 0)
				{
					data.killNum = 1;
				}
				
				if(data.deadNum == 0)
				{
					data.deadNum = 1;
				}
				if(data.runNum == 0)
				{
					data.runNum = 1;
				}
				if(data.battleEndNum == 0)
				{
					data.battleEndNum = 1;
				}
				raceProp[data.cId] = data;
			}
		}

		/// <summary>
		/// Expects a flat list of pairs: [cid, score, cid, score, ...]. Each score goes into
		/// zhanjiProp under the cid. If that cid is a room member, the score is also copied into
		/// the member's rankBean.rankScore.
		/// </summary>
		public void updateZhanJi(ArrayList data)
		{
			for(int i = 0 ; i < data.Count ; i += 2)
			{
				zhanjiProp[data[i]] = data[i+1];
				if(getUser((int)data[i]) != null)
					getUser((int)data[i]).rankBean.rankScore = (int)data[i+1];
			}
		}

		public LoginRaceUser getUser(int cid)
		{
			foreach(LoginRaceUser i in users)
			{
				if(i.cId == cid)
					return i;
			}
			return null;
		}

		public bool isInRaceTeam()
		{
			return creatorId > 0;
		}

		public bool isMatching()
		{
			return creatorId > 0 && status == STATUS_IN_RACE;
		}
	}
}
