/*
 * Singleton front for the shared preparation-phase UI, forwarding scroll text, the loading panel,
 * notices, floating words, popup windows, masks, a two-button panel and a password panel to the
 * CommonUI held in _commonUI. Many methods return silently when _commonUI is null. popScrollText,
 * closePopScrollText, setScrollHeight, openLoading, setUICamera, popWindow with an explicit
 * parent, OpenMask, CloseMask and the two-button and password methods call it directly, so
 * _commonUI must be assigned before any of them is used.
 */
using System;
using System.Text;
using SSJJ.Model.Weapon;
using SSJJ.Common;
using SSJJ.Channel;
using Loader;
using UnityEngine;

namespace SSJJ.Manager
{
    /// <summary>
    /// 准备过程中的公用UI界面管理类
    /// </summary>
    public partial class CommonManager  : MonoBehaviour
    {
        /// <summary>
        /// Only this field constructs the class, since the constructor is private.
        /// </summary>
        private static CommonManager instance = new CommonManager();

        public void StartGame(int serverTime)
        {


        }
        public static CommonManager Instance
        {
            get { return instance; }
        }

        public CommonUI _commonUI;

        #region 滚动条=======================================================
        /// <summary>
        /// 是否显示奖励 会挡住其他UI 别的UI在出现的时候 回自动关掉
        /// </summary>
        public bool isShowPopWindow = false;
        
        private CommonManager()
        {


        }

        public void Update()
        {

        }

        public void showRechargePayUI(bool if_show, int amount, string product, int quantity)
        {

        }

        /// <summary>
        /// 弹出滚动文字
        /// </summary>
        /// <param name="s"></param>
        public void popScrollText(string s, float time = 7f)
        {
            // A time of 0 becomes 10; the text is shown only when the current channel enables the
            // rolling board, and otherwise the call does nothing.
            if (time == 0)
            {
                time = 10;
            }
            if (ChannelManager.CurrentChannel.ShowRollingBoard)
                _commonUI.popScrollText(s, time);
        }

        /// <summary>
        /// 关闭滚动文字
        /// </summary>
        public void closePopScrollText()
        {
            _commonUI.closePopScrollText();
        }

        /// <summary>
        /// 设置滚动条高度
        /// </summary>
        /// <param name="h"></param>
        public void setScrollHeight(float h)
        {
            _commonUI.setScrollHeight(h);
        }
        #endregion 


        #region 加载条===============================================================

        /// <summary>
        /// 打开加载panel
        /// </summary>
        /// <param name="t">该panel的生命期</param>
        public void openLoading(float t = 10)
        {

            _commonUI.openLoading(t);
        }

        /// <summary>
        /// 关闭加载panel
        /// </summary>
        public void closeLoading()
        {
            if (_commonUI == null)
                return;
            _commonUI.closeLoading();
        }
        #endregion

        #region 提示框

        /// <summary>
        /// 打开提示框
        /// </summary>
        /// <param name="s"></param>
        public void openNotify(string s)
        {
            if (_commonUI == null)
                return;
            // The single-argument form passes 0 as the time and no close action.
            _commonUI.openNotify(s, 0);
        }

        /// <summary>
        /// 打开提示框 在某个时间关闭
        /// </summary>
        /// <param name="s"></param>
        public void openNotify(string s, int time, UnityEngine.Events.UnityAction closeEvent = null)
        {
            if (_commonUI == null)
                return;
            _commonUI.openNotify(s, time, closeEvent);
        }
        #endregion 

        #region 自动消失的 飘字

        /// <summary>
        /// 飘的字
        /// </summary>
        /// <param name="s"></param>
        public void popWord(string s, string color = "red", float time = 2f)
        {
            if (_commonUI == null)
                return;
            // CommonUI.popWord takes time before color, so the arguments are reordered here.
            _commonUI.popWord(s, time, color);
        }

        /// <summary>
        /// 提示下个版本
        /// </summary>
        public void popNextVersion()
        {
            if (_commonUI == null)
                return;
            // Sets the floating-word height to -50 before showing the localized string with id
            // 662, using popWord's default color and time.
            Instance.setPopWordYW(-50f);
            Instance.popWord(getStr(662));

        }

        /// <summary>
        /// 在指定高度弹出飘字
        /// </summary>
        public void popWordY(string s, float y = -100f)
        {
            if (_commonUI == null)
                return;
            // Sets the height and then shows s with popWord's defaults, red and 2.
            Instance.setPopWordYW(y);
            Instance.popWord(s);
        }

        /// <summary>
        /// 设置弹出框位置宽度
        /// </summary>
        /// <param name="y"></param>
        /// <param name="w"></param>
        public void setPopWordYW(float y, float w = 600f)
        {
            if (_commonUI == null)
                return;
            _commonUI.setPopWordY(y);

        }

        public void setUICamera(Camera c)
        {

            _commonUI.setUICamera(c);
        }
        #endregion

        #region 弹出相应界面
        public void popWindow(Transform t)
        {
            if (_commonUI == null)
                return;

            // Passes the window's current parent as the parent argument.
            _commonUI.popWindow(t, t.parent);
        }

        public void popWindow(Transform t, Transform parent)
        {

            _commonUI.popWindow(t, parent);
        }

        public void closePopWindow()
        {
            if (_commonUI == null)
                return;
            _commonUI.closePopWindow();
        }

        /// <summary>
        /// 弹出来以后点击黑色阴影区域
        /// </summary>
        /// <param name="ua"></param>
        public void setMaskAction(UnityEngine.Events.UnityAction ua)
        {
            if (_commonUI == null)
                return;
            _commonUI.popWindowCloseAction(ua);

        }

        public void closeBlur()
        {
            if (_commonUI == null)
                return;
            // Only clears CommonUI's needBlur flag; no other call is made.
            _commonUI.needBlur = false;

        }

        public void OpenMask()
        {

            _commonUI.OpenMask();
        }

        public void CloseMask()
        {
            _commonUI.CloseMask();


        }
        #endregion 
        string getStr(int id)
        {
            // Looks up localized text by numeric id through LanguageManager.
            return LanguageManager.GetString(id);
        }

        #region 2按钮界面
        /// <summary>
        /// 打开2button的面板
        /// </summary>
        /// <param name="info"></param>
        /// <param name="button1"></param>
        /// <param name="button2"></param>
        /// <param name="action1"></param>
        /// <param name="action2"></param>
        public void open2ButtonPanel(string info, string button1, string button2, UnityEngine.Events.UnityAction action1, UnityEngine.Events.UnityAction action2)
        {
            _commonUI.open2ButtonPanel(info, button1, button2, action1, action2);
        }

        /// <summary>
        /// 关闭打开的2button的面板
        /// </summary>
        public void close2ButtonPanel()
        {
            _commonUI.close2ButtonPanel();
        }
        #endregion

        #region 密码组队邀请界面
        public void popPasswordPanel(Action<string> okBtnAct,Action<string> cancelAct=null)
        {
            _commonUI.PopPasswordPanel(okBtnAct, cancelAct);
        }

        public void closePasswordPanel()
        {
            _commonUI.ClosePasswordPanel();
        }

        public bool passwordPanelIsShow()
        {
            return _commonUI.PasswordIsShow();
        }
        #endregion
    }
}
