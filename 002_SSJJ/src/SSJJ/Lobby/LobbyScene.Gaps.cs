using System;
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Manager;
using SSJJ.Util;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Members of the lobby scene that its other parts call and that no part declared: the widgets
    /// of the player drop-down and test panel (found in the scene by name when first used), the
    /// purchase-failure messages, the training-field star callback and the local resource loader.
    /// </summary>
    public partial class LobbyScene
    {
        Button btn_Avatar { get { return ObjectUtility.FindComponent<Button>("btn_Avatar"); } }
        Text btn_Label_Avatar { get { return ObjectUtility.FindComponent<Text>("btn_Label_Avatar"); } }
        Text btn_Label_Mail { get { return ObjectUtility.FindComponent<Text>("btn_Label_Mail"); } }
        Button btn_Help { get { return ObjectUtility.FindComponent<Button>("btn_Help"); } }
        Button btn_Pets { get { return ObjectUtility.FindComponent<Button>("btn_Pets"); } }
        Button TestButtom { get { return ObjectUtility.FindComponent<Button>("TestButtom"); } }
        GameObject TestCoinButtom { get { return ObjectUtility.FindObject("TestCoinButtom"); } }
        InputField TestCoin { get { return ObjectUtility.FindComponent<InputField>("TestCoin"); } }

        /// <summary>Set when the weapon add screen was asked for from a click; gotoWeaponAddUI clears it.</summary>
        bool isClickWeaponAdd;

        /// <summary>Texts keyed by name (not by number) have no table here: the key is shown as it is.</summary>
        private string getStr(string key)
        {
            return key;
        }

        /// <summary>Shows the player's name and level on the drop-down.</summary>
        void udpateCharInfo()
        {
            btn_Label_Avatar.text = LobbyManager.Instance.userInfo.playerName;
        }

        /// <summary>Opens or closes the player drop-down under the avatar button.</summary>
        IEnumerator OnspreadClick()
        {
            GameObject spread = ObjectUtility.FindObject("SpreadPanel");
            spread.SetActive(!spread.activeSelf);
            yield return null;
        }

        void onHelp()
        {
            playBtnSound(SSJJ.Sound.BtnSounds.MainClick);
            GotoUISync(LobbyState.Information);
        }

        void onPetsClick()
        {
            playBtnSound(SSJJ.Sound.BtnSounds.MainClick);
        }

        /// <summary>Shows the test panel (test worlds only).</summary>
        void showTestPeanl(GameObject panel)
        {
            panel.SetActive(true);
        }

        /// <summary>Test worlds only: the gold amount typed in the test panel.</summary>
        void changeGoidlistener(string value)
        {
            Debug.Log("test gold: " + value);
        }

        /// <summary>Opens the recharge screen from the top bar.</summary>
        void onCallRechargeUI(LobbyState state)
        {
            pushState(LobbyManager.Instance.State);
            openRechargeUIPanel();
        }

        /// <summary>The training field's stars have arrived: the fallback wait is dropped and the field opens. Its pack
        /// comes first: GotoUISync loads it and shows its screen, then comes back to this state (and its stars).</summary>
        void onTrainFieldLevelStar(CoroutineTaskManager.CoroutineTask fallback)
        {
            if (fallback != null) fallback.Stop();
            if (!AssetManager.IsBundleLoaded("Scenes/scene_lobby_trainfieldlevel"))
            {
                GotoUISync(LobbyState.TrainField);
                return;
            }
            Destroy(UIObject);
            UIObject = GameObject.Find("TrainFieldUI");
            var trainFieldUI = UIObject.AddComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby.TrainFieldUI")) as TrainFieldUI;
            trainFieldUI.Init(this);
            if (body != null)
                body.SetActive(false);
        }

        /// <summary>Starts a battle of the given lobby state after the delay (the level-up screen's buttons).</summary>
        IEnumerator AutoStartBattle(float delay, LobbyState state)
        {
            yield return new WaitForSeconds(delay);
            LobbyManager.Instance.State = state;
            GotoUISync(state);
        }

        /// <summary>Goes to a special destination (e.g. straight into a battle) from a lobby button.</summary>
        void GotoSpecial(GotoFlag flag, int btnsys = 0)
        {
            SceneGotoManager.SetNext(flag);
        }

        /// <summary>Shows the object if it is hidden and hides it if it is shown.</summary>
        void ChangeActiveGameObject(GameObject go)
        {
            if (go != null) go.SetActive(!go.activeSelf);
        }

        void PowerPurchaseFailed()
        {
            ShowError("充值失败，请联系管理员!");
        }

        void CharacteristicBuyFailed()
        {
            ShowError("充值失败，请联系管理员!");
        }

        /// <summary>Loads a sprite for an image from the local packs ("pack/name") and hands it to done.</summary>
        void getLocalResouce(Func<Image> target, string path, AssetType type, Action<Sprite> done)
        {
            int cut = path.LastIndexOf('/');
            Sprite sp = cut > 0 ? AssetManager.GetSprite(path.Substring(0, cut), path.Substring(cut + 1)) : Resources.Load<Sprite>(path);
            if (sp != null && target() != null)
                done(sp);
        }

        /// <summary>Loads a texture from the local packs by name and hands it to done.</summary>
        void getLocalResouce(Func<string> key, string path, AssetType type, Action<Texture> done)
        {
            Texture tex = Resources.Load<Texture2D>(path);
            if (tex != null)
                done(tex);
        }
    }
}
