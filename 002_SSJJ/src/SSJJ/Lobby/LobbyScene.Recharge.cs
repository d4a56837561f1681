/*
 * Requests a payment order from the WD server and hands it to the current channel's payment SDK.
 * Both coroutines build a Hashtable of order fields and derive a sign from it with
 * MathUtility.stringToMd5. They then write the order values and that sign into a query string and
 * POST the device summary JSON. When the JSON reply has code 0, they read pid and any
 * channel-specific fields, build a payload whose shape depends on the runtime type of
 * ChannelManager.CurrentChannel, and call its Pay method; any other outcome shows an error.
 * RechargeCheckWD targets a caller-chosen endpoint and carries an order_id, while RechargeBtnClick
 * always targets pay.php and takes the platform value from the configured channel name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Loader.Model;
using LitJson;
using Loader;
using SSJJ.Data;
using DG.Tweening;
using SSJJ.Login;
using SSJJ.Channel;
using System;
using SSJJ.Utility;
using SSJJ;
using System.Text;

namespace SSJJ.Lobby
{
	public partial class LobbyScene : MonoBehaviour
	{
		/// <summary>
		/// Coroutine that asks the endpoint named by payStr under /wd/ for a pay id tied to an
		/// existing order_id, then starts the channel payment; product_id is used only in the
		/// Channel_Apple payload.
		/// </summary>
		IEnumerator RechargeCheckWD(string typeStr, int amount, string product, int quantity, string order_id, string payStr, string product_id)
		{
			// The platform value is fixed at "1" here, both in the signed table and in the URL,
			// whereas RechargeBtnClick derives it from the Platform enum.
			string che = "1";
			Debug.Log("RechargeBtnClick Button==");
			// req is only the input to the sign; only the resulting sign leaves the method, and
			// the query string below is assembled separately by hand.
			var req = new Hashtable();
			req.Add("account", ChannelManager.CurrentChannel.PlatformAccount);
			req.Add("amount", amount);
			req.Add("channel", ChannelManager.CurrentChannel.ChannelID);
			req.Add("platform", che); ;
			req.Add("paytype", typeStr);//1：ali支付宝，2：微信，3：银联
			req.Add("server", LoginManager.ServerID);
			req.Add("product", product);
			req.Add("quantity", quantity.ToString());
			req.Add("order_id", order_id);
			string urlSign = SSJJ.Utility.MathUtility.stringToMd5(req);
			var url = "http://" + ConfigManager.ConfigFile.WDServer + "/wd/" + payStr;
			url += "?account=" + ChannelManager.CurrentChannel.PlatformAccount;
			url += "&amount=" + amount.ToString();
			url += "&channel=" + ConfigManager.ConfigFile.ChannelID;
			url += "&platform=" + che;
			url += "&paytype=" + typeStr;
			url += "&server=" + LoginManager.ServerID;
			url += "&product=" + product;
			url += "&quantity=" + quantity.ToString();
			url += "&order_id=" + order_id;
			url += "&sign=" + urlSign;
			Debug.Log("update recharge url :== " + url);
			// Passing a byte[] body makes WWW send a POST; the body is the UTF-8 device summary
			// JSON, while every order field travels in the query string.
			WWW www = new WWW(url, Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson));
			// Suspends the coroutine until the request finishes, so everything below runs in a
			// later frame.
			yield return www;
			// A transport error shows the user-facing message (order number could not be obtained,
			// contact the administrator), logs the URL with the error, and makes no payment call.
			if (!string.IsNullOrEmpty(www.error))
			{
				ShowError("获取订单号失败，请联系管理员!");
				Debug.LogError("error while check update : " + url + " : " + www.error);
			}
			else
			{
				Debug.Log("update check response : " + www.text);
				// A body that is not valid JSON makes JsonMapper.ToObject throw, which ends the
				// coroutine without showing an error.
				var data = JsonMapper.ToObject(www.text.ToString());
				// A reply without code counts as -1, so only an explicit code 0 goes on to
				// payment.
				var code = data.Keys.Contains("code") ? (int)data["code"] : -1;
				if (code == 0)
				{
					// pid is the server's order number; if it is absent it stays null, and the
					// string concatenations below render that as empty text.
					var pid = data.Keys.Contains("pid") ? data["pid"].ToString() : null;
					Debug.Log("pid==" + pid);
					{
						var dataStr = "";
						// The display name is ten times the amount followed by localized string
						// 646; amount 6 gives "60" followed by that string.
						var product_name = (amount * 10).ToString() + LanguageManager.GetString(646);
						// Default payload for any channel not matched below; Galvorio, Lenovo,
						// Xiaomi, Vivo and Meizu rebuild these same three fields and add their own
						// extra keys.
						dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\" }";

						// Only one branch of this else-if chain runs; each branch reads its extra
						// fields from the reply and falls back to an empty string when a key is
						// missing.
						if (ChannelManager.CurrentChannel is Channel_Galvorio)
						{
							var key = data.Keys.Contains("key") ? data["key"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"key\":\"" + key + "\" }";
						}
						else if (ChannelManager.CurrentChannel is Channel_Lenovo)
						{
							var key = data.Keys.Contains("key") ? data["key"].ToString() : "";
							var product_code = data.Keys.Contains("product") ? data["product"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"key\":\"" + key + "\",\"product_code\":\"" + product_code + "\" }";
						}
						else if (ChannelManager.CurrentChannel is Channel_Xiaomi)
						{
							var product_code = data.Keys.Contains("product") ? data["product"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"product_code\":\"" + product_code + "\" }";

						}
						else if (ChannelManager.CurrentChannel is Channel_leshi)
						{

							// leshi, coolpad and 360 build their payload with LitJson's JsonData,
							// which keeps price as a number; here product is sent under
							// product_id.
							JsonData json = new JsonData();
							json["price"] = amount;
							json["pay_no"] = pid;
							json["name"] = product_name;
							json["product_id"] = product;
							dataStr = json.ToJson();
						}
						else if (ChannelManager.CurrentChannel is Channel_jl)
						{
							// The jl payload drops price and name and carries only pay_no,
							// submit_time and apiKey from the reply.
							var apiKey = data.Keys.Contains("apiKey") ? data["apiKey"].ToString() : "";
							var submit_time = data.Keys.Contains("submit_time") ? data["submit_time"].ToString() : "";
							dataStr = "{ \"pay_no\":" + pid + ",\"submit_time\":\"" + submit_time + "\",\"apiKey\":\"" + apiKey + "\"}";
						}
						else if (ChannelManager.CurrentChannel is Channel_coolpad)
						{
							var transid = data.Keys.Contains("transid") ? data["transid"].ToString() : "";
							var openid = data.Keys.Contains("openid") ? data["openid"].ToString() : "";
							var refrestoken = data.Keys.Contains("refrestoken") ? data["refrestoken"].ToString() : "";
							var expiresIn = data.Keys.Contains("expiresIn") ? data["expiresIn"].ToString() : "";
							// authToken comes from the channel's own PlatformAccessTofken rather
							// than from the reply; the other values are copied from the reply,
							// with product as chargePoint and pid as orderNumber.
							var authToken = ChannelManager.CurrentChannel.PlatformAccessTofken;
							JsonData json = new JsonData();
							json["transid"] = transid;
							json["openid"] = openid;
							json["authToken"] = authToken;
							json["refrestoken"] = refrestoken;
							json["expiresIn"] = expiresIn;
							json["price"] = amount;

							json["chargePoint"] = product;
							json["productName"] = product_name;
							json["orderNumber"] = pid;
							dataStr = json.ToJson();
							Debug.Log("coolpad-方法1-dataStr==" + dataStr);
						}
						// Vivo, 360 and Meizu are tested with separate if statements, so for a
						// channel of these types the payload built here replaces whatever the
						// chain above produced.
						if (ChannelManager.CurrentChannel is Channel_Vivo)
						{
							var respCode = data.Keys.Contains("respCode") ? data["respCode"].ToString() : "";
							var orderNumber = data.Keys.Contains("orderNumber") ? data["orderNumber"].ToString() : "";
							var accessKey = data.Keys.Contains("accessKey") ? data["accessKey"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"orderNumber\":\"" + orderNumber + "\",\"accessKey\":\"" + accessKey + "\" }";
						}
						// 360 uses its own field names: amount as MoneyAmount, pid as AppOderID
						// and the reply's account_id as QihooUserID, plus the channel's
						// GameServerID and the server name stored in user data under
						// ServerName_text.
						if (ChannelManager.CurrentChannel is Channel_360)
						{
							var account_id = data.Keys.Contains("account_id") ? data["account_id"].ToString() : "";
							var user_id = data.Keys.Contains("user_id") ? data["user_id"].ToString() : "";
							var nick = data.Keys.Contains("nick") ? data["nick"].ToString() : "";
							JsonData json = new JsonData();
							json["ProductName"] = product_name;
							json["MoneyAmount"] = amount;
							json["AppOderID"] = pid;
							json["ProductCount"] = quantity;
							json["QihooUserID"] = account_id;
							json["ProductID"] = product;
							json["AppUserName"] = nick;
							json["AppUserID"] = user_id;
							json["ServerID"] = ChannelManager.CurrentChannel.GameServerID;
							json["ServerName"] = UserDataManager.GetUserData("ServerName_text");
							dataStr = json.ToJson();
						}
						// The Meizu payload is the default three fields plus the reply's sign.
						if (ChannelManager.CurrentChannel is Channel_Meizu)
						{
							//meizu
							var transid = data.Keys.Contains("orderId") ? data["orderId"].ToString() : "";
							var sign = data.Keys.Contains("sign") ? data["sign"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"sign\":\"" + sign + "\" }";
						}
						Debug.Log("dataStr==" + dataStr);
						// This dispatch decides what reaches Pay; for Melrenia, Google and Apple
						// the dataStr built above is not the value sent.
						if (ChannelManager.CurrentChannel is Channel_Melrenia || ChannelManager.CurrentChannel is Channel_Melrenia_UC)
						{
							Debug.Log("dataStr==" + dataStr + "typeStr==" + typeStr);
							// typeStr selects the method name passed with Pay; a typeStr other
							// than "1", "2" or "3" results in no Pay call at all.
							if (typeStr == "1")
							{
								Debug.Log("dataStr==PayAlipay==pid" + pid);
								ChannelManager.CurrentChannel.Pay(pid, "PayAlipay");
							}
							else if (typeStr == "2")
							{
								// The WeChat order parameters come from the reply, each empty if
								// missing, and are packed into a flat JSON string of seven quoted
								// values.
								var appid = data.Keys.Contains("appid") ? data["appid"].ToString() : "";
								var partnerid = data.Keys.Contains("partnerid") ? data["partnerid"].ToString() : "";
								var prepayid = data.Keys.Contains("prepayid") ? data["prepayid"].ToString() : "";
								var timestamp = data.Keys.Contains("timestamp") ? data["timestamp"].ToString() : "";
								var noncestr = data.Keys.Contains("noncestr") ? data["noncestr"].ToString() : "";
								var package = data.Keys.Contains("package") ? data["package"].ToString() : "";
								var sign = data.Keys.Contains("sign") ? data["sign"].ToString() : "";
								dataStr = "{ \"appid\":\"" + appid
									 + "\",\"partnerid\":\"" + partnerid
									 + "\",\"prepayid\":\"" + prepayid
									 + "\",\"timestamp\":\"" + timestamp
									 + "\",\"noncestr\":\"" + noncestr
									 + "\",\"package\":\"" + package
									 + "\",\"sign\":\"" + sign + "\" }";
								Debug.Log("dataStr==away==" + dataStr);
								ChannelManager.CurrentChannel.Pay(dataStr, "PayWechat");
							}
							else if (typeStr == "3")
							{
								ChannelManager.CurrentChannel.Pay(pid, "PayUnionPay");
							}
						}
						else if (ChannelManager.CurrentChannel is Channel_Google)
						{
							// Google receives only the bare pid.
							ChannelManager.CurrentChannel.Pay(pid);
						}
						else if (ChannelManager.CurrentChannel is Channel_Apple)
						{
							// Apple receives the product_id argument together with pid as
							// transaction_id.
							dataStr = "{ \"product_id\":\"" + product_id + "\",\"transaction_id\":\"" + pid + "\" }";
							Debug.Log("Channel_Apple==dataStr==" + dataStr);
							ChannelManager.CurrentChannel.Pay(dataStr);
						}
						else {
							// Every other channel receives dataStr as the branches above left it,
							// which is the default three-field payload when no branch matched.
							ChannelManager.CurrentChannel.Pay(dataStr);
						}
					}
				}
				else
				{
					ShowError("获取订单号失败，请联系管理员!");
				}
			}
		}
		/// <summary>
		/// Same order flow as RechargeCheckWD, but against the fixed pay.php endpoint, with neither
		/// order_id nor server in the query; the Apple product id is looked up from product through
		/// PayManager instead of being passed in.
		/// </summary>
		IEnumerator RechargeBtnClick(int clickId, string typeStr, int amount, string product, int quantity, string cho)
		{
			Platform che;
			string url;
			// If the configured channel name does not parse as a Platform, TryParse leaves che at
			// the enum's default, so platform is sent as "0".
			var a = Enum.TryParse(ConfigManager.ConfigFile.Channel, out che);
			// The product id later handed to Apple comes from this lookup by product.
			var p = Data.PayManager.GetProduceById(product);
			var p_id = p.product_id;//用于Apple确认订单
			var req = new Hashtable();
			req.Add("account", ChannelManager.CurrentChannel.PlatformAccount);
			req.Add("amount", amount);
			req.Add("channel", ChannelManager.CurrentChannel.ChannelID);
			req.Add("platform", ((int)che).ToString()); ;
			req.Add("paytype", typeStr);//1：ali支付宝，2：微信，3：银联
			req.Add("server", LoginManager.ServerID);
			req.Add("product", product);
			req.Add("quantity", quantity.ToString());
			// The signed fields here are account, amount, channel, platform, paytype, server,
			// product and quantity; this flow has no order_id.
			string cc2 = SSJJ.Utility.MathUtility.stringToMd5(req);
			Debug.Log("RechargeBtnClick Button==");
			// The endpoint is always pay.php, and sign is appended before paytype, so the
			// parameter order differs from RechargeCheckWD.
			url = "http://" + ConfigManager.ConfigFile.WDServer + "/wd/pay.php";

			url += "?account=" + ChannelManager.CurrentChannel.PlatformAccount;
			url += "&amount=" + amount.ToString();
			url += "&channel=" + ConfigManager.ConfigFile.ChannelID;
			url += "&platform=" + ((int)che).ToString();
			url += "&product=" + product;
			url += "&quantity=" + quantity.ToString();
			url += "&sign=" + cc2;
			url += "&paytype=" + typeStr;

			Debug.Log("update recharge url :== " + url);

			WWW www = new WWW(url, Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson));

			yield return www;
			// check for errors
			if (!string.IsNullOrEmpty(www.error))
			{
				ShowError("获取订单号失败，请联系管理员!");
				Debug.LogError("error while check update : " + url + " : " + www.error);
			}
			else
			{
				Debug.Log("update check response : " + www.text);
				var data = JsonMapper.ToObject(www.text.ToString());
				// From here the reply handling and per-channel payload building repeat
				// RechargeCheckWD step for step; a change to one copy does not carry over to the
				// other.
				var code = data.Keys.Contains("code") ? (int)data["code"] : -1;
				if (code == 0)
				{
					var pid = data.Keys.Contains("pid") ? data["pid"].ToString() : null;
					Debug.Log("pid==" + pid);
					{
						var dataStr = "";
						var product_name = (amount * 10).ToString() + LanguageManager.GetString(646);
						dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\" }";

						if (ChannelManager.CurrentChannel is Channel_Galvorio)
						{
							var key = data.Keys.Contains("key") ? data["key"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"key\":\"" + key + "\" }";
						}
						else if (ChannelManager.CurrentChannel is Channel_Lenovo)
						{
							var key = data.Keys.Contains("key") ? data["key"].ToString() : "";
							var product_code = data.Keys.Contains("product") ? data["product"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"key\":\"" + key + "\",\"product_code\":\"" + product_code + "\" }";
						}
						else if (ChannelManager.CurrentChannel is Channel_Xiaomi)
						{
							var product_code = data.Keys.Contains("product") ? data["product"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"product_code\":\"" + product_code + "\" }";

						}
						else if (ChannelManager.CurrentChannel is Channel_leshi)
						{

							JsonData json = new JsonData();
							json["price"] = amount;
							json["pay_no"] = pid;
							json["name"] = product_name;
							json["product_id"] = product;
							dataStr = json.ToJson();
						}
						else if (ChannelManager.CurrentChannel is Channel_jl)
						{
							var apiKey = data.Keys.Contains("apiKey") ? data["apiKey"].ToString() : "";
							var submit_time = data.Keys.Contains("submit_time") ? data["submit_time"].ToString() : "";
							dataStr = "{ \"pay_no\":" + pid + ",\"submit_time\":\"" + submit_time + "\",\"apiKey\":\"" + apiKey + "\"}";
						}
						else if (ChannelManager.CurrentChannel is Channel_coolpad)
						{
							var transid = data.Keys.Contains("transid") ? data["transid"].ToString() : "";
							var openid = data.Keys.Contains("openid") ? data["openid"].ToString() : "";
							var refrestoken = data.Keys.Contains("refrestoken") ? data["refrestoken"].ToString() : "";
							var expiresIn = data.Keys.Contains("expiresIn") ? data["expiresIn"].ToString() : "";
							var authToken = ChannelManager.CurrentChannel.PlatformAccessTofken;
							JsonData json = new JsonData();
							json["transid"] = transid;
							json["openid"] = openid;
							json["authToken"] = authToken;
							json["refrestoken"] = refrestoken;
							json["expiresIn"] = expiresIn;
							json["price"] = amount;

							json["chargePoint"] = product;
							json["productName"] = product_name;
							json["orderNumber"] = pid;
							dataStr = json.ToJson();
							Debug.Log("coolpad-方法1-dataStr==" + dataStr);
						}
						// As in RechargeCheckWD, these separate if checks for Vivo, 360 and Meizu
						// override the result of the else-if chain above.
						if (ChannelManager.CurrentChannel is Channel_Vivo)
						{
							var respCode = data.Keys.Contains("respCode") ? data["respCode"].ToString() : "";
							var orderNumber = data.Keys.Contains("orderNumber") ? data["orderNumber"].ToString() : "";
							var accessKey = data.Keys.Contains("accessKey") ? data["accessKey"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"orderNumber\":\"" + orderNumber + "\",\"accessKey\":\"" + accessKey + "\" }";
						}
						if (ChannelManager.CurrentChannel is Channel_360)
						{
							var account_id = data.Keys.Contains("account_id") ? data["account_id"].ToString() : "";
							var user_id = data.Keys.Contains("user_id") ? data["user_id"].ToString() : "";
							var nick = data.Keys.Contains("nick") ? data["nick"].ToString() : "";
							JsonData json = new JsonData();
							json["ProductName"] = product_name;
							json["MoneyAmount"] = amount;
							json["AppOderID"] = pid;
							json["ProductCount"] = quantity;
							json["QihooUserID"] = account_id;
							json["ProductID"] = product;
							json["AppUserName"] = nick;
							json["AppUserID"] = user_id;
							json["ServerID"] = ChannelManager.CurrentChannel.GameServerID;
							json["ServerName"] = UserDataManager.GetUserData("ServerName_text");
							dataStr = json.ToJson();
						}
						if (ChannelManager.CurrentChannel is Channel_Meizu)
						{
							//meizu
							var transid = data.Keys.Contains("orderId") ? data["orderId"].ToString() : "";
							var sign = data.Keys.Contains("sign") ? data["sign"].ToString() : "";
							dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pid + "\",\"name\":\"" + product_name + "\",\"sign\":\"" + sign + "\" }";
						}
						Debug.Log("dataStr==" + dataStr);
						// For Melrenia channels the payment method name depends on typeStr, and no
						// Pay call is made for values other than "1", "2" or "3".
						if (ChannelManager.CurrentChannel is Channel_Melrenia || ChannelManager.CurrentChannel is Channel_Melrenia_UC)
						{
							Debug.Log("dataStr==" + dataStr + "typeStr==" + typeStr);
							if (typeStr == "1")
							{
								Debug.Log("dataStr==PayAlipay==pid" + pid);
								ChannelManager.CurrentChannel.Pay(pid, "PayAlipay");
							}
							else if (typeStr == "2")
							{
								var appid = data.Keys.Contains("appid") ? data["appid"].ToString() : "";
								var partnerid = data.Keys.Contains("partnerid") ? data["partnerid"].ToString() : "";
								var prepayid = data.Keys.Contains("prepayid") ? data["prepayid"].ToString() : "";
								var timestamp = data.Keys.Contains("timestamp") ? data["timestamp"].ToString() : "";
								var noncestr = data.Keys.Contains("noncestr") ? data["noncestr"].ToString() : "";
								var package = data.Keys.Contains("package") ? data["package"].ToString() : "";
								var sign = data.Keys.Contains("sign") ? data["sign"].ToString() : "";
								dataStr = "{ \"appid\":\"" + appid
									 + "\",\"partnerid\":\"" + partnerid
									 + "\",\"prepayid\":\"" + prepayid
									 + "\",\"timestamp\":\"" + timestamp
									 + "\",\"noncestr\":\"" + noncestr
									 + "\",\"package\":\"" + package
									 + "\",\"sign\":\"" + sign + "\" }";
								Debug.Log("dataStr==away==" + dataStr);
								ChannelManager.CurrentChannel.Pay(dataStr, "PayWechat");
							}
							else if (typeStr == "3")
							{
								ChannelManager.CurrentChannel.Pay(pid, "PayUnionPay");
							}
						}
						else if (ChannelManager.CurrentChannel is Channel_Google)
						{
							ChannelManager.CurrentChannel.Pay(pid);
						}
						else if (ChannelManager.CurrentChannel is Channel_Apple)
						{
							// Unlike RechargeCheckWD, the Apple product id here is p_id from the
							// PayManager lookup.
							dataStr = "{ \"product_id\":\"" + p_id + "\",\"transaction_id\":\"" + pid + "\" }";
							Debug.Log("Channel_Apple==dataStr==" + dataStr);
							ChannelManager.CurrentChannel.Pay(dataStr);
						}
						else {
							ChannelManager.CurrentChannel.Pay(dataStr);
						}
					}
				}
				else
				{
					// A non-zero or missing code shows the same message as a transport failure.
					ShowError("获取订单号失败，请联系管理员!");
				}
			}
		}
	}
}
