/*
 * Drives a lobby panel with two views: a notice about accumulated play time, and a form for
 * entering a name and an identity number. initFCMUI picks the view, with state 0 opening the form
 * and any other value showing the notice. Confirming the form checks the input locally. Then, in
 * the Login state, it hands the data to LobbyManager and raises "FcmLogin"; otherwise it sends a
 * remote "fcm" call whose result returns through the "callbackFcmHandler" event. gotoLoginFlag,
 * set by the last notice tier, makes closing the panel switch the lobby to Login.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using SSJJ.Manager;
using Loader;
using UnityEngine.Events;
using SSJJ.Data;

namespace SSJJ.Lobby
{
    public class FcmUI : MonoBehaviour
    {
        /// <summary>
        /// Set only by the time-10 notice and cleared by a successful remote confirmation;
        /// closeThis reads it to decide whether to force the login state.
        /// </summary>
        private bool gotoLoginFlag = false;

        private Transform fcm;
        private Transform notice;
        private InputField nameInput;
        private InputField IDInput;
        private Transform OKpanel;

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        public void Awake()
        {
            // The notice view is expected to be the second child of this object.
            notice = transform.GetChild(1);
            notice.Find("gotofcm").GetComponent<Button>().onClick.AddListener(new UnityAction(openFcm));
            notice.Find("closeBtn0").GetComponent<Button>().onClick.AddListener(new UnityAction(closeThis));

            // Paired with the removal in OnDestroy so the shared EventManager stops calling into
            // this panel once it is destroyed.
            EventManager.Instance.Event += eventHandler;
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private void openFcm()
        {
            notice.gameObject.SetActive(false);

            // The form is looked up and its buttons wired only on the first open, so reopening
            // does not add the same listeners again.
            if (fcm == null)
            {
                fcm = transform.Find("fcm");
                fcm.Find("gotofcm").GetComponent<Button>().onClick.AddListener(new UnityAction(confirmFcm));
                fcm.Find("closeBtn0").GetComponent<Button>().onClick.AddListener(new UnityAction(closeThis));
            }

            fcm.gameObject.SetActive(true);
        }

        private void openNotice(int time)
        {
            notice.gameObject.SetActive(true);
            Text noticeText = notice.Find("noticeText").GetComponent<Text>();
            // The value -1 gets fixed text and keeps whatever text color was set before.
            if (time == -1)
            {
                noticeText.text = "您还处于不健康游戏时间，为了您的健康，您现在无法登录游戏。直到您的累计下线时间满5小时后，才能恢复正常。";
            }
            else
            {
                StringBuilder content = new StringBuilder();
                content.Append("您累计在线时间已满");
                // time counts half-hour units, so a value of 7 shows 3.5 hours.
                content.Append(1.0f * time / 2);
                content.Append("小时。");
                // Values 6 through 9 add the yellow warning, exactly 10 adds the red one, and any
                // other value shows only the hours in white.
                if (time >= 6 && time < 10)
                {
                    content.Append("您已经进入疲劳游戏时间，您的游戏收益将降为正常值的50％，为了您的健康，请尽快下线休息，做适当身体活动，合理安排学习生活。");
                    noticeText.color = Color.yellow;
                }
                else if (time == 10)
                {
                    content.Append("您已进入不健康游戏时间，为了您的健康，请您立即下线休息。如不下线，您的身体将受到损害，无法进入游戏，直到您的累计下线时间满5小时后，才能恢复正常。");
                    noticeText.color = Color.red;
                    // Makes the next closeThis move the lobby to the Login state.
                    gotoLoginFlag = true;
                }
                else
                {
                    noticeText.color = Color.white;
                }
                noticeText.text = content.ToString();
            }
        }

        public void initFCMUI(int state)
        {
            if (state == 0)
            {
                openFcm();
            }
            else
            {
                openNotice(state);
            }
        }

        private void confirmFcm()
        {
            nameInput = fcm.Find("nameInput").GetComponent<InputField>();
            IDInput = fcm.Find("IDInput").GetComponent<InputField>();
            string name = nameInput.text;
            // An empty name passes this check but is then rejected by the length check below.
            if(!IsChinese(name))
            {
                CommonManager.Instance.popWordY( "姓名包含非法字符",-100);
                return;
            }

            if (name.Length < 2 || name.Length > 6)
            {
                CommonManager.Instance.popWordY("姓名长度非法", -100);
                return;
            }

            // Lowercasing lets an uppercase X in the last position pass the checks below.
            string id = IDInput.text.ToLower();
            if (id.Length != 18)
            {
                CommonManager.Instance.popWordY("身份证号格式错误，代码0", -100);
                return;
            }
            for (int i = 0; i < id.Length; i++)
            {
                // Every position must be a digit, except that the final position may also be 'x'.
                if ((id[i] < '0' || id[i] > '9') && (i != 17 || id[i] != 'x'))
                {
                    CommonManager.Instance.popWordY("身份证号格式错误，代码01", -100);
                    return;
                }
            }
            // The weighted sum of the first 17 digits modulo 11 indexes ai to give the expected
            // last character; a remainder of 2, for example, expects 'x'. The loop above
            // guarantees these 17 characters are digits.
            int[] wi = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            string ai = "10x98765432";
            int sumi = 0;
            for (int i = 0; i < 17; i++)
                sumi += wi[i] * (id[i] - '0');
            sumi = sumi % 11;
            Debug.Log(ai[sumi]);
            if (id[17] != ai[sumi])
            {
                CommonManager.Instance.popWordY("身份证号格式错误，代码02", -100);
                return;
            }
            // Server time minus 18 years is packed into the same year-month-day integer as the
            // eight digits starting at index 6, where month 3 and day 5 add 305. A larger birth
            // value means the person is younger than 18.
            System.DateTime date = LobbyTimeManager.Instance.getServerTime().AddYears(-18);
            int birth = int.Parse(id.Substring(6, 8));
            int dayDiff = date.Year * 10000 + date.Month * 100 + date.Day;
            if (dayDiff < birth)
            {
                CommonManager.Instance.popWordY("对不起，您还未满18周岁", -100);
                return;
            }
            // During login the data is stored for the login flow; otherwise it goes to the server
            // and a loading view waits for the callback.
            if (LobbyManager.Instance.State == LobbyState.Login)
            {
                LobbyManager.Instance.needFcmConfirm(name, id);
                EventManager.Instance.RaiseEvent("FcmLogin", null, null, true);
            }
            else
            {
                CommonManager.Instance.openLoading(2);
                LobbyManager.Instance.callRemoteParams("fcm", name, id);
            }
        }

        private void closeFcm()
        {
            if (fcm != null)
                fcm.gameObject.SetActive(false);
        }

        private void closeThis()
        {
            closeFcm();
            gameObject.SetActive(false);

            // The switch is skipped when the lobby is already in the Login state.
            if (gotoLoginFlag && LobbyManager.Instance.State != LobbyState.Login)
                gotoLogin();
        }

        private void eventHandler(string name, object args)
        {
            if (name == "callbackFcmHandler")
            {
                CommonManager.Instance.closeLoading();
                // Any result other than 1 only removes the loading view and leaves the form open.
                int ret = int.Parse(args as string);
                if (ret == 1)
                {
                    fcm.gameObject.SetActive(false);
                    openOKPanel();

                    // A confirmed submission cancels the forced return to login.
                    gotoLoginFlag = false;
                }
            }
        }

        private void openOKPanel()
        {
            OKpanel = transform.Find("OKpanel");
            OKpanel.gameObject.SetActive(true);
            OKpanel.Find("closeBtn0").GetComponent<Button>().onClick.AddListener(new UnityAction(closeThis));
            OKpanel.Find("OK").GetComponent<Button>().onClick.AddListener(new UnityAction(closeThis));
        }

        public bool IsChinese(string CString)
        {
            char[] cNum = CString.ToCharArray();
            for (int i = 0; i < cNum.Length; i++)
            {
                // Accepts only characters from 0x4E00 to 0x9FBB, the CJK Unified Ideographs range;
                // an empty string returns true.
                if (cNum[i] < 0x4E00 || cNum[i] > 0x9FBB)
                {
                    return false;
                }
            }
            return true;
        }

        private void gotoLogin()
        {
            LobbyManager.Instance.State = LobbyState.Login;
            LobbyManager.Instance.Scene.setGotoScene(false);
        }


    }
 }
