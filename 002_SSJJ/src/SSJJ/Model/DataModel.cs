/*
 * Holds chat data for a two-person conversation. ClientChatMessageBean is one message, carrying a
 * JSON content payload and a timestamp kept as a numeric string. ChatMessageBean tracks the two
 * participants by character id, keeps a separate unread counter for each, and sets dirty flags
 * that mark which values have changed.
 */
using System.Collections.Generic;

namespace SSJJ.Model
{
    public class ClientChatMessageBean
    {
        public string sendCharName = "";
        public string content = "";
        public string dateline = "";

        /// <summary>
        /// Parses content as JSON and returns the text field of the first element of its arr array;
        /// for example {"arr":[{"text":"hi"}]} yields hi.
        /// </summary>
        public string getContent()
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(this.content);
            LitJson.JsonData itemJd = jd["arr"][0];
            return itemJd["text"].ToString();
        }

        /// <summary>
        /// Returns true only when this message's dateline is strictly later, so equal timestamps
        /// give false. Both datelines must parse as long, so the empty-string default makes
        /// long.Parse throw.
        /// </summary>
        public bool CompareTo(ClientChatMessageBean obj)
        {
            if (long.Parse(this.dateline) > long.Parse(obj.dateline)) return true;
            else return false;
        }
    }

    public class ChatMessageBean
    {
        public bool isDirty = false;
        public int id = 0;
        public string charIds = "";
        public int smallCid = 0;
        public int bigCid = 0;
        public int sNotReadChatNum = 0;
        public int bNotReadChatNum = 0;
        public bool isDirtySNotReadChatNum = false;
        public bool isDirtyBNotReadChatNum = false;

        public List<ClientChatMessageBean> clientChatMessageBeanVec = new List<ClientChatMessageBean>();

        /// <summary>
        /// Adds num to the counter of whichever participant charId matches. The cap is tested
        /// before adding, so a count just under the cap takes the whole num. A charId that matches
        /// neither participant leaves both counters alone but still sets isDirty.
        /// </summary>
        public void updateNotReadChatNum(int charId, int num)
        {
            if (charId == this.smallCid)
            {
                if (this.sNotReadChatNum < Constant.MAX_NOT_READ_CHAT_NUM)
                {
                    this.sNotReadChatNum += num;
                    this.isDirtySNotReadChatNum = true;
                }
            }
            else if (charId == this.bigCid)
            {
                if (this.bNotReadChatNum < Constant.MAX_NOT_READ_CHAT_NUM)
                {
                    this.bNotReadChatNum += num;
                    this.isDirtyBNotReadChatNum = true;
                }
            }

            this.isDirty = true;
        }

        public void resetNotReadChatNum(int charId)
        {
            if (charId == this.smallCid)
            {
                this.sNotReadChatNum = 0;
				this.isDirtySNotReadChatNum = true;
            }
            else if (charId == this.bigCid)
            {
                this.bNotReadChatNum = 0;
				this.isDirtyBNotReadChatNum = true;
            }

			this.isDirty = true;
        }

        /// <summary>
        /// Any charId other than smallCid, including one that matches neither participant, reads
        /// the bigCid counter.
        /// </summary>
        public int getNotReadChatNum(int charId)
        {
            if (charId == this.smallCid)
            {
                return this.sNotReadChatNum;
            }
            else
            {
                return this.bNotReadChatNum;
            }
        }
    }
    
}
