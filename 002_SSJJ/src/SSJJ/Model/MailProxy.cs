/*
 * Keeps the client's main mail list, which a bulk load sorts through MailBean.CompareTo, and a
 * private friend-mail list that getFriendMail hands out by reference. Incoming items are cast with
 * as, so a non-MailBean enters as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Loader;
namespace SSJJ.Model
{
public class MailProxy{
		public List<MailBean> mailList = new List<MailBean>();
		private List<MailBean> friendList = new List<MailBean>();

		public List<MailBean> getFriendMail(){
			return this.friendList;
		}

		/// <summary>
		/// Copies read state and content onto the first mail with the same id. A non-MailBean
		/// argument throws once the list is non-empty.
		/// </summary>
		public void updateMail(Object mail){
			MailBean mb = mail as MailBean;
			foreach(MailBean m in mailList){
				if(mb.id==m.id){
					m.readFlag=mb.readFlag;
					m.content=mb.content;
					break;
				}
			}
		}

		/// <summary>
		/// Appends rather than replaces, so call ClearMailList first to reload.
		/// </summary>
		public void setMailList(ArrayList para) {
			for(int i=0;i<para.Count ; i++)
			{
				MailBean mail=para[i] as MailBean;
				this.mailList.Add(mail);
			}
			mailList.Sort();
		}

		public void ClearMailList()
		{
			mailList.Clear();
		}

		public void setFriendMailList(ArrayList para){
			this.friendList.RemoveRange(0,friendList.Count);
			for(int i=0;i<para.Count ; i++)
			{
				MailBean mail=para[i] as MailBean;
				this.friendList.Add(mail);
			}
		}

		public void deleteFriendMail(long id) {
			List<MailBean> tempList = new List<MailBean>();
			// Collects matches first and removes them afterwards, so the list never changes while
			// it is being walked. Every mail with that id is removed.
			for(int i=0;i<this.friendList.Count ; i++)
			{
				if(this.friendList[i].id == id)
				{
					tempList.Add(this.friendList[i]);
				}
			}

			for(int i=0;i<tempList.Count ; i++)
			{

				this.friendList.Remove(tempList[i]);
			}
			
		}
		
		public void addMail(Object mail)
		{
			MailBean mb = mail as MailBean;
			mailList.Add(mb);
		}
		
		public void addFriendMail(Object mail)
		{
			MailBean mb = mail as MailBean;
			this.friendList.Add(mb);
			SSJJ.Manager.EventManager.Instance.RaiseEvent("updateFriendMail", null, null, true);
		}

	}
}
