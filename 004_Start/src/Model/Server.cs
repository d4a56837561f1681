/*
 * Maps one server JSON object onto string fields, where every key is optional and a missing key
 * gives null instead of an exception.
 */
using LitJson;

namespace Start.Model
{
	public class Server
	{
		public string SID;
		public string Name;
		public string Status;
		public string Message;
		public string OtherSid;
		public string Address;
		public bool IsRecommand;
		public bool IsDefault;
		public string Tag;
		public Server(JsonData jData)
		{
			this.SID = jData.Keys.Contains("sid") ? jData["sid"].ToString() : null;
			this.Name = jData.Keys.Contains("name") ? jData["name"].ToString() : null;
			this.Status = jData.Keys.Contains("status") ? jData["status"].ToString() : null;
			this.Message = jData.Keys.Contains("message") ? jData["message"].ToString() : null;
			this.OtherSid = jData.Keys.Contains("othersid") ? jData["othersid"].ToString() : null;
			this.Address = jData.Keys.Contains("address") ? jData["address"].ToString() : null;
			// A flag is true only when its key is present and its text is exactly "1". Any other
			// value, or a missing key, gives false.
			this.IsRecommand = jData.Keys.Contains("is_recommand") && jData["is_recommand"].ToString() == "1" ? true : false;
			this.IsDefault = jData.Keys.Contains("is_default") && jData["is_default"].ToString() == "1" ? true : false;
			this.Tag = jData.Keys.Contains("tag") ? jData["tag"].ToString() : null;
		}
	}
}
