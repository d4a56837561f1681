/*
 * Requests a payment order from the game server. When the server answers with code 0, it turns the
 * reply into a payload shaped for the active channel class and passes it to that channel's Pay
 * call or to RechargeCheckWD. The same parameters feed both the signature table and the query
 * string, and the device summary JSON is sent as the request body. AutoLvPopup loads and fills the
 * level-up panel; it shares LvUpOldID and AutoPopLvUp with the rest of LobbyScene, so a deferred
 * popup still shows the gain since the last one shown. gotoWeaponAddUI queues a weapon view and
 * then opens the pack screen.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Loader;
using Loader.Model;
using SSJJ.Manager;

using LitJson;

using UnityEngine.UI;
using SSJJ.Model;
using SSJJ.Channel;
using SSJJ.Login;
using SSJJ.Utility;

namespace SSJJ.Lobby
{
	
	public partial class LobbyScene : MonoBehaviour {

        //==========================充值==================================
        IEnumerator RechargeCheck(int clickId, string typeStr, int amount, string product, int quantity)
        {
            // Runs as a coroutine. clickId indexes AppManager.Status.products, and that entry is
            // read only for its name, id and money count; amount, product and quantity go to the
            // server as given. The platform value is fixed and must match in the signed table and
            // in the URL.
            string platform = "1";
            Debug.Log("RechargeBtnClick Button==");

            Loader.Model.Product productModel = null;
            // productModel is only read after a successful reply, when the channel payloads need
            // product_name, product_id or money_num.
            productModel = AppManager.Status.products[clickId];
            //==============================检查充值==========================
            Hashtable hashtable = new Hashtable();
            // Each key added here has a matching query parameter below. MathUtility.stringToMd5
            // derives the signature from this table, so adding a parameter to one list and not to
            // the other would send a sign that does not describe the URL.
            hashtable.Add("account", ChannelManager.CurrentChannel.PlatformAccount);
            hashtable.Add("amount", amount);
            hashtable.Add("channel", ChannelManager.CurrentChannel.ChannelID);
            hashtable.Add("platform", platform);
            hashtable.Add("server", LoginManager.ServerID);
            hashtable.Add("product", product);
            hashtable.Add("quantity", quantity.ToString());
            hashtable.Add("version", ConfigManager.ConfigFile.Version);

            // Channel_qqgame adds openid, openkey and pf to both the signed table and the URL;
            // other channels send only the eight common fields.
            if (ChannelManager.CurrentChannel is Channel_qqgame)
            {
                hashtable.Add("openid", (ChannelManager.CurrentChannel as Channel_qqgame).openid);
                hashtable.Add("openkey", (ChannelManager.CurrentChannel as Channel_qqgame).openkey);
                hashtable.Add("pf", (ChannelManager.CurrentChannel as Channel_qqgame).pf);
            }

           // The sign is computed after the channel-specific keys are added, so the qqgame fields
           // are covered by it.
           string sign = MathUtility.stringToMd5(hashtable);

            string url = "http://" + ConfigManager.ConfigFile.Server + "/app/pay";

            // Parameters are appended in the same order as the table, and the sign is appended
            // last.
            url += "?account=" + ChannelManager.CurrentChannel.PlatformAccount;
            url += "&amount=" + amount.ToString();
            url += "&channel=" + ChannelManager.CurrentChannel.ChannelID;
            url += "&platform=" + platform;
            url += "&server=" + LoginManager.ServerID;
            url += "&product=" + product;
            url += "&quantity=" + quantity.ToString();
            url += "&version=" + ConfigManager.ConfigFile.Version;

            //qq游戏特有
            if (ChannelManager.CurrentChannel is Channel_qqgame)
            {
                url += "&openid=" + (ChannelManager.CurrentChannel as Channel_qqgame).openid;
                url += "&openkey=" + (ChannelManager.CurrentChannel as Channel_qqgame).openkey;
                url += "&pf=" + (ChannelManager.CurrentChannel as Channel_qqgame).pf;
            }
            
            url += "&sign=" + sign;
            // Only the part before '?' is logged, which keeps the account, channel keys and sign
            // out of the log.
            Debug.Log("update recharge url :== " + url.Split('?')[0]);

            // Passing a body makes WWW send a POST. The order parameters travel in the query
            // string, and the body carries DeviceManager.Device.DeviceInfoSummaryJson encoded as
            // UTF-8.
            WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson));
            yield return www;

            // A transport error shows the order-failure message and closes the loading indicator;
            // no channel Pay call is made on this path.
            if (!string.IsNullOrEmpty(www.error))
            {
                ShowError("获取订单号失败，请联系管理员!");
                CommonManager.Instance.closeLoading();
                Debug.LogError("error while check update : " + url.Split('?')[0] + " : " + www.error);
            }
            else
            {
                Debug.Log("update check response :==RechargeCheck== " + www.text);
                JsonData jsonObj = JsonMapper.ToObject(www.text);
                // A reply without "code" is treated as -1, so it takes the same error path as any
                // non-zero code.
                int code = jsonObj.Keys.Contains("code") ? (int)jsonObj["code"] : -1;
                if (code == 0)
                {
                    // "pid" is the order number used by almost every channel payload. If it is
                    // missing, pay_no is null, which string concatenation below renders as empty
                    // text.
                    string pay_no = jsonObj.Keys.Contains("pid") ? jsonObj["pid"].ToString() : null;
                    Debug.Log("pid==" + pay_no);
                    string dataStr = "";

//-------------------------项目名
                    string productName = productModel.product_name;

                    // Default payload with price, pay_no and name, built by string concatenation.
                    // Pay receives this for any channel that no branch below replaces.
                    dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pay_no + "\",\"name\":\""+productName+"\" }";
//----------------------------------------------------华为
                    if (ChannelManager.CurrentChannel is Channel_Galvorio)
                    {
                        // Channel_Galvorio adds the reply's "key" to the default fields; a missing
                        // key becomes an empty string.
                        string _key = jsonObj.Keys.Contains("key") ? jsonObj["key"].ToString() : "";
                        dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pay_no + "\",\"name\":\"" + productName + "\",\"key\":\"" + _key + "\" }";
                    }
//------------------------------------------------------UC
                    else if (ChannelManager.CurrentChannel is Channel_UC)
                    {
                        // For Channel_UC the reply supplies accountId, callbackInfo, notifyUrl and
                        // sign, each defaulting to empty when absent.
                        string _accountId = jsonObj.Keys.Contains("accountId") ? jsonObj["accountId"].ToString() : "";
                        string _callbackInfo = jsonObj.Keys.Contains("callbackInfo") ? jsonObj["callbackInfo"].ToString() : "";
                        string _notifyUrl = jsonObj.Keys.Contains("notifyUrl") ? jsonObj["notifyUrl"].ToString() : "";
                        string _sign = jsonObj.Keys.Contains("sign") ? jsonObj["sign"].ToString() : "";

                        JsonData data = new JsonData();
                        data["amount"] = amount;
                        data["callbackInfo"] = _callbackInfo;
                        data["notifyUrl"] = _notifyUrl;
                        data["sign"] = _sign;

                        data["accountId"] = _accountId;
                        data["price"] = amount;
                        // In this branch pay_no carries callbackInfo rather than the reply's pid.
                        data["pay_no"] = _callbackInfo;
                        data["name"] = productName;

                        dataStr = data.ToJson();
                    }
//--------------------------------------------------------联想
                    else if (ChannelManager.CurrentChannel is Channel_Lenovo)
                    {
                        // Channel_Lenovo adds the reply's key and its "product" value, sent as
                        // product_code.
                        string _key = jsonObj.Keys.Contains("key") ? jsonObj["key"].ToString() : "";
						string _product = jsonObj.Keys.Contains("product") ? jsonObj["product"].ToString() : "";
                        dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pay_no + "\",\"name\":\"" + productName + "\",\"key\":\"" + _key + "\",\"product_code\":\"" + _product+"\" }";
                    }
                    //----------------------------------------------------小米
                    else if (ChannelManager.CurrentChannel is Channel_Xiaomi)
                    {
                    	// Channel_Xiaomi adds only the reply's "product" value as product_code,
                    	// with no key.
                    	string _product = jsonObj.Keys.Contains("product") ? jsonObj["product"].ToString() : "";
                        dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pay_no + "\",\"name\":\"" + productName + "\",\"product_code\":\"" + _product+"\" }";
                    }
//--------------------------------------------------------乐视
                    else if (ChannelManager.CurrentChannel is Channel_leshi)
                    {
                        // Channel_leshi builds the payload with JsonData, so LitJson serializes
                        // the values, and adds the caller's product id as product_id.
                        JsonData data = new JsonData();
                        data["price"] = amount;
                        data["pay_no"] = pay_no;
                        data["name"] = productName;
                        data["product_id"] = product;
                        dataStr = data.ToJson();
                    }
//-------------------------------------------------------- 金立
                    else if (ChannelManager.CurrentChannel is Channel_jl)
                    {
                        string apiKey = jsonObj.Keys.Contains("apiKey") ? jsonObj["apiKey"].ToString() : "";
                        string submit_time = jsonObj.Keys.Contains("submit_time") ? jsonObj["submit_time"].ToString() : "";
                        // Channel_jl receives only pay_no, submit_time and apiKey, with no price
                        // or name. pay_no is written without quotes, unlike the other two fields.
                        dataStr = "{ \"pay_no\":" + pay_no + ",\"submit_time\":\"" + submit_time + "\",\"apiKey\":\"" + apiKey + "\"}";
                    }
                    //-------------------------------------------------------- coolpad
                    else if (ChannelManager.CurrentChannel is Channel_coolpad)
                    {
                        // The coolpad payload takes transid, openid, refrestoken and expiresIn
                        // from the reply, each empty when missing.
                        string transid = jsonObj.Keys.Contains("transid") ? jsonObj["transid"].ToString() : "";
                        string openid = jsonObj.Keys.Contains("openid") ? jsonObj["openid"].ToString() : "";
                        string refrestoken = jsonObj.Keys.Contains("refrestoken") ? jsonObj["refrestoken"].ToString() : "";
                        string expiresIn = jsonObj.Keys.Contains("expiresIn") ? jsonObj["expiresIn"].ToString() : "";
                        string xc = ChannelManager.CurrentChannel.PlatformAccessTofken;

                        string _access_token = "";
                        // The channel's own PlatformAccessTofken is used when it is non-empty;
                        // otherwise the reply's access_token is used, or an empty string if the
                        // reply has none.
                        if (string.IsNullOrEmpty(ChannelManager.CurrentChannel.PlatformAccessTofken))
                        {
                            _access_token = jsonObj.Keys.Contains("access_token") ? jsonObj["access_token"].ToString() : "";
                        }
                        else
                        {
                            _access_token = ChannelManager.CurrentChannel.PlatformAccessTofken;
                        }

                        JsonData data = new JsonData();
                        data["transid"] = transid;
                        data["openid"] = openid;
                        data["authToken"] = _access_token;
                        data["refrestoken"] = refrestoken;
                        data["expiresIn"] = expiresIn;

                        data["price"] = amount;
                        data["chargePoint"] = product;
                        // "+" in the product name is replaced before sending, so a name such as
                        // "A+B" goes out as "A加B".
                        productName = productName.Replace("+", "加");
                        data["productName"] = productName;

                        data["orderNumber"] = pay_no;

                        dataStr = data.ToJson();
                        Debug.Log("coolpad--方法2-orderNumber==" + pay_no);
                    }
//------------------------------------------------------------qqgame
                    else if (ChannelManager.CurrentChannel is Channel_qqgame)
                    {
                        // This branch is reached only when code is 0, so ret is sent as the string
                        // "0".
                        string ret_code = jsonObj.Keys.Contains("code") ? jsonObj["code"].ToString() : "";
                        string token = jsonObj.Keys.Contains("token") ? jsonObj["token"].ToString() : "";
                        string url_params = jsonObj.Keys.Contains("url_params") ? jsonObj["url_params"].ToString() : "";

                        string timestamp = jsonObj.Keys.Contains("timestamp") ? jsonObj["timestamp"].ToString() : "";
                        string pid = jsonObj.Keys.Contains("pid") ? jsonObj["pid"].ToString() : "";
                        JsonData data = new JsonData();

                        data["ret"] = ret_code;
                        data["token"] = token;
                        data["url_params"] = url_params;

                        data["timestamp"] = timestamp;
                        data["pid"] = pid;


                        data["price"] = amount;   //充值金额，(单位：元)
                        data["pay_no"] = pay_no;
                        data["name"] = productName;
                        data["product_id"] = product;

                        dataStr = data.ToJson();
                    }

//-------------------------------------------------------------vivo 
                    if (ChannelManager.CurrentChannel is Channel_Vivo)
                    {
                        // The branches from here on are separate if statements, not part of the
                        // else-if chain above. Each tests the channel on its own and, when it
                        // matches, replaces whatever dataStr already holds. For Channel_Vivo,
                        // orderNumber and accessKey from the reply are added to the default three
                        // fields.
                        string respCode = jsonObj.Keys.Contains("respCode") ? jsonObj["respCode"].ToString() : "";
                        string orderNumber = jsonObj.Keys.Contains("orderNumber") ? jsonObj["orderNumber"].ToString() : "";
                        string _key = jsonObj.Keys.Contains("accessKey") ? jsonObj["accessKey"].ToString() : "";
                        productName = productModel.product_name;
                        dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pay_no + "\",\"name\":\"" + productName + "\",\"orderNumber\":\"" + orderNumber + "\",\"accessKey\":\"" + _key + "\" }";
                    }
//------------------------------------------------------------360
                    if (ChannelManager.CurrentChannel is Channel_360)
                    {
                        // Channel_360 takes the user identity from the reply. ServerID comes from
                        // the channel's GameServerID, and ServerName from the saved user data
                        // under "ServerName_text".
                        string account_id = jsonObj.Keys.Contains("account_id") ? jsonObj["account_id"].ToString() : "";
                        string user_id = jsonObj.Keys.Contains("user_id") ? jsonObj["user_id"].ToString() : "";
                        string nick = jsonObj.Keys.Contains("nick") ? jsonObj["nick"].ToString() : "";

                        JsonData data = new JsonData();
                        data["ProductName"] = productName; //商品名字
                        data["MoneyAmount"] = amount;      //商品价格
                        data["AppOderID"] = pay_no;        //CP 平台生成的订单号
                        data["ProductCount"] = quantity;   //商品的数量。如果该商品是点卡虚拟道具，可以填写数字1。
                        data["QihooUserID"] = account_id;  //360账号ID
                        data["ProductID"] = product;       //产品 Id，建议传值.
                        data["AppUserName"] = nick;        //C 账户名

                        data["AppUserID"] = user_id;       //C 用户角色id
                        data["ServerID"] = ChannelManager.CurrentChannel.GameServerID; //不区分大小写,CP 可以自定义该参数,字符长度 1~15 位

                        data["ServerName"] = UserDataManager.GetUserData("ServerName_text");      //区服名称,字符长度 1~15 位
                        dataStr = data.ToJson();
                    }
//-------------------------------------------------------- 魅族
                    if (ChannelManager.CurrentChannel is Channel_Meizu)
                    {
                        string orderId = jsonObj.Keys.Contains("orderId") ? jsonObj["orderId"].ToString() : "";
                        string _key = jsonObj.Keys.Contains("sign") ? jsonObj["sign"].ToString() : "";

                        // Channel_Meizu takes productId from productModel rather than from the
                        // product argument, and the reply's "sign" is sent as sign.
                        string productId = productModel.product_id.ToString();
                        productName = productModel.product_name;
                        dataStr = "{ \"price\":" + amount + ",\"pay_no\":\"" + pay_no + "\",\"productId\":\"" + productId + "\",\"name\":\"" + productName + "\",\"sign\":\"" + _key + "\" }";
                    }

//----------------------------------------------------------- 掌阅
                    if (ChannelManager.CurrentChannel is Channel_Zhangyue)
                    {
                        JsonData data = new JsonData();
                        // Channel_Zhangyue uses the product name as both the goods name and the
                        // goods description.
                        data["goodsName"] = productName;
                        data["goodsDescrip"] = productName;
                        data["goodsAmount"] = amount;
                        data["goodsOrderId"] = pay_no;
                        dataStr = data.ToJson();
                    }
                    //------------------------------------------------- 益玩
                    if (ChannelManager.CurrentChannel is Channel_YiWan)
                    {
                        JsonData data = new JsonData();
                        data["Price"] = amount;
                        data["ProductName"] = productName;
                        data["ProductNumber"] = quantity;
                        // Channel_YiWan sends LoginManager.ServerID as a string and pay_no under
                        // "order".
                        string serverId = LoginManager.ServerID.ToString();
                        data["ServerId"] = serverId;
                        string order = pay_no;
                        data["order"] = order;
                        dataStr = data.ToJson();
                    }
                    //------------------------------------------------- Sumang
                    if (ChannelManager.CurrentChannel is Channel_Sumang)
                    {
                        // Channel_Sumang sends the platform account as appuserid and passes
                        // notifyurl and cpprivateinfo from the reply unchanged.
                        string appUserId = ChannelManager.CurrentChannel.PlatformAccount;
                        string notifyurl = jsonObj.Keys.Contains("notifyurl") ? jsonObj["notifyurl"].ToString() : "";
                        string cpprivateinfo = jsonObj.Keys.Contains("cpprivateinfo") ? jsonObj["cpprivateinfo"].ToString() : "";

                        JsonData data = new JsonData();
                        data["waresid"] = product;
                        // The ware name appends money_num and "个" to the product name; for
                        // example, a name "X" with money_num 60 becomes "X60个".
                        string _productName = productName + productModel.money_num +"个";
                        data["waresname"] = _productName;       //不能重复，不能为空，必须带货币单位
                        data["cporderid"] = pay_no;
                        data["appuserid"] = appUserId;          //充值账号
                        data["price"] = amount;
                        data["cpprivateinfo"] = cpprivateinfo;  //透传字符串(不可做唯一性判断)
                        data["notifyurl"] = notifyurl;
                        dataStr = data.ToJson();
                    }

                    Debug.Log("dataStr== pay_no:" + pay_no);
                    //----------------------------------------------<
                    if (ChannelManager.CurrentChannel is Channel_quick)
                    {
                        // globalServerID from LoginScene is used as an index into
                        // AppManager.Status.servers.
                        int idx = LoginScene.Instance.globalServerID;

                        Loader.Model.Server _gameServer = null;
                        string _globalServerID = "";
                        string _globalServerSID = "";
                        string _globalServerName = "";
                        // If there is no server list, or the index is -1, ServerID and ServerName
                        // are sent as empty strings.
                        if (AppManager.Status != null && AppManager.Status.servers != null && AppManager.Status.servers.Length > 0 && idx != -1)
                        {
                            _gameServer = AppManager.Status.servers[idx];
                            _globalServerID = _gameServer.id.ToString();
                            _globalServerSID = _gameServer.sid.ToString();
                            _globalServerName = _gameServer.name.ToString();
                        }

                        Debug.Log("Channel_quick==========");
                        string account_id = jsonObj.Keys.Contains("account_id") ? jsonObj["account_id"].ToString() : "";
                        string user_id = jsonObj.Keys.Contains("user_id") ? jsonObj["user_id"].ToString() : "";
                        string nick = jsonObj.Keys.Contains("nick") ? jsonObj["nick"].ToString() : "";

                        JsonData data = new JsonData();
                        data["ServerID"] = _globalServerID; //不区分大小写,CP 可以自定义该参数,字符长度 1~15 位
                        data["ServerName"] = _globalServerName;      //区服名称,字符长度 1~15 位

                        // The role name, id, level and balance come from
                        // LobbyManager.Instance.userInfo at the moment of payment.
                        data["GameRoleName"] = LobbyManager.Instance.userInfo.playerName;
                        data["GameRoleID"] = LobbyManager.Instance.userInfo.characterId.ToString();
                        data["GameUserLevel"] = LobbyManager.Instance.userInfo.lv;

                        // VipLevel, PartyName, Count and ExtrasParams are fixed values and do not
                        // depend on the player or on the order.
                        data["VipLevel"] = "Vip1";
                        data["GameBalance"] = LobbyManager.Instance.userInfo.gp;
                        data["PartyName"] = "无";

                        data["CpOrderID"] = pay_no;

                        productName = productName.Replace("+", "加");

                        data["GoodsName"] = productName;
                        data["Count"] = 1;
                        data["Amount"] = amount;
                        data["GoodsID"] = product;
                        data["ExtrasParams"] = "透传参数";

                        dataStr = data.ToJson();
                        Debug.Log("Channel_quick==========" + dataStr);
                    }

                    //----------------------------------------------<
                    if (
                        ChannelManager.CurrentChannel is Channel_Melrenia ||
                        ChannelManager.CurrentChannel is Channel_Melrenia_UC ||
                        ChannelManager.CurrentChannel is Channel_Apple)
                    {
                        Debug.Log("Pay : dataStr==" + dataStr + "typeStr==" + typeStr);
                        // For these three channels dataStr is only logged. RechargeCheckWD
                        // receives the raw order fields, the pay_no from this reply, the mode
                        // string "pay" and the current productName.
                        StartCoroutine(this.RechargeCheckWD(typeStr, amount, product, quantity, pay_no, "pay",productName));
                    }
                    //--------------------------------------------------------------------------------------谷歌充值
                    else if (ChannelManager.CurrentChannel is Channel_Google)
                    {
                        // The Channel_Google path passes only the order number, not a JSON
                        // payload.
                        ChannelManager.CurrentChannel.Pay(pay_no);
                    }
                    //---------------------------------------------------------------------------------------SDK充值
                    else
                    {
                        // Every other channel receives the JSON payload built above, which is the
                        // default three-field string unless a branch replaced it.
                        ChannelManager.CurrentChannel.Pay(dataStr);
                    }
                }
                else
                { 
                        // A reply with any code other than 0, including the -1 used for a missing
                        // code, ends here with no Pay call.
                        ShowError("获取订单号失败，请联系管理员!");
                    
                }

            }
        }

        /// <summary>
        /// Coroutine that builds the level-up panel. The oldlv argument takes effect only when
        /// isAuto is true, because the starting level is always read back from LvUpOldID.
        /// </summary>
        public IEnumerator AutoLvPopup(int oldlv, bool isAuto = false)
        {
            int lv = LobbyManager.Instance.userInfo.lv;
            //等级为100级，不自动弹出等级界面
            if (lv == 100)
                yield break;

            // oldlv is stored before the AutoPopLvUp check. A call made while popups are disabled
            // therefore still records the starting level, and a later call measures the gain from
            // it.
            if (isAuto)
                LvUpOldID = oldlv;

            if (!AutoPopLvUp)
                yield break;

            // Example: LvUpOldID holds 3 and the current level is 6. oldlv becomes 3, and
            // LvUpOldID becomes 6, so the next popup counts from 6.
            oldlv = LvUpOldID;

            LvUpOldID = lv;

            // The bundle must finish loading before GetBundle can return it, which is why the load
            // is yielded.
            yield return StartCoroutine(AssetManager.LoadBundle("Scenes/scene_lobby_lvup", ThreadPriority.High));
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_lobby_lvup");
            LvUpUI = Instantiate(bundle.LoadAsset("LvUpUI")) as GameObject;
            Transform shuziTrans = LvUpUI.transform.Find("shuzi");
            // "{0:00}" pads to two digits. For example, level 7 gives "07", so the first two
            // children of "shuzi" get the sprites "lvNum_0" and "lvNum_7".
            string lvStr = string.Format("{0:00}", lv);

            for (int i = 0; i < 2; i++)
            {
                Image img = shuziTrans.GetChild(i).GetComponent<Image>();
                img.sprite = AssetManager.GetSprite("Scenes/scene_lobby_lvup", "lvNum_" + lvStr[i], "lvNum");
                img.SetNativeSize();
            }

            Button closeBtn = LvUpUI.transform.Find("CloseBtn").GetComponent<Button>();
            // The close, unlock and mastery buttons are wired to closeLv, gotoLockUI and
            // gotoMasteryUI on each new instance of the panel.
            closeBtn.onClick.AddListener(closeLv);

            GameObject _flipbyObj = ObjectUtility.FindObjectInChild(LvUpUI.transform, "zhuangbeiditu");
            Button gotoLockUIBtn = ObjectUtility.FindComponentInChild<Button>(_flipbyObj.transform, "unlock");
            gotoLockUIBtn.onClick.AddListener(gotoLockUI);
            Button gotoMasteryBtn = ObjectUtility.FindComponentInChild<Button>(_flipbyObj.transform, "mastery");
            gotoMasteryBtn.onClick.AddListener(gotoMasteryUI);

            // Mastery gain is zero below level 5. When the player passes level 5 from below, the
            // gain counts the whole level. For example, 3 to 6 gives 6, while 6 to 8 gives 2.
            int masterAdd = lv - oldlv;
            if (lv < 5)
            {
                masterAdd = 0;
            }
            else
            {
                if(oldlv < 5)
                masterAdd = lv;

                Text _masterTx = ObjectUtility.FindComponentInChild<Text>(gotoMasteryBtn.transform, "masteryText");
                // The mastery label is filled only when the level is at least 5; below that, the
                // button keeps its prefab text.
                _masterTx.text = string.Format(getStr(2615) + "<color=#48FF0E>+{0}</color>", masterAdd );
            }
            
            List<TplWeaponUnlock> _weaponList = TplManager.Instance.getWeaponUnlock();
            TplWeaponUnlock _weaponInfo = null;
            int _showType = 0; // 0-不显示  1-升级显示   2-升级前显示
            // Only kind 1 entries are checked, in list order, and the scan stops at the first
            // entry whose level equals or exceeds the current level. For example, with entries at
            // levels 10 and 20 and a current level of 15, the entry at 10 is skipped and the one
            // at 20 gives type 2. A current level of 20 gives type 1.
            for (int i = 0; i < _weaponList.Count; i++)
            {
                if (_weaponList[i].kind == 1)
                {
                    if (_weaponList[i].lv == lv)
                    {
                        _weaponInfo = _weaponList[i];
                        _showType = 1;
                        break;
                    }
                    else if (lv < _weaponList[i].lv)
                    {
                        _weaponInfo = _weaponList[i];
                        _showType = 2;
                        break;
                    }
                }
            }
            // Four layouts result. With no mastery gain and no unlock at this level, the panel is
            // hidden. With only one of them, that button is centred and the other is hidden. With
            // both, both buttons keep their prefab positions.
            if (masterAdd == 0 && _showType != 1) // 精通没更新/枪的数据没过等级点 或 没数据
            {
                _flipbyObj.SetActive(false);
            }
            else if(masterAdd != 0 && _showType != 1 )  
            {
                // 精通升级了 枪的数据没过等级点
                gotoMasteryBtn.image.rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
                gotoLockUIBtn.gameObject.SetActive(false);

            }
            else if (masterAdd == 0 && _showType == 1)  
            {
                // 精通没升级 枪的数据到等级点
                gotoLockUIBtn.image.rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
                gotoMasteryBtn.gameObject.SetActive(false);
            }

                    
            Text _rewardsTx = ObjectUtility.FindComponentInChild<Text>(LvUpUI.transform, "rewards");
            if (_showType == 1)
            {
              
                // The unlock reward art comes from the shop pack whose id is the matched entry's
                // tId. This block runs only for type 1, so _weaponInfo is set here.
                ShopPackInfo _packInfo = TplManager.Instance.getShopPackByID(_weaponInfo.tId);
                if (_packInfo.type.Length == 1)
                {
                    Image img = gotoLockUIBtn.transform.Find("mid").GetComponent<Image>();
                    gotoLockUIBtn.transform.Find("left").gameObject.SetActive(false);
                    gotoLockUIBtn.transform.Find("right").gameObject.SetActive(false);
                    img.sprite = SpriteProvider.getSprite(_packInfo.type[0], _packInfo.tid[0]);
                    img.SetNativeSize();
                    // A single-item pack shows one image in "mid" at native size, then passes a
                    // 300 by 140 size to SpriteProvider.setImageSize.
                    SpriteProvider.setImageSize(img, new Vector2(300, 140));
                }
                else
                {
                    gotoLockUIBtn.transform.Find("mid").gameObject.SetActive(false);
                    gotoLockUIBtn.transform.Find("left").gameObject.SetActive(true);
                    gotoLockUIBtn.transform.Find("right").gameObject.SetActive(true);

                    Image leftImg = gotoLockUIBtn.transform.Find("left").GetComponent<Image>();
                    Image rightImg = gotoLockUIBtn.transform.Find("right").GetComponent<Image>();

                    // With more than one item, the second entry goes on the left and the first on
                    // the right; any entries beyond the first two are not shown.
                    leftImg.sprite = SpriteProvider.getSprite(_packInfo.type[1], _packInfo.tid[1]);
                    rightImg.sprite = SpriteProvider.getSprite(_packInfo.type[0], _packInfo.tid[0]);

                    leftImg.SetNativeSize();
                    rightImg.SetNativeSize();

                    // Both images are set to native size and then scaled to 0.3, and the pivot is
                    // taken from each sprite.
                    leftImg.transform.localScale = Vector3.one * 0.3f;
                    rightImg.transform.localScale = Vector3.one * 0.3f;

                    SpriteProvider.setImagePivotFromSprite(leftImg);
                    SpriteProvider.setImagePivotFromSprite(rightImg);
                }
            }
        }

        public void gotoWeaponAddUI(string weaponCodeName)
        {
            // Clears isClickWeaponAdd. It then stores a callback on CommonManager that opens the
            // view for this weapon name, before opening the pack screen with arguments 1 and 2.
            // The lambda captures weaponCodeName, so the name is kept until the callback runs.
            isClickWeaponAdd = false;
            Action _act = () => WeaponOnlyObjOpen(weaponCodeName);
            CommonManager.Instance.WaitingReconnectCallBack = _act;
            CommonManager.Instance.openPack(1, 2);
        }
    }
}
