/*
 * Holds one mail's fields and three ways to order mails. checkSort and compareTo put unread before
 * read, then unclaimed before claimed attachments, then the newer dateline first. checkSort
 * answers as a bool whether this mail goes first.
 */
using System;
namespace SSJJ.Model
{
public class MailBean : IComparable{
		public bool isDirty=false;
		public long id=0;
		public int charId=0;
		public int fromCharId=0;
		public String fromer="";
		public int type=0;//邮件类型,1为点对点邮件,2为系统公告,3为好友邮件
		public String title="";
		public String content="";
		public int readFlag=0;//阅读状态,0为未读,1为已读
		public long dateline=0;
		public int mailPackId=0;//邮件打包号。可靠策略发送失败需要重发邮件包时，可以定义一个邮件打包号，当接收方收到相同ID的打包邮件后，可直接忽略
		public int receivePackFlag=0;//领取状态，0为未领取，1为已领取
		public String giftContent="";

		/**
		 * 用来按读取状态排序
		 */
		public bool checkSort(MailBean otherMailBean){
			if(readFlag<otherMailBean.readFlag)
				return true;
			else 
			if(readFlag==otherMailBean.readFlag){ //再按领取状态
			   if(receivePackFlag<otherMailBean.receivePackFlag)
			      return true;
			   else 
			   if(receivePackFlag==otherMailBean.receivePackFlag){
				       if(dateline>otherMailBean.dateline)
					     return true;
				       else 
					     return false;
				 } else return false;
            } else 
			   return false;
    }

	public int compareTo(MailBean o) {		
		if(readFlag<o.readFlag)
				return -1;
			else if(readFlag==o.readFlag){ //再按领取状态
			   if(receivePackFlag<o.receivePackFlag)
			      return -1;
			   else 
			   if(receivePackFlag==o.receivePackFlag){
						if(dateline>o.dateline)
					 	 return -1;
						else 
						 return 1;
				} else return 1;
            } else 
			   return 1;
    }

	/// <summary>
	/// This is the order List.Sort uses. It compares readFlag, then puts the larger dateline first,
	/// and ignores receivePackFlag. For example, two unread mails dated 200 and 100 give -1 for the
	/// 200 one, so it sorts ahead.
	/// </summary>
	public int CompareTo(object obj)
	{
		MailBean obj2 = (MailBean) obj;
		if(readFlag<obj2.readFlag)
			return -1;
		else if(readFlag==obj2.readFlag){
			if(dateline>obj2.dateline)
				return -1;
			else 
				return 1;
		} else 
			return 1;
	}
	}
}
