/*
 * One lucky-rank record: ids, type and subtype, server, character, template id, source and
 * dateline.
 */
namespace SSJJ.Model
{
	public class Thrift_LuckyRankInfoBean
	{
		public int id;

		public int type;

		public int subtype;

		public int serverId;

		public int charId;

		public string charName;

		public int tid;

		public string source;

		public long dateline;
	}
}
