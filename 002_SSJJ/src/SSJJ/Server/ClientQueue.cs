/*
 * Keeps a thread-safe list of clients and gives each added client the next connection ID, counting
 * up from 1. Lookups search a copied array, so other threads can add or remove clients during a
 * search.
 */
using System;
using System.Collections.Generic;

namespace SSJJ.Server
{
	public class ClientQueue
	{
		#region Public Properties
		public int ClientCount
		{
			get { return clients.Count; }
		}
		
		/// <summary>
		/// Each read copies the list into a new array under the lock, so callers get a snapshot
		/// that later changes do not affect.
		/// </summary>
		public BaseClient[] Clients
		{
			get
			{
				BaseClient[] clientList;
				lock (lockObject)
				{
					clientList = new BaseClient[clients.Count];
					clients.CopyTo(clientList, 0);
				}
				
				return clientList;
			}
		}
		
		private IList<BaseClient> clients = new List<BaseClient>();
		#endregion	
		
		#region Private Fields
		/// <summary>
		/// The next ID to hand out; it starts at 1 and only increases.
		/// </summary>
		private int connectionID = 1;
		#endregion
		
		#region Public Methods
		public void RemoveClient(BaseClient client)
		{
			lock (lockObject)
			{
				clients.Remove(client);
			}
		}
		
		public void Clear()
		{
			lock (lockObject)
			{
				clients.Clear();
			}
		}
		
		public void AddClient(BaseClient client)
		{
			// The ID is assigned under the lock, so concurrent AddClient calls get distinct IDs.
			// IDs are never reused after removal.
			lock (lockObject)
			{
				client.ConnectionID = connectionID++;
				clients.Add(client);
			}
		}
		
		/// <summary>
		/// A linear search over a snapshot that returns the first match or null. For example, after
		/// three adds (IDs 1, 2, 3) and removal of the second client, looking up 2 returns null.
		/// </summary>
		public BaseClient GetClientByConnectionID(int connectionID)
		{
			BaseClient[] clientList = Clients;
			
			foreach (BaseClient queueClient in clientList)
			{
				if (queueClient.ConnectionID == connectionID)
					return queueClient;
			}
			
			return null;
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Guards both the clients list and the connectionID counter.
		/// </summary>
		private object lockObject = new object();
		#endregion
	}
}
