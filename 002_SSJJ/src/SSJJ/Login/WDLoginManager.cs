/*
 * Runs the account login screens under the LoginPanelMelrenia object: it finds their panels and
 * controls, sends every registered click to one handler that chooses its action from the clicked
 * GameObject's name, checks input locally and sends login, registration, phone and password
 * requests to DALMEVIA.WDManager. Replies arrive through WDManager.Callback, wait in a queue, and
 * are handled one per frame from Update, which switches screens, reloads the cached account list
 * and raises IntoGame events. MelreniaUIControl is where screens are switched, and it records
 * currentUI and lastUI for the Back and agreement buttons. A request shows a waiting overlay and
 * blocks clicks until its reply is handled or a 35-second countdown runs out. The static
 * currentAccount is the account the screens show and log in with.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;
using System.IO;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Utility;
using DALMEVIA;

namespace SSJJ.Login
{
	/// <summary>
	/// Awake wires everything up, so the LoginPanelMelrenia object must be active at that moment:
	/// GameObject.Find returns only active objects, and every later lookup is relative to that
	/// panel. Outside code can then drive the screens through ClickOKBtn, AutoRegister, ShowLoad,
	/// GetAccounts and MelreniaUIControl.
	/// </summary>
	public class WDLoginManager:MonoBehaviour
    {
        //界面控件
		private GameObject loginPanelMelrenia;  //登录主界面
		private Image loginPanelMelreniaImage;  //登录主界面
		private GameObject loginMainPanel;      //起始界面
        private GameObject changePassword;     //改变密码
        private GameObject userAgreement;      //用户协议
        private GameObject phoneBinding;       //绑定手机界面
        private GameObject forgetPassword;     //忘记密码界面
        private GameObject resetPassword;      //重置密码
        private GameObject registerAccount;    //注册账号
        /// <summary>
        /// Panel shown by the LoginLoading screen while AutoIntoGame waits its 3 seconds; its
        /// CancelBtn child sets isCancel so the pending login is skipped.
        /// </summary>
        private GameObject LoginLoading;
        /// <summary>
        /// Waiting overlay; TheWaitingHandle shows it together with isLock, and Update also forces
        /// it on every frame while ifShowLoad is true.
        /// </summary>
        private GameObject theWaiting;       //等待界面
        private GameObject registerPhone;      //注册手机界面
        /// <summary>
        /// Banner for server success messages, shown by LoginSuccessResult and hidden again once
        /// loginSuccessResultExiteTime runs out.
        /// </summary>
        private GameObject successResult;        //成功结果信息显示
        private Text successResultText;        //成功结果信息显示
        /// <summary>
        /// Single line for validation errors and server failures; LoginResult moves it per screen
        /// and arms the 5-second timer that clears it.
        /// </summary>
        private Text resultText;        //结果信息显示
        private Image CloseBtn;        //关闭按钮
        private Image CloseAgreementBtn;        //关闭按钮
        /// <summary>
        /// Shown by MelreniaUIControl on every screen outside the four it excludes; where it leads
        /// depends on lastUI.
        /// </summary>
        private Image BackBtn; 
        private InputField accountInputField;        //账号输入
        private Image accountListBtn;    //账号列表按钮
        /// <summary>
        /// Dropdown of cached accounts; while it is open the password field is hidden, and a click
        /// on any other control closes it and shows the field again.
        /// </summary>
        private Image listBroad;     //账号列表面板
        /// <summary>
        /// Inactive template that DrawListBorad clones once per account; because it stays inactive
        /// it is never among the entries destroyed on redraw.
        /// </summary>
        private Text accountItem;    //账号列表项
        private InputField passwordInputField;       //密码输入
        /// <summary>
        /// A Text used as a clickable link; it opens phone registration, not the name-and-password
        /// form.
        /// </summary>
        private Text registerBtn;     //注册按钮
        /// <summary>
        /// Visible only when no account is cached (DrawLoginBtnStyle(true)); the login button is
        /// then narrowed and moved to make room for it.
        /// </summary>
        private Button autoRegisterBtn;   //自动注册按钮
        private Button loginAccountBtn;       //账号登录按钮
        private Text forgetPasswordBtn;	   //忘记密码按钮
        private Text changePasswordBtn;    //修改密码按钮
        
        /// <summary>
        /// The three social login links; GetLoginMelreniaUIComponent shows each one only when the
        /// online config enables it.
        /// </summary>
        private Text qqBtn;    //QQ登录按钮
        private Text weiboBtn;    //微博登录按钮
        private Text weixinBtn;    //微信登录按钮

        /// <summary>
        /// Change-password form: account name, old password and new password. The old field can
        /// hold the placeholder, in which case the stored hash is sent as the old password.
        /// </summary>
        private InputField changeAccountField;   //修改密码-账号
        private InputField changePasswordField;   //修改密码
        private InputField changeNewPasswordField;   //修改的新密码

        private Button confirmChangeBtn;     //确认修改密码按钮

        /// <summary>
        /// Phone-binding screen controls; the get-code and confirm requests both use
        /// currentAccount.ID.
        /// </summary>
        private InputField phoneNumberField_Binding;     //手机号输入框-绑定手机页面
        private InputField codeField_Binding;   //验证码输入框-绑定手机页面
        private Text skipBtn_Binding;    //跳过按钮-绑定手机页面
        private Button getCodeBtn_Binding;    //获取验证码按钮-绑定手机页面
        private Button confirmBtn_Binding;    //确认绑定按钮-绑定手机页面

        /// <summary>
        /// Forgot-password screen controls; the requests they trigger send the name kept in
        /// handleAccount by ForgetPasswordBtn.
        /// </summary>
        private InputField phoneNumberField_Forget;     //手机号输入框-忘记密码页面
        private InputField codeField_Forget;   //验证码输入框-忘记密码页面
        private Button getCodeBtn_Forget;    //获取验证码按钮-忘记密码页面
        private Button confirmBtn_Forget;    //确认绑定按钮-忘记密码页面

        /// <summary>
        /// Reset-password screen, opened by a successful confirm_reset_password reply.
        /// </summary>
        private InputField newPassword;   //新密码
        private InputField confirmNewPassword;   //确认新密码
        private Button confirmBtn_Reset;    //确认重置密码

        /// <summary>
        /// Name-and-password registration form; its fields are cleared on entry except when
        /// returning from the user agreement.
        /// </summary>
        private InputField accountField_Register;    //注册账号-账号输入框
        private InputField passwordField_Register;   //注册账号-密码输入框
        private InputField confirmPasswordField_Register ;   //注册账号-确认密码输入框
        private Button confirmBtn_Register;    //确认重置密码
        private Button RegisterPhoneBtn;

        private Button RegisterAccounBtn; //切换到帐号注册按钮
        private Text userAgreementBtn;    //用户协议按钮
        private Text userAgreementPhoneBtn;    //用户协议按钮

        /// <summary>
        /// Phone registration form: the phone number doubles as the account name, with a code and a
        /// password.
        /// </summary>
        private InputField phoneAccount;	//手机注册账号
        private InputField phoneCode;    //手机验证码输入框
        private InputField phonePassword;    //手机密码输入框
        private Button phoneConfirmBtn;  //确认注册按钮
        private Button getCodeBtn;  //获取验证码按钮
        private Button cancelBtn;  //取消按钮


        /// <summary>
        /// Cached account list, taken from DALMEVIA.WDManager.Accounts by ReflashAccounts and by
        /// the account_list reply. It is null until the ReflashAccounts call at the end of
        /// GetLoginMelreniaUIComponent, and the end-edit listener, DrawCurrentAccountInput and the
        /// dropdown handlers all iterate it.
        /// </summary>
        private IList<WDAccount> Accounts;
        /// <summary>
        /// Account the pending request is about. The login, change_password and
        /// confirm_reset_password replies write the server's uid, bind flag or crypted password
        /// into it, so it must be set before the request goes out; isLock keeps clicks from
        /// replacing it until the reply is handled.
        /// </summary>
        private WDAccount handleAccount;
        /// <summary>
        /// Static so other code can read the logged-in account. It is the account shown on the main
        /// screen, the fallback for a placeholder login and the ID used for phone binding; the
        /// handlers here replace it with an empty WDAccount when no account applies.
        /// </summary>
        public static WDAccount currentAccount;
        /// <summary>
        /// Set by ClickOKBtn or the onOKButtonClick event just before LoginMain is drawn. The next
        /// DrawCurrentAccountInput consumes it: when the current account or the one matching
        /// defaultName is shown it schedules AutoIntoGame, and in every other case the flag is
        /// simply cleared.
        /// </summary>
        private bool intoGameFlag = false;
        /// <summary>
        /// True while a request is in flight; MelreniaLoginClick drops every click while it is set.
        /// TheWaitingHandle(false) clears it after a reply is handled or when the 35-second
        /// countdown in Update runs out.
        /// </summary>
        private bool isLock = false;
        /// <summary>
        /// Set by the loading screen's CancelBtn and reset each time an automatic login is
        /// scheduled; AutoIntoGame does nothing while it is true.
        /// </summary>
        private bool isCancel = false;
        /// <summary>
        /// Name of the account whose password was just changed. The next successful login with that
        /// same name opens PhoneBinding if the account is not bound, instead of entering the game,
        /// and then the name is cleared.
        /// </summary>
        private string changePasswordAccount = "";
        /// <summary>
        /// True while the password field holds the placeholder for a cached account, meaning the
        /// stored CryptedPassword should be sent instead of a hash of the field text. Committing
        /// any other text clears it through the field's end-edit listener.
        /// </summary>
        private bool isDefaultPassword = true;
        /// <summary>
        /// Placeholder shown in the password field for a cached account. Example: the user picks a
        /// cached account and presses login without editing, so the field still equals this text,
        /// isDefaultPassword is true and the stored CryptedPassword is sent; if they type abc123
        /// instead, CreateMD5Hash("abc123") is sent.
        /// </summary>
        private string defaultPassword = "******";
        /// <summary>
        /// Saved value of the wd_userid user-data key, read in Awake; when no current account has a
        /// name, DrawCurrentAccountInput prefers the cached account whose GameAccount equals it.
        /// </summary>
        public string defaultName = "";

        /// <summary>
        /// Seconds left before the result line is cleared; LoginResult resets it to 5 and
        /// MelreniaLoginLogicUpdate counts it down. The clearing call also sets it back to 5, so an
        /// idle line is cleared again every 5 seconds.
        /// </summary>
        private float loginResultExiteTime = 5;
        /// <summary>
        /// Same scheme for the success banner with 1 second: LoginSuccessResult resets it, and once
        /// it runs out the banner is hidden and the timer re-armed.
        /// </summary>
        private float loginSuccessResultExiteTime = 1;

        //当前场景枚举
        public enum MelreniaUIEnum : uint
        {
            None = 0,
            LoginMain =1,       //主界面
            ChangPassword = 2,      //密码修改
            UserAgreement = 3, //用户协议
            PhoneBinding = 4,    //手机绑定
            ForgetPassword = 5,     //忘记密码
            ResetPassword = 6,     //密码重置
            RegisterAccount = 7,   //账号注册
            LoginLoading = 8,  //自动登录过程
            RegisterPhone=9,  //手机注册
            /// <summary>
            /// Not a screen but a command: MelreniaUIControl closes the agreement and reopens
            /// lastUI, leaving the currentUI and lastUI bookkeeping to that inner call.
            /// </summary>
            CloseUserAgreement = 10, //关闭用户协议
            /// <summary>
            /// No explicit value, so it is 11, one more than CloseUserAgreement. It shows the same
            /// main panel as LoginMain but draws it through DrawCurrentAccountInputNew, which the
            /// auto_register reply uses.
            /// </summary>
            LoginMainNew, //登录页面
        }

        /// <summary>
        /// Screen most recently passed to MelreniaUIControl; GetCodeBtn uses it to tell the three
        /// code screens apart and LoginResult uses it to place the result line.
        /// </summary>
        private MelreniaUIEnum currentUI = MelreniaUIEnum.LoginMain;
        /// <summary>
        /// Screen shown before currentUI, updated on each MelreniaUIControl call that reaches the
        /// end; the Back button and the agreement's close button return to it.
        /// </summary>
        private MelreniaUIEnum lastUI;

        /// <summary>
        /// Seconds left before an unanswered request is abandoned; TheWaitingHandle(true) sets it
        /// to 35, and Update unlocks the UI and shows a timeout message when it reaches zero.
        /// </summary>
        private float loadingCountDown = 0f;    //等待计时
        /// <summary>
        /// Static flag set by AutoRegister; while it is true Update keeps the waiting overlay on
        /// every frame without touching isLock. The auto_register success reply and ShowLoad clear
        /// it.
        /// </summary>
        public static bool ifShowLoad = false;

        //获取需要的UI组件
        private void GetLoginMelreniaUIComponent()
        {
            // The root panel is found by name in the whole scene, so it has to be active when
            // Awake runs. Every other control is looked up by path under it, and a renamed or
            // moved child makes its Find return null and the following access throw.
            loginPanelMelrenia = GameObject.Find("LoginPanelMelrenia");
            // Clicks on the bare panel also reach the handler; their case does nothing, but the
            // shared step before the switch closes the account dropdown.
            UGUIEventListener.Get(loginPanelMelrenia.gameObject).onClick = MelreniaLoginClick;
			loginMainPanel = loginPanelMelrenia.transform.Find("LoginMainPanel").gameObject;
            changePassword = loginPanelMelrenia.transform.Find("ChangePassword").gameObject;
            userAgreement = loginPanelMelrenia.transform.Find("UserAgreement").gameObject;
            phoneBinding = loginPanelMelrenia.transform.Find("PhoneBinding").gameObject;
            forgetPassword = loginPanelMelrenia.transform.Find("ForgetPassword").gameObject;
            resetPassword = loginPanelMelrenia.transform.Find("ResetPassword").gameObject;
            registerAccount = loginPanelMelrenia.transform.Find("RegisterAccount").gameObject;
            registerPhone = loginPanelMelrenia.transform.Find("RegisterPhone").gameObject;
            LoginLoading = loginPanelMelrenia.transform.Find("LoginLoading").gameObject; 
            theWaiting = loginPanelMelrenia.transform.Find("Loading").gameObject;
            // The overlay starts hidden; only TheWaitingHandle and the ifShowLoad check in Update
            // turn it on.
            theWaiting.SetActive(false);
            successResult = loginPanelMelrenia.transform.Find("SuccessResults").gameObject;
            successResultText = successResult.transform.Find("Text").GetComponent<Text>();
            successResult.SetActive(false);
            resultText = loginPanelMelrenia.transform.Find("Result").GetComponent<Text>();
            CloseBtn = loginPanelMelrenia.transform.Find("CloseBtn").GetComponent<Image>();
            CloseAgreementBtn = loginPanelMelrenia.transform.Find("CloseAgreementBtn").GetComponent<Image>();
            BackBtn = loginPanelMelrenia.transform.Find("BackBtn").GetComponent<Image>();
            resultText.text = "";
            UGUIEventListener.Get(CloseBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(CloseAgreementBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(BackBtn.gameObject).onClick = MelreniaLoginClick;
            accountInputField = loginMainPanel.transform.Find("Account/InputField").GetComponent<InputField>();
            registerBtn = loginMainPanel.transform.Find("RegisterBtn").GetComponent<Text>();
            accountListBtn = loginMainPanel.transform.Find("Account/AccountsListBtn").GetComponent<Image>();
            listBroad = loginMainPanel.transform.Find("Account/AccountsListBtn/ListBorad").GetComponent<Image>();
            accountItem = listBroad.transform.Find("AccountItem").GetComponent<Text>();
            // Dropdown and template both start hidden. The template must stay inactive, because
            // DrawListBorad removes old entries with GetComponentsInChildren, which skips inactive
            // objects by default.
            listBroad.gameObject.SetActive(false);
            accountItem.gameObject.SetActive(false);
            passwordInputField = loginMainPanel.transform.Find("Password/InputField").GetComponent<InputField>();
            autoRegisterBtn = loginMainPanel.transform.Find("AutoRegisterBtn").GetComponent<Button>();
            loginAccountBtn = loginMainPanel.transform.Find("AccountLoginBtn").GetComponent<Button>();
            forgetPasswordBtn = loginMainPanel.transform.Find("ForgetPasswordBtn").GetComponent<Text>();
            changePasswordBtn = loginMainPanel.transform.Find("ChangePasswordBtn").GetComponent<Text>();
            qqBtn = loginMainPanel.transform.Find("QQBtn").GetComponent<Text>();
            Debug.Log("===OnlineConfigManager.GetBool===");
            Debug.Log(Loader.OnlineConfigManager.GetBool("qq","login"));
            // Each social link is shown only when the online config returns true for its key in
            // the login section: qq, weibo or wechat.
            qqBtn.gameObject.SetActive(Loader.OnlineConfigManager.GetBool("qq","login"));
            weiboBtn = loginMainPanel.transform.Find("WeiboBtn").GetComponent<Text>();
            weiboBtn.gameObject.SetActive(Loader.OnlineConfigManager.GetBool("weibo","login"));
            weixinBtn = loginMainPanel.transform.Find("WeixinBtn").GetComponent<Text>();
            weixinBtn.gameObject.SetActive(Loader.OnlineConfigManager.GetBool("wechat","login"));
            ////=================================================
            UGUIEventListener.Get(accountInputField.gameObject).onClick = MelreniaLoginClick;
            // Every control below uses the same click handler, which decides what to do from the
            // clicked GameObject's name, so the scene object names must match the case labels in
            // MelreniaLoginClick.
            UGUIEventListener.Get(registerBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(autoRegisterBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(loginAccountBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(forgetPasswordBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(changePasswordBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(qqBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(weiboBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(weixinBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(accountListBtn.gameObject).onClick = MelreniaLoginClick;
            // When the account text is committed, searches the cached accounts for that name. A
            // match becomes currentAccount and refills the placeholder password; each non-matching
            // entry before it blanks the field, so an unknown name leaves it empty with
            // isDefaultPassword false. With an empty list nothing changes.
            accountInputField.onEndEdit.AddListener((str) =>
            {
                foreach (var account in Accounts)
                {
                    if (account.Name == str)
                    {
                        currentAccount = account;
                        passwordInputField.text = defaultPassword;
                        isDefaultPassword = true;
                        break;
                    }
                    else
                    {
                        passwordInputField.text = "";
                        isDefaultPassword = false;
                    }
                }
            });
            // Any committed password other than the placeholder marks the field as typed, so the
            // login path hashes it instead of sending the stored hash.
            passwordInputField.onEndEdit.AddListener((str) =>
            {
                if (str != defaultPassword)
                {
                    isDefaultPassword = false;
                }
            });
            // The remaining screens get their inputs and buttons here. Buttons sharing a name
            // across screens, such as GetCodeBtn or the two UserAgreement links, reach the same
            // case, and the handler separates them by currentUI where it needs to.
            accountField_Register = registerAccount.transform.FindChild("Account/InputField").GetComponent<InputField>();
            passwordField_Register = registerAccount.transform.FindChild("Password/InputField").GetComponent<InputField>();
            confirmPasswordField_Register = registerAccount.transform.FindChild("ConfirmPassword/InputField").GetComponent<InputField>();
            confirmBtn_Register = registerAccount.transform.FindChild("ConfirmRegisterBtn").GetComponent<Button>();
            userAgreementBtn = registerAccount.transform.FindChild("Tip/UserAgreement").GetComponent<Text>();
            RegisterPhoneBtn = registerAccount.transform.FindChild("RegisterPhoneBtn").GetComponent<Button>();
            UGUIEventListener.Get(confirmBtn_Register.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(userAgreementBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(RegisterPhoneBtn.gameObject).onClick = MelreniaLoginClick;

            RegisterAccounBtn = registerPhone.transform.FindChild("RegisterAccounBtn").GetComponent<Button>();
            getCodeBtn = registerPhone.transform.Find("GetCodeBtn").GetComponent<Button>();
            phoneConfirmBtn = registerPhone.transform.Find("ConfirmPhoneBtn").GetComponent<Button>();
            userAgreementPhoneBtn = registerPhone.transform.FindChild("Tip/UserAgreement").GetComponent<Text>();
            phoneAccount = registerPhone.transform.Find("Account/InputField").GetComponent<InputField>();
            phoneCode = registerPhone.transform.Find("Code/InputField").GetComponent<InputField>();
            phonePassword = registerPhone.transform.Find("Password/InputField").GetComponent<InputField>();
            UGUIEventListener.Get(userAgreementPhoneBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(RegisterAccounBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(getCodeBtn.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(phoneConfirmBtn.gameObject).onClick = MelreniaLoginClick;
            //====================================
            phoneNumberField_Binding = phoneBinding.transform.Find("PhoneNumber/InputField").GetComponent<InputField>();
            codeField_Binding = phoneBinding.transform.Find("Code/InputField").GetComponent<InputField>();
            skipBtn_Binding = phoneBinding.transform.Find("SkipBtn").GetComponent<Text>();
            getCodeBtn_Binding = phoneBinding.transform.Find("GetCodeBtn").GetComponent<Button>();
            confirmBtn_Binding = phoneBinding.transform.Find("ConfirmBindingBtn").GetComponent<Button>();
            UGUIEventListener.Get(skipBtn_Binding.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(getCodeBtn_Binding.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(confirmBtn_Binding.gameObject).onClick = MelreniaLoginClick;
            //====================================
            changeAccountField = changePassword.transform.Find("Account/InputField").GetComponent<InputField>();
            changePasswordField = changePassword.transform.Find("Password/InputField").GetComponent<InputField>();
            changeNewPasswordField = changePassword.transform.Find("NewPassword/InputField").GetComponent<InputField>();
            confirmChangeBtn = changePassword.transform.Find("ConfirmChangeBtn").GetComponent<Button>();
            UGUIEventListener.Get(confirmChangeBtn.gameObject).onClick = MelreniaLoginClick;
            //========================================
            phoneNumberField_Forget = forgetPassword.transform.Find("PhoneNumber/InputField").GetComponent<InputField>();
            codeField_Forget = forgetPassword.transform.Find("Code/InputField").GetComponent<InputField>();
            getCodeBtn_Forget = forgetPassword.transform.Find("GetCodeBtn").GetComponent<Button>();
            confirmBtn_Forget = forgetPassword.transform.Find("ConfirmBtn").GetComponent<Button>();
            UGUIEventListener.Get(getCodeBtn_Forget.gameObject).onClick = MelreniaLoginClick;
            UGUIEventListener.Get(confirmBtn_Forget.gameObject).onClick = MelreniaLoginClick;
            //========================================
            newPassword = resetPassword.transform.Find("NewPassword/InputField").GetComponent<InputField>();
            confirmNewPassword = resetPassword.transform.Find("ConfirmPassword/InputField").GetComponent<InputField>();
            confirmBtn_Reset = resetPassword.transform.Find("ConfirmResetBtn").GetComponent<Button>();
            UGUIEventListener.Get(confirmBtn_Reset.gameObject).onClick = MelreniaLoginClick;


            // 登录loading界面的取消按
            cancelBtn = LoginLoading.transform.Find("Broad/CancelBtn").GetComponent<Button>();
            // The loading screen's cancel button; clicking it sets isCancel so a scheduled
            // AutoIntoGame does nothing.
            UGUIEventListener.Get(cancelBtn.gameObject).onClick = MelreniaLoginClick;

            // Loads the cached accounts before any screen is drawn, then hides the whole panel;
            // the first screen is opened later by ClickOKBtn, the onOKButtonClick event or another
            // caller of MelreniaUIControl.
            ReflashAccounts();
			MelreniaUIControl(MelreniaUIEnum.None);
        }
        /// <summary>
        /// Public entry that only reloads the cached account list; nothing is redrawn.
        /// </summary>
        public void GetAccounts() {
            ReflashAccounts();
        }
        //绘制账号列表面板
        private void DrawListBorad()
        {
            //销毁所有demo文本
            Text[] demoItems = listBroad.GetComponentsInChildren<Text>();
            // Removes the previous dropdown entries. GetComponentsInChildren skips inactive
            // objects by default, so the hidden template survives while every shown entry from
            // earlier calls is destroyed; Destroy takes effect at the end of the frame.
            if (null != demoItems)
            {
                for (int i = 0; i < demoItems.Length; i++)
                {
                    Destroy(demoItems[i].gameObject);
                }
            }
            //生成新的账号文本
            foreach (WDAccount account in Accounts)
            {
                // Clones the template once per cached account and names the clone AccountItem, so
                // a click on it reaches the AccountItem case, which finds the account by the
                // clone's text.
                GameObject item = Instantiate(accountItem.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                Text itemText = item.GetComponent<Text>();
                itemText.text = account.Name;
                item.name = "AccountItem";
                // Assigning transform.parent keeps the world transform, so the local scale is set
                // back to 1 afterwards to match the template's layout.
                item.transform.parent = accountItem.transform.parent;
                item.SetActive(true);
                item.transform.localScale = new Vector3(1,1,1);
				UGUIEventListener.Get(itemText.gameObject).onClick = MelreniaLoginClick;
                // The clone's first child serves as its delete button; its click is dispatched by
                // its own name, and the DeleteBtn case reads the account name from the parent
                // Text.
                Image deleteBtn = itemText.transform.GetChild(0).GetComponent<Image>();
                UGUIEventListener.Get(deleteBtn.gameObject).onClick = MelreniaLoginClick;
            }
        }
        //绘制当前账号
        private void DrawCurrentAccountInput()
        {
            // Picks the account the main screen shows, in this order: a current account with a
            // name, then the cached account whose GameAccount equals defaultName, then the first
            // cached account, and finally an empty form with the auto-register button. Example:
            // with no named current account and no GameAccount matching defaultName, Accounts[0]
            // is shown and the login button is widened.
            if (currentAccount !=null&& !String.IsNullOrEmpty(currentAccount.Name))
            {
                Debug.Log("currentAccount != null==001");
                accountInputField.text = currentAccount.Name;
                if (!String.IsNullOrEmpty(currentAccount.Password))
                {
                    passwordInputField.text = defaultPassword;
                }
                else
                {
                    passwordInputField.text = defaultPassword;
                }
                isDefaultPassword = true;
                // Auto-login request: opens the loading screen, whose cancel button can still stop
                // it, and logs in with this account after 3 seconds. Because this runs inside
                // MelreniaUIControl(LoginMain), the outer call finishes afterwards and records
                // currentUI as LoginMain and lastUI as LoginLoading, while only the loading panel
                // stays visible.
                if (intoGameFlag)
                {
                    intoGameFlag = false;
                    isCancel = false;
                    MelreniaUIControl(MelreniaUIEnum.LoginLoading);
                    handleAccount = currentAccount;
                    // Invoke finds the method by its name string, so renaming AutoIntoGame breaks
                    // the auto-login without a compile error; once scheduled, only isCancel can
                    // stop it.
                    Invoke("AutoIntoGame", 3f);
                }
                DrawLoginBtnStyle(false);
            }
            else
            {
                if (Accounts.Count > 0)
                {
                    foreach (WDAccount account in Accounts)
                    {
                        // Prefers the account saved under wd_userid. This path returns straight
                        // away, so DrawLoginBtnStyle is not called; intoGameFlag is false on
                        // return either way.
                        if (account.GameAccount == defaultName)
                        {
                            currentAccount = account;
                            accountInputField.text = currentAccount.Name;
                            passwordInputField.text = defaultPassword;
                            isDefaultPassword = true;
                            if (intoGameFlag)
                            {
                                intoGameFlag = false;
                                isCancel = false;
                                MelreniaUIControl(MelreniaUIEnum.LoginLoading);
                                handleAccount = currentAccount;
                                Invoke("AutoIntoGame", 3f);
                            }
                            return;
                        }
                    }
                    // No saved match: falls back to the first cached account without scheduling an
                    // auto-login even when intoGameFlag is set; the flag is cleared below.
                    currentAccount = Accounts[0];
                    accountInputField.text = currentAccount.Name;
                    passwordInputField.text = defaultPassword;
                    isDefaultPassword = true;
                    DrawLoginBtnStyle(false);
                }
                else
                {
                    // No cached accounts: an empty WDAccount becomes current, the form is blanked
                    // and the auto-register button is shown.
                    currentAccount = new WDAccount();
                    accountInputField.text = "";
                    passwordInputField.text = "";
					DrawLoginBtnStyle(true);
                }
            }
            // Clears the flag in every path that did not consume it, so one request affects one
            // draw only.
            if (intoGameFlag)
            {
                intoGameFlag = false;
            }
        }

        //绘制当前账号if_new
        private void DrawCurrentAccountInputNew()
        {
            // Variant used after an automatic registration: the password field switches to plain
            // text and shows the account's RulePassword, which the auto_register reply took from
            // npass, and an auto-login is scheduled without the loading screen. Unless the
            // defaultName branch returns early, it ends by starting the AR screenshot coroutine,
            // whose callback raises IntoGame one second later.
            Debug.Log("Standard========111");
            passwordInputField.contentType = InputField.ContentType.Standard;
            passwordInputField.text = currentAccount.RulePassword;
            if (currentAccount != null && !String.IsNullOrEmpty(currentAccount.Name))
            {
                Debug.Log("currentAccount != null==001");
                accountInputField.text = currentAccount.Name;
                isDefaultPassword = true;
                if (intoGameFlag)
                {
                    intoGameFlag = false;
                    isCancel = false;
                    handleAccount = currentAccount;
                    // Same 3-second AutoIntoGame as the main variant, but since LoginLoading is
                    // not opened its cancel button is not on screen.
                    Invoke("AutoIntoGame", 3f);
                }
                DrawLoginBtnStyle(false);
            }
            else
            {
                if (Accounts.Count > 0)
                {
                    foreach (WDAccount account in Accounts)
                    {
                        if (account.GameAccount == defaultName)
                        {
                            currentAccount = account;
                            accountInputField.text = currentAccount.Name;
                            passwordInputField.text = defaultPassword;
                            isDefaultPassword = true;
                            if (intoGameFlag)
                            {
                                intoGameFlag = false;
                                isCancel = false;
                                handleAccount = currentAccount;
                                Invoke("AutoIntoGame", 3f);
                            }
                            // Returns before the screenshot call, so this path does not reach
                            // IntoGameNew.
                            return;
                        }
                    }
                    currentAccount = Accounts[0];
                    accountInputField.text = currentAccount.Name;
                    isDefaultPassword = true;
                    DrawLoginBtnStyle(false);
                }
                else
                {
                    currentAccount = new WDAccount();
                    accountInputField.text = "";
                    passwordInputField.text = "";
                    DrawLoginBtnStyle(true);
                }
            }
            if (intoGameFlag)
            {
                intoGameFlag = false;
            }

            Debug.Log("ARUI.Instance.ScreenShot(() => IntoGameNew())=====001");
            // The screenshot coroutine is given a callback that schedules IntoGameNew by name
            // after 1 second.
            StartCoroutine(AR.ARUI.Instance.ScreenShotAction(() => Invoke("IntoGameNew", 1f)));
            Debug.Log("ARUI.Instance.ScreenShot(() => IntoGameNew())=====002");
        }

        private void IntoGameNew()
        {
            // Raises the IntoGame event for whatever listens on EventManager; reached only by name
            // through Invoke.
            Manager.EventManager.Instance.RaiseEvent("IntoGame", null, null, true);
        }

        private void AutoIntoGame()
        {
            // Runs 3 seconds after an auto-login was scheduled. Unless the cancel button set
            // isCancel, it hides the whole login panel and logs in with currentAccount's name and
            // stored CryptedPassword, without showing the waiting overlay or setting isLock.
            if (!isCancel)
            {
                MelreniaUIControl(MelreniaUIEnum.None);
                DALMEVIA.WDManager.Login(currentAccount.Name, currentAccount.CryptedPassword, 1);
            }
        }

        //绘制登录按钮状态（自动注册或者进游戏）
        private void DrawLoginBtnStyle(bool isAuto)
        {
            // Two fixed layouts for the login button: 270 by 80 at (152, -89) beside the visible
            // auto-register button when no account is cached, or 420 by 80 at (3, -92) on its own
            // otherwise.
            if (isAuto)
            {
                autoRegisterBtn.gameObject.SetActive(true);
                RectTransform rt = loginAccountBtn.gameObject.GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(270, 80);
                rt.localPosition = new Vector3(152, -89, 0);
            }
            else 
            {
                autoRegisterBtn.gameObject.SetActive(false);
                RectTransform rt = loginAccountBtn.gameObject.GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(420, 80);
                rt.localPosition = new Vector3(3, -92, 0);
            }
        }

        //界面UI按钮逻辑处理
        private void MelreniaLoginClick(GameObject go)
        {
            // Cleared on every click, even a dropped one, before the social cases set it again;
            // the login reply handler reads it to tell a third-party login from an account login.
            Channel.ChannelManager.loginThirdParty = "";
            // While a request waits for its reply, every click is dropped here.
            if (isLock)
            {
                return;
            }
            // Any click except the dropdown's own button closes the dropdown and brings back the
            // password field it hides.
            if (go.name != "AccountsListBtn")
            {
                listBroad.gameObject.SetActive(false);             
                passwordInputField.gameObject.SetActive(true);
            }
            Debug.Log("go.name=="+go.name);
            // Dispatch by GameObject name; names no case lists fall to default and do nothing.
            switch (go.name)
            {
                case "LoginPanelMelrenia": 
                    break;
                // The main screen's register link opens phone registration first;
                // RegisterAccounBtn on that screen switches to the name-and-password form.
                case "RegisterBtn": 
                    MelreniaUIControl(MelreniaUIEnum.RegisterPhone); 
                    break;
                case "RegisterPhoneBtn": 
                    MelreniaUIControl(MelreniaUIEnum.RegisterPhone);
                    break;
                case "RegisterAccounBtn": 
                    MelreniaUIControl(MelreniaUIEnum.RegisterAccount); 
                    break;
                // Requests a server-generated account; the auto_register reply fills handleAccount
                // and currentAccount and opens LoginMainNew.
                case "AutoRegisterBtn":
                    DALMEVIA.WDManager.AutoRegister(1);
                    TheWaitingHandle(true);
                    break;
                case "AccountLoginBtn":
                    // Two paths: a name found among the cached accounts, or any other name.
                    // Example: cached account abc123 with the placeholder unchanged sends its
                    // stored CryptedPassword; the same name with a typed password sends the MD5 of
                    // the typed text. On the cached path only the name format is checked.
                    string name = accountInputField.text;
                    string password = passwordInputField.text;
                    bool ifHave = false;
                    foreach (var account in Accounts)
                    {
                        if (account.Name == name)
                        {
                            handleAccount = new WDAccount();
                            handleAccount.Name = account.Name;
                            // The stored hash is used only when the field equals the placeholder
                            // and isDefaultPassword is still true; otherwise the field text is
                            // hashed and the flag cleared.
                            if (password == defaultPassword && isDefaultPassword)
                            {
                                handleAccount.CryptedPassword = account.CryptedPassword;
                            }
                            else
                            {
                                string pass = CreateMD5Hash(password);
                                handleAccount.CryptedPassword = pass;
                                isDefaultPassword = false;
                            }

                            // A failed name check returns after LoginResult has shown the reason,
                            // before anything is sent and without locking the UI.
                            if (!AccountFormatCheck(handleAccount.Name))
                            {
                                return; 
                            }
                            DALMEVIA.WDManager.Login(handleAccount.Name, handleAccount.CryptedPassword, 1);
                            ifHave = true;
                            TheWaitingHandle(true);
                            break;
                        }
                    }
                    if (!ifHave)
                    {
                        // Lets the current account log in with its stored hash even when it is not
                        // in the cached list, as long as its name and the placeholder are
                        // unchanged; no format checks run on this path.
                        if (name == currentAccount.Name && password == defaultPassword && isDefaultPassword)
                        {
                            handleAccount = currentAccount;
                        }
                        else
                        {
                            string pass = CreateMD5Hash(password);
                            handleAccount = new WDAccount();
                            handleAccount.Name = name;
                            handleAccount.CryptedPassword = pass;
                            // Name and password checks run only for a newly typed account; the
                            // first failing check shows its message and the rest are skipped.
                            if (!AccountFormatCheck(handleAccount.Name) || !PasswordFormatCheck(password))
                            {
                                return;
                            }
                        }
                        // Unlike the cached path, this path clears isDefaultPassword even when the
                        // stored hash was sent; a successful login reply sets it back to true.
                        DALMEVIA.WDManager.Login(handleAccount.Name, handleAccount.CryptedPassword, 1);
                        isDefaultPassword = false;
                        TheWaitingHandle(true);
                    }
                    break;

                case "ForgetPasswordBtn":
                    // Keeps the typed name in a new handleAccount; the forgot-password requests
                    // that follow send that name together with the phone number.
                    handleAccount = new WDAccount();
                    handleAccount.Name = accountInputField.text;
                    if (!AccountFormatCheck(handleAccount.Name))
                    {
                        return;
                    }
                    MelreniaUIControl(MelreniaUIEnum.ForgetPassword);
                    break;
                case "ChangePasswordBtn":
                    string accountName = accountInputField.text;
                    string pass_may = passwordInputField.text;
                    // Pre-fills the change form with the typed name; the old password is copied
                    // only when handleAccount exists with RegType 0, and the new-password field is
                    // always cleared.
                    MelreniaUIControl(MelreniaUIEnum.ChangPassword);
                    changeAccountField.text = accountName;
                    if(handleAccount != null && handleAccount.RegType==0)changePasswordField.text = pass_may;
                    changeNewPasswordField.text = "";
                    break;

                case "QQBtn": //QQ
                    // Each social link opens the common loading indicator and asks the current
                    // channel for a third-party login with its own code string (QQBtn "5",
                    // WeixinBtn "6", WeiboBtn "7"); the string stays in loginThirdParty so a login
                    // reply arriving while it is set takes the third-party path.
                    Manager.CommonManager.Instance.openLoading(3);
                    Channel.ChannelManager.loginThirdParty = "5";
                    Channel.ChannelManager.CurrentChannel.LoginThirdParty(Channel.ChannelManager.loginThirdParty);
                    Debug.Log("QQ登录");
                    break;
                case "WeixinBtn": //微信
                    Manager.CommonManager.Instance.openLoading(3);
                    Channel.ChannelManager.loginThirdParty = "6";
                    Channel.ChannelManager.CurrentChannel.LoginThirdParty(Channel.ChannelManager.loginThirdParty);
                    Debug.Log("微信登录");
                    break;
                case "WeiboBtn": //微博
                    Manager.CommonManager.Instance.openLoading(3);
                    Channel.ChannelManager.loginThirdParty = "7";
                    Channel.ChannelManager.CurrentChannel.LoginThirdParty(Channel.ChannelManager.loginThirdParty);
                    Debug.Log("微博登录");
                    break;
                case "BackBtn":
                    Debug.Log("BackBtn====001==");
                    // Back returns to RegisterAccount only when that was the previous screen, for
                    // example after RegisterAccount opened RegisterPhone through RegisterPhoneBtn;
                    // from anywhere else it goes to LoginMain.
                    if (lastUI == MelreniaUIEnum.RegisterAccount)
                    {
                        Debug.Log("BackBtn====002==");
                        MelreniaUIControl(MelreniaUIEnum.RegisterAccount);
                    }
                    else
                    {
                        Debug.Log("BackBtn====003==");
                        MelreniaUIControl(MelreniaUIEnum.LoginMain);
                    }
                    break;
                case "CloseBtn":
                    // Closes the whole login panel without logging in.
                    MelreniaUIControl(MelreniaUIEnum.None);
                    break;
                case "CloseAgreementBtn":
                    MelreniaUIControl(MelreniaUIEnum.CloseUserAgreement);
                    break;
                case "AccountsListBtn":  //账号列表
                    // Toggles the dropdown; opening it hides the password field and rebuilds the
                    // entries from the cached list as it is now.
                    if (!listBroad.gameObject.activeSelf)
                    {
						listBroad.gameObject.SetActive(true);
                        passwordInputField.gameObject.SetActive(false);
                        DrawListBorad();
                    }
                    else
                    {
                        listBroad.gameObject.SetActive(false);
                        passwordInputField.gameObject.SetActive(true);
                    }
                    break;
                case "AccountItem":
                    // Selects a cached account by the entry's text: the password field goes back
                    // to masked input (LoginMainNew shows it as plain text), gets the placeholder,
                    // and the account becomes current.
                    foreach (WDAccount account in Accounts)
                    {
                        if (account.Name == go.GetComponent<Text>().text)
                        {
                            passwordInputField.gameObject.SetActive(true);
                            accountInputField.text = account.Name;
                            passwordInputField.contentType = InputField.ContentType.Password;
                            passwordInputField.text = defaultPassword;
                            isDefaultPassword = true;
                            listBroad.gameObject.SetActive(false);
                            currentAccount = account;
                            break;
                        }
                    }
                    break;
                case "DeleteBtn":
                    // The entry's account name comes from its parent Text. GetWdAccount reloads
                    // the cached list before searching; then UnbindDevice is requested, the entry
                    // destroyed and the account removed from the in-memory list before the form is
                    // redrawn. This request does not show the overlay or lock clicks.
                    Text parText = go.transform.parent.gameObject.GetComponent<Text>();
                    WDAccount wdAccount = GetWdAccount(parText.text);
                    DALMEVIA.WDManager.UnbindDevice(wdAccount.ID, wdAccount.DeviceID);
                    Destroy(go.transform.parent.gameObject);
                    // If the deleted account was the current one, an empty WDAccount replaces it,
                    // so DrawCurrentAccountInput moves on to defaultName, the first remaining
                    // account or the empty form.
                    if (wdAccount.Name == currentAccount.Name)
                    {
                        currentAccount = new WDAccount();
                    }
                    //删除列表的同时删除已缓存账号
                    for (int i = 0; i < Accounts.Count; i++)
                    {
                        if (wdAccount.Name == Accounts[i].Name)
                        {
                            Accounts.RemoveAt(i);
                            break;
                        }
                    }
                    DrawCurrentAccountInput();
                    break;


                case "ConfirmRegisterBtn":
                    // Checks name, password and confirmation formats first, so each failure shows
                    // its own message, and only then compares the two passwords; the typed
                    // password goes to Register as entered, not hashed as on the login path.
                    string account_Register = accountField_Register.text;
                    string password_Register = passwordField_Register.text;
                    string confirmPassword_Register = confirmPasswordField_Register.text;     
                    bool pass_Register = AccountFormatCheck(account_Register) && PasswordFormatCheck(password_Register) && PasswordFormatCheck(confirmPassword_Register);
                    if (!pass_Register)
                    {
                        return;
                    }
                    if (password_Register != confirmPassword_Register)
                    {
                        LoginResult("两次密码不一致");
                        return;
                    }
                    DALMEVIA.WDManager.Register(account_Register, password_Register, 1);
                    TheWaitingHandle(true);
                    break;

                // 手机号注册
                case "ConfirmPhoneBtn":
                    // Phone registration needs an 11-digit number, a non-empty code and a 6 to 12
                    // character password; the register_phone reply then raises IntoGame directly.
                    string account_Phone = phoneAccount.text;
                    string code_Phone = phoneCode.text;
                    string password_Phone = phonePassword.text;     
                    bool pass_Phone =  PhoneFormatCheck(account_Phone) && CodeFormatCheck(code_Phone) && PasswordFormatCheck(password_Phone);
                    if (!pass_Phone)
                    {
                        return;
                    }
                    DALMEVIA.WDManager.RegisterPhone(account_Phone ,code_Phone, password_Phone, 1);
                    TheWaitingHandle(true);
                    break;
               
                case "UserAgreement":
                    // Both register screens' agreement links are named UserAgreement and land
                    // here; MelreniaUIControl records the register screen as lastUI so closing the
                    // agreement returns to it.
                    MelreniaUIControl(MelreniaUIEnum.UserAgreement);
                    break;
                case "SkipBtn":
                    // Skipping phone binding hides the panel and enters the game without binding.
                    MelreniaUIControl(MelreniaUIEnum.None);
                    Manager.EventManager.Instance.RaiseEvent("IntoGame", null, null, true);
                    break;
                case "GetCodeBtn":
                     // Three screens have a get-code button with this name, and currentUI picks
                     // which request is sent. Each path checks the phone format first and locks
                     // the UI only when a request is actually sent; on any other screen nothing
                     // happens.
                     if (currentUI == MelreniaUIEnum.ForgetPassword)
                     {
                         if (!PhoneFormatCheck(phoneNumberField_Forget.text))
                        {
                            return;
                        }
                        // Uses the name kept in handleAccount by ForgetPasswordBtn.
                        DALMEVIA.WDManager.RequestResetPassword(handleAccount.Name, phoneNumberField_Forget.text);
                        TheWaitingHandle(true);
                    }
                    else if (currentUI == MelreniaUIEnum.PhoneBinding)
                    {
                        if (!PhoneFormatCheck(phoneNumberField_Binding.text))
                        {
                            return;
                        }
                        // Uses currentAccount.ID, which the register or login reply set before
                        // opening the binding screen.
                        DALMEVIA.WDManager.RequestBindPhone(currentAccount.ID, phoneNumberField_Binding.text);
                        TheWaitingHandle(true);
                    }
                    else if(currentUI == MelreniaUIEnum.RegisterPhone){
                        
                        if (!PhoneFormatCheck(phoneAccount.text))
                        {
                            return;
                        }
                        DALMEVIA.WDManager.GetCode(phoneAccount.text, 1);
                        TheWaitingHandle(true);
                    }
                    break;
                case "ConfirmBindingBtn":
                    if (!PhoneFormatCheck(phoneNumberField_Binding.text) || !CodeFormatCheck(codeField_Binding.text))
                    {
                        return;
                    }
                    DALMEVIA.WDManager.ConfirmBindPhone(currentAccount.ID, phoneNumberField_Binding.text, codeField_Binding.text);
                    TheWaitingHandle(true);
                    break;
                case "ConfirmChangeBtn":
                    // The stored hash can stand as the old password only when the name is the
                    // current account's, the old-password field still shows the placeholder and
                    // isDefaultPassword is true; otherwise the typed old password is checked and
                    // MD5-hashed. In both paths the new password is sent as typed.
                    if (changeAccountField.text != currentAccount.Name || changePasswordField.text != defaultPassword || !isDefaultPassword)
                    {
                        handleAccount = new WDAccount();
                        handleAccount.Name = changeAccountField.text;
                        handleAccount.Password = changeNewPasswordField.text;
                        if (!AccountFormatCheck(handleAccount.Name) || !PasswordFormatCheck(changePasswordField.text) || !PasswordFormatCheck(changeNewPasswordField.text))
                        {
                            return;
                        }
                        DALMEVIA.WDManager.ChangePassword(changeAccountField.text, CreateMD5Hash(changePasswordField.text), changeNewPasswordField.text);
                        TheWaitingHandle(true);
                    }
                    else
                    {
                        // Placeholder path: no format checks run and the current account becomes
                        // handleAccount, so the change_password reply updates it directly.
                        handleAccount = currentAccount;
                        DALMEVIA.WDManager.ChangePassword(currentAccount.Name, currentAccount.CryptedPassword, changeNewPasswordField.text);
                        TheWaitingHandle(true);
                    }
                    break;
                case "ConfirmBtn":
                    // Sends the name kept by ForgetPasswordBtn with the phone number and code; the
                    // confirm_reset_password reply stores the server's crypted password in
                    // handleAccount and opens ResetPassword.
                    if (!AccountFormatCheck(handleAccount.Name) ||  !PhoneFormatCheck(phoneNumberField_Forget.text)|| !CodeFormatCheck(codeField_Forget.text))
                    {
                        return;
                    }
                    DALMEVIA.WDManager.ConfirmResetPassword(handleAccount.Name, phoneNumberField_Forget.text, codeField_Forget.text);
                    TheWaitingHandle(true);
                    break;
                case "ConfirmResetBtn":
                    string newPwd = newPassword.text;
                    string confirmNewPwd = confirmNewPassword.text;
                    // handleAccount.Password is set before the checks run. The old-password
                    // argument sent below is the crypted password stored by the
                    // confirm_reset_password reply.
                    handleAccount.Password = newPwd;
                    if (!PasswordFormatCheck(newPwd) || !PasswordFormatCheck(confirmNewPwd))
                    {
                        return;
                    }
                    if (newPwd != confirmNewPwd)
                    {
                        LoginResult("两次密码不一致");
                        return;
                    }
                    DALMEVIA.WDManager.ChangePassword(handleAccount.Name, handleAccount.CryptedPassword, newPwd);
                    TheWaitingHandle(true);
                    break;
                case "CancelBtn":
                    // Marks the scheduled auto-login as cancelled and returns to the main screen;
                    // the pending Invoke still fires, but AutoIntoGame then does nothing.
                    isCancel = true;
                    MelreniaUIControl(MelreniaUIEnum.LoginMain);
                    break;
                default:break;
            }
        }

        private void LoginResult(string result)
        {
            Debug.Log("LoginResult====result===001" + result);
            // Placement follows currentUI: y 99 on the main screen, y 124 elsewhere. When
            // MelreniaUIControl clears the line, currentUI still names the screen being left.
            if (currentUI == MelreniaUIEnum.LoginMain)
            {
                resultText.transform.localPosition = new Vector3(0, 99, 0);
                Debug.Log("LoginResult====result===002" + result);
            }
            else
            {
                resultText.transform.localPosition = new Vector3(0, 124, 0);
                Debug.Log("LoginResult====result===003" + result);
            }
            resultText.text = result;
            // Every call, including the clearing one, re-arms the 5-second timer.
            loginResultExiteTime = 5;
        }

        //显示登录成功信息
        private void LoginSuccessResult(string result,int code=0)
        {
            // A non-empty message shows the banner, at y 340 for code 1 (passed for auto_register
            // replies) and centred otherwise; an empty message hides it. The 1-second timer is
            // re-armed either way.
            if (!string.IsNullOrEmpty(result))
            {
                successResult.SetActive(true);
                if (code==1)
                {
                    successResult.transform.localPosition = new Vector3(0, 340, 0);
                }
                else
                {
                    successResult.transform.localPosition = new Vector3(0, 0, 0);
                }
                successResultText.text = result;
            }
            else
            {
                successResult.SetActive(false);
            }

            loginSuccessResultExiteTime = 1;
        }

        //重置密码
        private void ResetPassword()
        {
            // Validates and submits a reset from the reset screen: both fields non-empty, the new
            // one 6 to 12 ASCII digits or letters, and both equal. It stores the new password in
            // handleAccount and sends the crypted password from the reset reply as the old one,
            // without showing the waiting overlay.
            string newPwd = newPassword.text;
            string confirmNewPwd = confirmNewPassword.text;
            if (newPwd == "" || confirmNewPwd == "")
            {
                LoginResult("密码不能为空，请重新输入！");
                return;
            }
            else if (newPwd.Length > 12 || newPwd.Length < 6)
            {
                LoginResult("密码长度有误，输入想要注册的密码，6-12位数字或字母");
                return;
            }
            else
            {
                for (int i = 0; i < newPwd.Length; i++)
                {
                    string checkStr = newPwd[i].ToString();
                    // Each char is encoded on its own as ASCII; a character outside ASCII becomes
                    // '?' (63) under the encoding's replacement fallback and so fails the digit
                    // and letter ranges 48-57, 65-90 and 97-122.
                    byte[] ascArray = System.Text.Encoding.ASCII.GetBytes(checkStr);
                    int asc = ascArray[0];
                    if ( !( (asc >= 48 && asc <= 57) || (asc >= 65 && asc <= 90) ||(asc >= 97 && asc <= 122) ))
                    {
                        LoginResult("密码格式有误，输入想要注册的密码，6-12位数字或字母");
                        return;
                    }
                }
                //字母数字
                if (newPwd == confirmNewPwd)
                {
                    handleAccount.Password = newPwd;
                    DALMEVIA.WDManager.ChangePassword(handleAccount.Name, handleAccount.CryptedPassword, newPwd);
                }
                else
                {
                    LoginResult("两次密码输入不一致，请重新输入");
                }
           }  
        }
        //注册新账号
        private void RegisterAccount()
        {
            // Same checks as ResetPassword for a new account, where the name only has to be
            // non-empty, then calls Register with the plain password and without the waiting
            // overlay.
            string account = accountField_Register.text;
            string password = passwordField_Register.text;
            string confirmPassword = confirmPasswordField_Register.text;
            if (account == "" || password == "" || confirmPassword == "")
            {
                LoginResult("账号或密码不能为空，请重新输入！");
                return;
            }
            else if (password.Length > 12 || password.Length < 6)
            {
                LoginResult("密码长度有误，输入想要注册的密码，6-12位数字或字母");
                return;
            }
            else
            {
                for (int i = 0; i < password.Length; i++)
                {
                    string checkStr = password[i].ToString();
                    byte[] ascArray = System.Text.Encoding.ASCII.GetBytes(checkStr);
                    int asc = ascArray[0];
                    if (!((asc >= 48 && asc <= 57) || (asc >= 65 && asc <= 90) || (asc >= 97 && asc <= 122)))
                    {
                        LoginResult("密码格式有误，输入想要注册的密码，6-12位数字或字母");
                        return;
                    }
                }
                //字母数字
                if (password == confirmPassword)
                {
                    DALMEVIA.WDManager.Register(account, password, 1);
                }
                else
                {
                    LoginResult("两次密码输入不一致，请重新输入");
                }
            }
        }

        /// <summary>
        /// Accepts a 6 to 12 character name. An 11-digit all-digit name passes at once as a phone
        /// account. Otherwise every character must be a digit, a letter or ASCII 33-43, and at
        /// least one must be a letter or from 33-43. Examples: abc123 passes; 123456 fails the
        /// must-contain-a-letter rule; ab_123 fails because '_' is 95; 12345678901 passes as a
        /// phone number.
        /// </summary>
        private bool AccountFormatCheck(string account)
        {
            if (account == "")
            {
                LoginResult("账号名不能为空");
                return false;
            }
            else if (account.Length > 12 || account.Length < 6)
            {
                LoginResult("账号名长度需为6-12位");
                return false;
            }
            else
            {
                // The phone test runs after the length test, so an 11-digit name has already
                // passed the 6 to 12 range.
                bool ifPhoneAccount = PhoneFormatCheckNoInfo(account);
                Debug.Log("ifPhoneAccount=====008==="+ifPhoneAccount);
                if (ifPhoneAccount)
                {
                    return true;
                }

                bool ifhave = false;
                for (int i = 0; i < account.Length; i++)
                {
                    string checkStr = account[i].ToString();
                    byte[] ascArray = System.Text.Encoding.ASCII.GetBytes(checkStr);
                    int asc = ascArray[0];
                    
                    // Outer test: the character is allowed at all; inner test: it counts toward
                    // the letter requirement, which digits alone never meet.
                    if ((asc >= 33 && asc <= 43) || (asc >= 48 && asc <= 57) || (asc >= 65 && asc <= 90) || (asc >= 97 && asc <= 122))
                    {
                        if ((asc >= 33 && asc <= 43) || (asc >= 65 && asc <= 90) || (asc >= 97 && asc <= 122))
                        {
                            ifhave = true;

                        }
                    }
                    else
                    {
                        LoginResult("账号名必须是英文或者数字的组合");
                        return false;
                    }
                }
                if (!ifhave)
                {
                    LoginResult("账号名必须至少包含一个英文字母");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Password rule: non-empty, 6 to 12 characters, each an ASCII digit or letter. Examples:
        /// abc12 fails on length with 5 characters; abc12! fails because '!' is 33, outside the
        /// ranges; abc123 passes. Each failure shows its reason through LoginResult.
        /// </summary>
        private bool PasswordFormatCheck(string password)
        {
            if (password == "")
            {
                LoginResult("密码不能为空");
                return false;
            }
            else if (password.Length > 12 || password.Length < 6)
            {
                LoginResult("密码长度需为6-12位");
                return false;
            }
            else
            {
                for (int i = 0; i < password.Length; i++)
                {
                    string checkStr = password[i].ToString();
                    byte[] ascArray = System.Text.Encoding.ASCII.GetBytes(checkStr);
                    int asc = ascArray[0];
                    if (!((asc >= 48 && asc <= 57) || (asc >= 65 && asc <= 90) || (asc >= 97 && asc <= 122)))
                    {
                        LoginResult("密码必须是英文或者数字");
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Silent form of PhoneFormatCheck: exactly 11 characters, all ASCII digits, with no
        /// message; AccountFormatCheck uses it to let phone-number names through.
        /// </summary>
        private bool PhoneFormatCheckNoInfo(string phone)
        {
            if (phone.Length!=11)
            {
                return false;
            }
           
            for (int i = 0; i < phone.Length; i++)
            {
                string checkStr = phone[i].ToString();
                byte[] ascArray = System.Text.Encoding.ASCII.GetBytes(checkStr);
                int asc = ascArray[0];
                if (!(asc >= 48 && asc <= 57) )
                {
                    return false;
                }                
            }
            return true;            
        }
        //手机号码：长度11位，只包含数字
        private bool PhoneFormatCheck(string phone)
        {
            // Same rule as PhoneFormatCheckNoInfo but shows a message on failure; an empty string
            // gets its own message before the length test would reject it.
            if (phone == "")
            {
                LoginResult("手机号码不能为空");
                return false;
            }          
            else if (phone.Length!=11)
            {
                LoginResult("手机号码格式错误");
                return false;
            }
            else
            {
                for (int i = 0; i < phone.Length; i++)
                {
                    string checkStr = phone[i].ToString();
                    byte[] ascArray = System.Text.Encoding.ASCII.GetBytes(checkStr);
                    int asc = ascArray[0];
                    if (!(asc >= 48 && asc <= 57) )
                    {
                        LoginResult("手机号码格式错误");
                        return false;
                    }                
                }
                return true;
            }
        }

        private bool CodeFormatCheck(string code)
        {
            // Only presence is checked; any non-empty code passes whatever its length or
            // characters.
            if (code == "")
            {
                LoginResult("验证码不能为空");
                return false;
            }
            return true;
        }
        //UI显示控制
        public void MelreniaUIControl(MelreniaUIEnum melreniaUi)
        {
            // Shows one screen. It first activates the root panel and hides every sub-panel and
            // the three corner buttons, then enables what the chosen screen needs, records the
            // previous screen in lastUI and the new one in currentUI, and shows Back on every
            // screen except LoginMain, PhoneBinding, LoginLoading and UserAgreement. The waiting
            // overlay and success banner are not touched.
            loginPanelMelrenia.SetActive(true);
            loginMainPanel.SetActive(false);
            changePassword.SetActive(false);
            userAgreement.SetActive(false);
            phoneBinding.SetActive(false);
            forgetPassword.SetActive(false);
            resetPassword.SetActive(false);
            registerAccount.SetActive(false);
            LoginLoading.SetActive(false);
            CloseBtn.gameObject.SetActive(false);
            CloseAgreementBtn.gameObject.SetActive(false);
            BackBtn.gameObject.SetActive(false);
            registerPhone.SetActive(false);
            // Runs while currentUI still names the old screen, so the emptied line is placed for
            // that screen.
            LoginResult("");
            Debug.Log("melreniaUi=="+melreniaUi);
            switch (melreniaUi)
            {
                case MelreniaUIEnum.None:
                    // None hides the root panel itself; currentUI becomes None.
                    loginPanelMelrenia.SetActive(false);
                    break;
                case MelreniaUIEnum.LoginMain:
                    loginMainPanel.SetActive(true);
                    CloseBtn.gameObject.SetActive(true);
                    // Drawing the account can call MelreniaUIControl(LoginLoading) for an
                    // auto-login; that inner call runs to completion first, and this outer call
                    // then records currentUI as LoginMain.
                    DrawCurrentAccountInput();
                    break;
                case MelreniaUIEnum.LoginMainNew:
                    loginMainPanel.SetActive(true);
                    CloseBtn.gameObject.SetActive(true);
                    DrawCurrentAccountInputNew();
                    break;
                case MelreniaUIEnum.ChangPassword:
                    changePassword.SetActive(true);
                    break;
                case MelreniaUIEnum.UserAgreement:
                    userAgreement.SetActive(true);
                    CloseAgreementBtn.gameObject.SetActive(true);
                    BackBtn.gameObject.SetActive(false);
                    break;
                // Hands off to a second call with lastUI and returns, so the bookkeeping below
                // runs only in that call. Example: RegisterAccount, then UserAgreement, then close
                // gives lastUI UserAgreement and currentUI RegisterAccount, with the typed
                // registration fields kept.
                case MelreniaUIEnum.CloseUserAgreement:
                    userAgreement.SetActive(false);
                    BackBtn.gameObject.SetActive(true);
                    MelreniaUIControl(lastUI);
                    return;
                case MelreniaUIEnum.PhoneBinding:
                    phoneBinding.SetActive(true);
                    break;
                case MelreniaUIEnum.ForgetPassword:
                    forgetPassword.SetActive(true);
                    phoneNumberField_Forget.text = "";
                    codeField_Forget.text = "";
                    break;
				case MelreniaUIEnum.ResetPassword:
                    resetPassword.SetActive(true);
                    break;
                case MelreniaUIEnum.RegisterAccount:
                    registerAccount.SetActive(true);
                    // Registration fields are blanked on entry except when coming back from the
                    // agreement, which keeps what the user typed.
                    if (currentUI != MelreniaUIEnum.UserAgreement)
                    {
                        accountField_Register.text = "";
                        passwordField_Register.text = "";
                        confirmPasswordField_Register.text = "";
                    }
                    break;
                case MelreniaUIEnum.RegisterPhone:
                    registerPhone.SetActive(true);
                    break;
                case MelreniaUIEnum.LoginLoading:
                    LoginLoading.SetActive(true);
                    break;
            }
            lastUI = currentUI;
            currentUI = melreniaUi;
            // Back is shown for every other screen, including None and LoginMainNew, and hidden
            // for these four.
            if (currentUI != MelreniaUIEnum.LoginMain && currentUI != MelreniaUIEnum.PhoneBinding &&
                currentUI != MelreniaUIEnum.LoginLoading && currentUI !=MelreniaUIEnum.UserAgreement)
            {
                BackBtn.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Toggles the loading panel directly, without changing currentUI or lastUI.
        /// </summary>
        private void LoginLoadingUI(bool isShow)
        {
            LoginLoading.SetActive(isShow);
        }
        /// <summary>
        /// Shows or hides the waiting overlay and sets isLock to match, so clicks are blocked while
        /// a request shown this way is pending. Showing also arms the 35-second countdown that
        /// Update uses to unlock a request that gets no reply.
        /// </summary>
        private void TheWaitingHandle(bool isShow)
        {
            theWaiting.SetActive(isShow);
            isLock = isShow;
            if (isShow)
            {
                loadingCountDown = 35f;
            }
        }
        /// <summary>
        /// Replies from DALMEVIA.WDManager.Callback wait here in arrival order until Update handles
        /// them.
        /// </summary>
        private IList<DALMEVIA.WDResult> callBackResultsList = new List<DALMEVIA.WDResult>();
        private void AddCallBackResult(DALMEVIA.WDResult result)
        {
            // Only queues the reply; all UI work for it happens later in MelreniaLoginLogicUpdate.
            callBackResultsList.Add(result);
        }
        //逻辑更新处理
        public void MelreniaLoginLogicUpdate()
        {
            // Handles at most one queued reply per frame, oldest first, then counts down the
            // result and success message timers.
            if (callBackResultsList.Count > 0)
            {
                MelreniaLoginEventHandle(callBackResultsList[0]);
                callBackResultsList.RemoveAt(0);
            }
            // Once the timer passes zero the result line is cleared; LoginResult re-arms it, so
            // this fires again every 5 seconds.
            loginResultExiteTime -= Time.deltaTime;
            if (loginResultExiteTime <= 0)
            {
                LoginResult("");
            }

            loginSuccessResultExiteTime -= Time.deltaTime;
            if (loginSuccessResultExiteTime <= 0) {
                LoginSuccessResult("",0);
            }
        }

        /// <summary>
        /// 登录接口流程接口方法
        /// </summary>
        /// <param name="result">返回结果.</param>
        private void MelreniaLoginEventHandle(DALMEVIA.WDResult result)
        {
            // Turns one server reply into UI changes. The switch on result.Method updates accounts
            // and screens for code 0; then every method except account_list,
            // confirm_reset_password and unbind_device shows its message as a banner or error,
            // codes 408 and 409 put the code-cooldown text on the result line, and the UI is
            // unlocked at the end.
            int code = result.Code;

            Debug.Log("result.Msg===away===test==000=="+result.Method + result.Msg);
            switch (result.Method)
            {
                case "account_list":
                    // Takes the new list and makes its last entry current; with an empty list
                    // currentAccount stays as it was.
                    Accounts = DALMEVIA.WDManager.Accounts;
                    if (Accounts.Count>0)
                    {
                        currentAccount = Accounts[Accounts.Count - 1];
                    }  
                    
                    break;
                case "register":
                    if (code == 0)
                    {
                        // Takes the last entry of the cached list as it stands before the
                        // ReflashAccounts call below, then opens phone binding for it.
                        currentAccount = Accounts[Accounts.Count - 1];
                        MelreniaUIControl(MelreniaUIEnum.PhoneBinding);
                        ReflashAccounts();
                    }
                    break;
                case "auto_register":
                    if (code == 0)
                    {
                        handleAccount = new WDAccount();
                        // The reply JSON supplies name, uid, the crypted password and npass, which
                        // DrawCurrentAccountInputNew then shows as plain text; int.Parse throws if
                        // uid is not an integer string. The LoginMainNew screen goes on to the
                        // screenshot and IntoGame.
                        handleAccount.Name = result.Json["name"].ToString();
                        handleAccount.ID = int.Parse(result.Json["uid"].ToString());
                        handleAccount.CryptedPassword = result.Json["password"].ToString();
                        handleAccount.RulePassword = result.Json["npass"].ToString();
                        currentAccount = handleAccount;
                        MelreniaUIControl(MelreniaUIEnum.LoginMainNew);
                        ReflashAccounts();

                        // Ends the overlay that AutoRegister forced on through ifShowLoad.
                        ifShowLoad = false;
                        LoginScene.Instance.showBtn = false;
                    }
                    break;
                case "register_phone":
                    if (code == 0)
                    {
                        handleAccount = new WDAccount();
                        handleAccount.Name = result.Json["name"].ToString();
                        handleAccount.ID = int.Parse(result.Json["uid"].ToString());
                        handleAccount.CryptedPassword = result.Json["password"].ToString();
                        currentAccount = handleAccount;

                        // A phone registration enters the game straight away and closes the panel;
                        // no binding step follows.
                        Manager.EventManager.Instance.RaiseEvent("IntoGame", null, null, true);
                        MelreniaUIControl(MelreniaUIEnum.None);
                        ReflashAccounts();
                    }
                    break;
                case "login":
                    if (code == 0)
                    {
                        // A third-party login is recognised by loginThirdParty still being set
                        // when the reply arrives: the list is reloaded, the form drawn, the
                        // returned uid, name and nickname written into currentAccount, and
                        // IntoLoginGame raised instead of IntoGame. The break skips the
                        // account-login steps below but not the message step after the switch.
                        if (Channel.ChannelManager.loginThirdParty != "")
                        {
                            Debug.Log("第三方登录方法 =====start==");
                            ReflashAccounts();
                            DrawCurrentAccountInput();
                            currentAccount.ID = int.Parse(result.Json["uid"].ToString());
                            currentAccount.Name = result.Json["name"].ToString();
                            currentAccount.NickName = result.Json["nickname"].ToString();
                            Manager.EventManager.Instance.RaiseEvent("IntoLoginGame", null, null, true);
                            Channel.ChannelManager.loginThirdParty = "";
                            break;


                        }

                        // Account login: handleAccount, set when the request was sent, receives
                        // the uid and bind flag and becomes current; bool.Parse accepts only true
                        // or false text, in any letter case.
                        handleAccount.ID = int.Parse(result.Json["uid"].ToString());
                        handleAccount.BindPhone = bool.Parse(result.Json["bind"].ToString());
                        currentAccount = handleAccount;

                        // Right after a password change, a login with that account opens phone
                        // binding if it is unbound instead of entering the game; every other login
                        // raises IntoGame.
                        if (currentAccount.Name == changePasswordAccount)
                        {
                            changePasswordAccount = "";
                            bool ifBindPhone = handleAccount.BindPhone;
                            if (!ifBindPhone)
                            {
                                MelreniaUIControl(MelreniaUIEnum.PhoneBinding);
                            }
                            else
                            {
                                Manager.EventManager.Instance.RaiseEvent("IntoGame", null, null, true);
                            }
                        }
                        else
                        {
                            Manager.EventManager.Instance.RaiseEvent("IntoGame", null, null, true);
                        }
                        ReflashAccounts();
                        // Restores placeholder mode for the next time the main screen is drawn.
                        isDefaultPassword = true;
                    }
                    break;
                case "request_bind_phone":
                    if (code == 0)
                    {

                    }
                    break;
                case "confirm_bind_phone":
                    if (code == 0)
                    {
                        Manager.EventManager.Instance.RaiseEvent("IntoGame", null, null, true);
                        ReflashAccounts();
                    }
                    break;
                case "change_password":
                    if (code == 0)
                    {
                        // The server returns the new crypted password; it becomes handleAccount's,
                        // the account is made current, and its name is kept in
                        // changePasswordAccount for the binding check on its next login. The main
                        // screen is then drawn with it.
                        handleAccount.CryptedPassword = result.Json["password"].ToString();
                        currentAccount = handleAccount;
                        changePasswordAccount = currentAccount.Name;
                        MelreniaUIControl(MelreniaUIEnum.LoginMain);
                        ReflashAccounts();
                    }

                    break;
                case "request_reset_password":
                    if (code == 0)
                    {
                        
                    }
                    break;
                case "confirm_reset_password":
                    if (code == 0)
                    {
                        // Stores the crypted password the server returns, which ConfirmResetBtn
                        // later sends as the old password, and opens the reset screen.
                        handleAccount.CryptedPassword = result.Json["password"].ToString();
                        MelreniaUIControl(MelreniaUIEnum.ResetPassword);
                        ReflashAccounts();
                    }
                    break;
                case "unbind_device":
                    if (code == 0)
                    {
                        ReflashAccounts();
                    }
                    break;
            }
            // These three methods show no banner or error text; all others do. Example: a login
            // reply with code 0 shows its Msg on the centred banner, an auto_register reply with
            // code 0 shows it at y 340, and a failed register reply shows its Msg on the result
            // line.
            if (result.Method != "account_list" && result.Method != "confirm_reset_password" && result.Method != "unbind_device")
            {
                if (code == 0)
                {
                    Debug.Log("result.Msg===away===test==" + result.Method + result.Msg);
                    LoginSuccessResult(result.Msg, 0);
                    if (result.Method == "auto_register")
                    {
                        LoginSuccessResult(result.Msg, 1);
                    }
                    else
                    {
                        LoginSuccessResult(result.Msg, 0);
                    }
                }
                else
                {
                    if (code == 709)
                    {
                        // Code 709 is shown as a red notification through CommonManager instead of
                        // on the result line.
                        string op_act = string.Format("<color=red>{0}</color>", result.Msg);
                        Manager.CommonManager.Instance.openNotify(op_act);
                    }
                    else
                    {
                        LoginResult(result.Msg);
                    }
                    
                    Debug.Log("result.Msg===away===test002==" + result.Method + result.Msg);
                }
            }
            // Applies to every method, the three excluded above included, and overwrites any
            // message just shown.
            if (code == 408 || code == 409)
            {
                LoginResult("验证码5分钟可获取1次");
            }
            // Unlocks the UI and hides the overlay whatever the code was.
            TheWaitingHandle(false);
        }
        //刷新账号
        private void ReflashAccounts()
        {
            // Asks WDManager to reload its accounts and takes its list again, so Accounts reflects
            // the reload as soon as this returns.
            DALMEVIA.WDManager.LoadAccounts();
            Accounts = DALMEVIA.WDManager.Accounts;
        }

        //获取WDAccount根据名字
        private WDAccount GetWdAccount(string name)
        {
            // Reloads the list first, then returns the first account with exactly that name, or
            // null when none matches.
            ReflashAccounts();
            foreach (WDAccount account in Accounts)
            {
                if (account.Name == name)
                {
                    return account;
                }
            }
            return null;
        }
        //生成md5
        public string CreateMD5Hash(string input)
        {
            // Hashes the ASCII bytes of the input with MD5 and returns the 16-byte digest as 32
            // lowercase hexadecimal characters; X2 writes each byte as two uppercase digits, hence
            // the final ToLower. Non-ASCII characters are encoded as '?' before hashing.
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString().ToLower();
        }
        // 自定义游戏内
        private void EventHandle(string name,object args)
        {
            // Listener on EventManager, added in Awake: onOKButtonClick does what ClickOKBtn does,
            // and MelreniaLoginDestory removes this listener.
            switch (name)
            {
                case "onOKButtonClick":
                    intoGameFlag = true;
                    MelreniaUIControl(MelreniaUIEnum.LoginMain);
                    break;
                case "MelreniaLoginDestory":
                    Destory();
                    break;
                default:
                    break;
            }
        }
        //自定义游戏内
        public void ClickOKBtn()
        {
            // Opens the main screen with an auto-login request: if DrawCurrentAccountInput shows
            // the current or saved account, it logs in after 3 seconds unless cancelled.
            intoGameFlag = true;
            MelreniaUIControl(MelreniaUIEnum.LoginMain);
        }
        public void AutoRegister()
        {
            // Keeps the waiting overlay forced on until the auto_register reply succeeds or
            // ShowLoad is called, then simulates a click on the auto-register button so the
            // request goes through the same handler, which drops it while isLock is set.
            ifShowLoad = true;
            Debug.Log("theWaiting.SetActive======2001");
            MelreniaLoginClick(autoRegisterBtn.gameObject);
            Debug.Log("autoRegisterBtn.gameObject======2002");
        }
        public void ShowLoad() {
            // Stops Update from forcing the waiting overlay; an overlay already shown stays until
            // TheWaitingHandle hides it.
            ifShowLoad = false;
        }

        //============================================================
        private void Awake()
        {
            // Subscribes to the event bus and the WDManager callback and reads the saved wd_userid
            // before building the UI, so a reply delivered during the account load at the end of
            // GetLoginMelreniaUIComponent is already queued and defaultName is ready for the first
            // draw.
            Manager.EventManager.Instance.Event += EventHandle;
            defaultName = Loader.UserDataManager.UserDataExist("wd_userid") ? Loader.UserDataManager.GetUserData("wd_userid") : "";
            DALMEVIA.WDManager.Callback += AddCallBackResult;
            GetLoginMelreniaUIComponent();
            
        }
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        public void Update()
        {
            // Handles queued replies and message timers first, then keeps the overlay on while
            // ifShowLoad is set and enforces the request timeout.
            MelreniaLoginLogicUpdate();
            if (ifShowLoad)
            {
                theWaiting.SetActive(true);
            }
            //处理卡顿
            if (loadingCountDown > 0)
            {
                // Counts down from the 35 seconds set by TheWaitingHandle(true); at zero it
                // unlocks the UI and shows a timeout message on the result line.
                loadingCountDown -= Time.deltaTime;
                if (loadingCountDown <= 0)
                {
                    loadingCountDown = 0f;
                    TheWaitingHandle(false);
                    LoginResult("等待超时！");
                }
            }
        }
        /// <summary>
        /// Removes only the EventManager listener added in Awake; the WDManager.Callback
        /// subscription stays in place.
        /// </summary>
        public void Destory()
        {
            Manager.EventManager.Instance.Event -= EventHandle;
        }
    }
}
