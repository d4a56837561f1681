/*
 * Runs lobby coroutines that swap the displayed character model, open the battle result screens,
 * and make two HTTP calls to the config server: a guest-account bind check and a purchase
 * confirmation. The character swap removes the previous body and bundle before loading new ones,
 * sharing BodyList, CharBundleName and AvatarDjd with the rest of the LobbyScene class. Each
 * server call builds a signed query string, posts the device summary JSON as its body, and
 * branches on the integer "code" field of the JSON reply, with a missing field read as -1. The
 * coroutines here need to be run through StartCoroutine.
 */
using Loader;
using System;
using Loader.Model;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using SSJJ.Manager;

using SSJJ.Utility;
using SSJJ.Model;
using SSJJ.Login;
using LitJson;
using SSJJ.Sound;
using SSJJ.Channel;
using Pathfinding;




namespace SSJJ.Lobby {
    public delegate void MakeCallBackFun(int cid, int mid);

    public partial class LobbyScene : MonoBehaviour {
        /// <summary>
        /// Id of the avatar now shown. SwitchCharacter2 does nothing when asked for this same id,
        /// so at its starting value of 0 a request for id 0 is skipped.
        /// </summary>
        public int currentShowAvatarId = 0;

        public UInt16 clicktime = 10;

        /// <summary>
        /// Replaces the shown avatar with the one for charId, waiting on a bundle load when the
        /// bundle is not already loaded.
        /// </summary>
        public IEnumerator SwitchCharacter2(int charId) {
            if (currentShowAvatarId != charId) {
                currentShowAvatarId = charId;
                // Only the first entry is destroyed, and this method adds one body per switch, so
                // the list works as a one-slot holder.
                if (BodyList.Count > 0) {
                    Destroy(BodyList[0] as GameObject);
                    BodyList.RemoveAt(0);
                }

                // The old character bundle is unloaded before the new name is looked up, so this
                // method keeps only one character bundle at a time.
                if (CharBundleName.Length > 0) {
                    AssetManager.UnloadBundle(CharBundleName, true);
                    CharBundleName = "";
                }
                CharBundleName = PlayerCareerConstant.getBundleNameByCarreId(charId);
                AssetBundle bundle1 = AssetManager.GetBundle(CharBundleName);
                isGirlAvatar = (TplManager.Instance.getShopAvatarByID(charId).sex == 2);

                // An empty name is only logged, and the load below still runs with that empty
                // name.
                if (CharBundleName.Length == 0)
                    Debug.LogError("CharBundleName is null , avatarT :" + charId);
                if (bundle1 == null) {
                    yield return StartCoroutine(AssetManager.LoadBundle(CharBundleName));
                    bundle1 = AssetManager.GetBundle(CharBundleName);
                }
                string prfebName = PlayerCareerConstant.getAvatarPrfebName(charId);
                AvatarDjd = Instantiate(AssetManager.GetGameObject(CharBundleName, prfebName), Vector3.zero, Quaternion.identity) as GameObject;
                animator = AvatarDjd.GetComponent<Animator>();
                BodyList.Add(AvatarDjd);

                AvatarDjd.transform.transform.SetParent(body.transform);
                SetShader(AvatarDjd);
                // These resets drop the weapon and animation state left over from the previous
                // avatar.
                weaponName = "";
                AnimName = "";
                bChangeBagAvatar = false;
            }
        }


        /// <summary>
        /// Waits half a second, then hands the weapon name to CheckLoad3DModel2.
        /// </summary>
        public IEnumerator modelSwitchToIdle(string weaponName) {
            yield return new WaitForSeconds(0.5f);
            CheckLoad3DModel2(weaponName);
        }

        public GameObject[] load_Shader_OBJinfo;

        /// <summary>
        ///设置shader
        /// </summary>
        public void SetShader(Transform _objPanel_Body, GameObject[] _load_Shader_OBJinfo) {
            // Depth-first walk over every descendant, because each child recurses at the end of
            // its loop. A transform named "Hair" takes the shader of the template object also
            // named "Hair". Transforms that match no name are left unchanged.
            foreach (Transform tf_body in _objPanel_Body) {
                foreach (GameObject load_Shader_OBJ in _load_Shader_OBJinfo) {
                    if (load_Shader_OBJ.name == tf_body.name) {
                        tf_body.GetComponent<Renderer>().material.shader = load_Shader_OBJ.GetComponent<Renderer>().material.shader;
                    }
                }
                SetShader(tf_body, _load_Shader_OBJinfo);
            }
        }



        /// <summary>
        /// Loads the result bundle on demand, then builds the UI for the given type. Any type
        /// string other than the two below loads the bundle and shows nothing.
        /// </summary>
        public IEnumerator ShowBattleEndToReport(string type) {
            AssetBundle bundle = AssetManager.GetBundle("Scenes/scene_lobby_battle_result");
            if (bundle == null) {
                yield return StartCoroutine(AssetManager.LoadBundle("Scenes/scene_lobby_battle_result"));
                bundle = AssetManager.GetBundle("Scenes/scene_lobby_battle_result");
            }

            if (type == "NomalBattleEndToReport") {
                result_UI = AddUI(bundle, "BattleResultUI");
                // The component type comes from AssemblyManager by name and is added as a
                // component, then cast back to BattleResultUI so its Scene can be set before
                // battleEnd runs.
                Type ua = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.BattleResultUI");
                BattleResultUI ui = result_UI.AddComponent(ua) as BattleResultUI;

                ui.Scene = this;
                ui.battleEnd();
            }
            else if (type == "BIOBattleEndToReport") {
                result_BIO_UI = AddUI(bundle, "BattleResultUI_BIO");
                Type ua = Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.BattleResultUI_BIO");
                BattleResultUI_BIO up = result_BIO_UI.AddComponent(ua) as BattleResultUI_BIO;

                up.Scene = this;
                up.battleEnd();
            }
        }


        /// <summary>
        /// The signature is computed over the same four values that the query string then carries,
        /// and the device summary is sent as the POST body.
        /// </summary>
        public IEnumerator checkChannelBind() {
            Hashtable args1 = new Hashtable();
            args1.Add("account", ChannelManager.CurrentChannel.PlatformAccount);
            args1.Add("channel", ChannelManager.CurrentChannel.ChannelID);
            args1.Add("server", LoginManager.ServerID);
            args1.Add("version", ConfigManager.ConfigFile.Version);
            string sign = MathUtility.stringToMd5(args1);



            //check whether everything is ok
            string url = "http://" + ConfigManager.ConfigFile.Server + "/app/guest";
            url += "?account=" + ChannelManager.CurrentChannel.PlatformAccount;
            url += "&channel=" + ChannelManager.CurrentChannel.ChannelID;
            url += "&server=" + LoginManager.ServerID;
            url += "&version=" + ConfigManager.ConfigFile.Version;
            url += "&sign=" + sign;
            Debug.Log("update CheckChannelBind url :== " + url);


            WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson));
            yield return www;
            if (!string.IsNullOrEmpty(www.error)) {

                ShowError("检查游客帐号是否已经绑定失败，请联系管理员!");

                Debug.LogError("error while check update : " + url + " : " + www.error);
            }
            else {
                JsonData resultJson = JsonMapper.ToObject(www.text.ToString());
                // A reply without "code" yields -1, which matches none of the branches below, so
                // no message is shown.
                int returnJsonCode = resultJson.Keys.Contains("code") ? (int)resultJson["code"] : -1;
                //未绑定账户
                if (returnJsonCode == 2) {
                    Debug.Log("account not bind");
                    //账户没有被绑定
                    int gameID = ChannelManager.CurrentChannel.GameServerID;
                    ChannelManager.CurrentChannel.ifBind = true;
                    ChannelManager.CurrentChannel.ifRecharge = true;
                    ChannelManager.CurrentChannel.Login(gameID);
                }
                else if (returnJsonCode == 1) {
                    ShowError("账户不存在，请联系管理员!");
                }
                else if (returnJsonCode == 0) {

                    // Code 0 opens the recharge screen.
                    showRecharge();
                }
            }
        }



        /// <summary>
        /// Confirms a purchase with the server. Only amount, payStr, quantity and jsonCastomized
        /// are signed and sent. The other parameters are used only to pick the failure handler, or
        /// not at all.
        /// </summary>
        public IEnumerator onPuchaseResponse(string typeStr, int amount, string product, int quantity,
               string order_id, string payStr, string product_id, string jsonCastomized) {
            Hashtable tempHashTable = new Hashtable();
            tempHashTable.Add("amount", amount);
            tempHashTable.Add("payStr", payStr);
            tempHashTable.Add("quantity", quantity);
            tempHashTable.Add("jsonCastomized", jsonCastomized);
            string sign = MathUtility.stringToMd5(tempHashTable);

            string url = "http://" + ConfigManager.ConfigFile.Server + "/app/iosPayConfirm";
            url += "?amount=" + amount;
            url += "&payStr=" + payStr;
            url += "&quantity=" + quantity;
            url += "&jsonCastomized=" + jsonCastomized;
            url += "&sign=" + sign;
            Debug.Log("update check url :== " + url);

            WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson));
            yield return www;
            if (!string.IsNullOrEmpty(www.error)) {

                ShowError("充值失败，请联系管理员!");

                Debug.LogError("error while check update : " + url + " : " + www.error);
            }
            else {
                JsonData resultJson = JsonMapper.ToObject(www.text.ToString());
                int returnJsonCode = resultJson.Keys.Contains("code") ? (int)resultJson["code"] : -1;
                //充值验证返回失败
                if (returnJsonCode != 0) {
                    if (typeStr == "Power") {
                        Debug.LogError("PowerPurchaseFailed");

                        PowerPurchaseFailed();
                    }// 购买元宝失败
                    else {
                        Debug.LogError("CharacteristicBuyFailed");

                        CharacteristicBuyFailed();
                    }
                }
            }
        }

        /// <summary>
        /// Waits one frame and ends, doing nothing else.
        /// </summary>
        public IEnumerator goToRechargeTemp() {
            yield return null;
        }

    }
}
