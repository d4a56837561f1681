/*
 * Builds the lobby mail panel from the mail proxy's list, shows one selected mail in a detail
 * pane, and lets the player claim attachments or delete mails through remote calls. Awake resolves
 * every widget by hierarchy path and subscribes to EventManager. Start then runs the DrawMailList
 * coroutine, which fills mailEntities (mail id to row and bean) before the first mail's content,
 * the count and the collect-all button are drawn. Claiming updates the bean's flags locally at
 * once and adds amounts to currency totals and a gift queue; DrawReceiveAttachmentPopup reports
 * those and then clears them. Deletion is split in two: DeteleMail only sends the request, and
 * eventHandler removes the row when the mail_deteleMail result arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Sprites;
using System.Text;
using Loader;
using SSJJ.Manager;
using LitJson;
using SSJJ.Model;
using SSJJ.Utility;
using System.Linq;
using SSJJ.UI;
using System;


namespace SSJJ.Lobby
{
    /// <summary>
    /// Needs a hierarchy containing every child path used in Awake, since a missing path throws
    /// there. Scene must be assigned before Start runs, because Start hides its LobbyTop.
    /// </summary>
    public class MailUI : MonoBehaviour
    {
        /// <summary>
        /// Lobby scene that hosts this panel. Start hides its top bar, and Exit uses it to switch
        /// back to the idle lobby state.
        /// </summary>
        public LobbyScene Scene;

        private Image exitBtn;

        private GameObject mailContent;

        private GameObject mailItem;

        private Image BG;

        private Text contentTheme;

        private Text contentDate;

        private Text contentCountdown;

        private Text contentFromer;

        private Text contentText;

        private RectTransform contentRT;

        private RectTransform line;

        private RectTransform attachment;

        private RectTransform attachmentscrollview;

        /// <summary>
        /// Highlight image of the row currently selected. It is null until the first MailClick,
        /// which then moves it from row to row.
        /// </summary>
        private Image lastSelected;

        private Image hotKeyReceiveBtn;

        private Text mailCountInfo;

        private GameObject receiveAttachmentPopup;

        private GameObject attachmentFrameItem;

        private Image loadingPanel;

        private Image loading;

        private Button deteleButton;

        /// <summary>
        /// Reset to false at the start of each HotKeyReceive and set to true once any mail's pack
        /// is claimed in that pass. It decides whether the batched remote call and popup happen.
        /// </summary>
        private bool isHotKeyReveice = false;

        /// <summary>
        /// Id of the mail shown in the detail pane, set by DrawContent. 0 means none is shown, and
        /// DeteleMail refuses to act on 0.
        /// </summary>
        private long currentMailId = 0;

        /// <summary>
        /// Mail beans taken from the lobby's mail proxy in Awake. The count is shown as n/50,
        /// CanClickHotKey scans it, and successful deletes remove beans from it.
        /// </summary>
        private List<MailBean> mails;

        /// <summary>
        /// Attachment tiles cloned by DrawContent for the mail on display. DrawContent destroys all
        /// of them before it draws another mail.
        /// </summary>
        private List<GameObject> lastAttachmentItems;

        /// <summary>
        /// Mail id to row GameObject and bean, filled by DrawMailList and shrunk by the delete
        /// event. DeteleMail, MailClick and ReceivePack do nothing for an id that is missing here.
        /// </summary>
        private Dictionary<long, MailEntity> mailEntities;

        /// <summary>
        /// giftContent strings of mails claimed since the last popup. ReceivePack enqueues them and
        /// DrawReceiveAttachmentPopup drains the queue completely.
        /// </summary>
        private Queue<string> receivedAttachmentInfo = new Queue<string>();

        /// <summary>
        /// Running totals of gold, gp and money from claimed mails (this field and the next two).
        /// DrawReceiveAttachmentPopup reports each positive total and then resets it to 0.
        /// </summary>
        private int goldNumber = 0;

        private int gpNumber = 0;

        private int moneyNumber = 0;



        /// <summary>
        /// Pairs a list row with its bean, so clicks and server callbacks that only know an id can
        /// reach both.
        /// </summary>
        private class MailEntity
        {
            public GameObject go;
            public MailBean bean;

            public MailEntity(GameObject go, MailBean bean)
            {
                this.go = go;
                this.bean = bean;
            }
        }

        /// <summary>
        /// Shorthand for a localized string lookup by numeric id.
        /// </summary>
        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Hides the three templates (mail row, attachment tile, popup) so only their clones are
        /// ever visible. OnDestroy undoes the EventManager subscription made here.
        /// </summary>
        private void Awake()
        {
            this.BG = this.transform.Find("BG").gameObject.GetComponent<Image>();
            BG.raycastTarget = true;
            // BG, ExitBtn, HotKeyReceiveBtn and LoadingPanel all route to CommonClick, which
            // dispatches on the object's name. BG and LoadingPanel match no case there, so
            // clicking them triggers nothing.
            UGUIEventListener.Get(this.BG.gameObject).onClick = CommonClick;
            this.exitBtn = this.transform.Find("ExitBtn").gameObject.GetComponent<Image>();
            UGUIEventListener.Get(this.exitBtn.gameObject).onClick = CommonClick;
            this.mailContent = this.transform.Find("MailList/Scroll View/Viewport/Content").gameObject;
            this.mailItem = this.transform.Find("MailList/Scroll View/Viewport/Content/MailItem").gameObject;
            // The inactive row template stays inside Content; DrawMailList clones it once per
            // mail.
            mailItem.SetActive(false);

            this.contentTheme = this.transform.Find("MailContent/Theme/Text").GetComponent<Text>();
            this.contentDate = this.transform.Find("MailContent/Date/Text").GetComponent<Text>();
            this.contentCountdown = this.transform.Find("MailContent/Date/Countdown").GetComponent<Text>();
            this.contentFromer = this.transform.Find("MailContent/From/Text").GetComponent<Text>();
            this.contentText = this.transform.Find("MailContent/Content/Text Scroll View/Viewport/Content").
                        GetComponent<Text>();
            this.contentRT = this.transform.Find("MailContent/Content/Text Scroll View").GetComponent<RectTransform>();
            this.line = this.transform.Find("MailContent/Content/Line").GetComponent<RectTransform>();
            this.attachment = this.transform.Find("MailContent/Content/Attachment").GetComponent<RectTransform>();
            this.attachmentscrollview = this.transform.Find("MailContent/Content/Attachment Scroll View").GetComponent<RectTransform>();

            this.hotKeyReceiveBtn = this.transform.Find("MailList/MailInfo/HotKeyReceiveBtn").GetComponent<Image>();
            UGUIEventListener.Get(this.hotKeyReceiveBtn.gameObject).onClick = CommonClick;
            this.mailCountInfo = this.transform.Find("MailList/MailInfo/MailCountInfo").GetComponent<Text>();
            this.receiveAttachmentPopup = this.transform.Find("ReceiveAttachmentPopup").gameObject;
            receiveAttachmentPopup.SetActive(false);

            this.attachmentFrameItem = this.transform.Find("MailContent/Content/Attachment Scroll View/Viewport/Content/AttachmentFrameItem").gameObject;
            attachmentFrameItem.SetActive(false);

            this.deteleButton = this.transform.Find("MailContent/DeteleButton").GetComponent<Button>();
            this.deteleButton.GetComponentInChildren<Text>().text = getStr(3701);
            // currentMailId is read when the button is clicked, not when the listener is added, so
            // the button targets whichever mail DrawContent displayed last.
            this.deteleButton.onClick.AddListener(delegate
            {
                DeteleMail(currentMailId);
            }
            );

            this.loadingPanel = this.transform.Find("LoadingPanel").GetComponent<Image>();
            UGUIEventListener.Get(this.loadingPanel.gameObject).onClick = CommonClick;
            this.loading = this.loadingPanel.transform.Find("Loading").GetComponent<Image>();

            mailEntities = new Dictionary<long, MailEntity>();
            lastAttachmentItems = new List<GameObject>();
            mails = LobbyManager.Instance.mailProxy.mailList;

            // Without this subscription the delete result would never reach eventHandler, and
            // neither the row nor the loading overlay would be cleared.
            EventManager.Instance.Event += eventHandler;

        }

        /// <summary>
        /// Runs after Awake, so every widget is resolved before the list is built. The list is
        /// built over several frames by the coroutine.
        /// </summary>
        private void Start()
        {
            StartCoroutine(DrawMailList());
            Scene.LobbyTop.SetActive(false);
        }


        /// <summary>
        /// Only sends the request; the row and bean are removed later in eventHandler if the server
        /// reports success. A mail that has a pack (mailPackId != 0) still unclaimed
        /// (receivePackFlag == 0) cannot be deleted, and an id not in mailEntities does nothing.
        /// </summary>
        void DeteleMail(long id)
        {
            if (id == 0)
            {
                CommonManager.Instance.openNotify("没有可删除的邮件");
                return;
            }
            if (mailEntities.ContainsKey(id))
            {
                MailBean mailBean = mailEntities[id].bean;
                if (mailBean.receivePackFlag == 0 && mailBean.mailPackId != 0)
                {
                    CommonManager.Instance.openNotify("附件未领取，不能删除邮件");
                    return;
                }

                // This loading overlay is closed in eventHandler when the deletion result arrives,
                // or in OnDestroy if the panel goes first.
                CommonManager.Instance.openLoading();
                ArrayList arrayList = new ArrayList();
                arrayList.Add(id.ToString());
                LobbyManager.Instance.callRemote("deleteMail", arrayList);

            }
        }

        /// <summary>
        /// 检测邮件的有效性 , 超过50封的邮件
        /// 超过50封，领取附件，并删除邮件
        /// </summary>
        private void MailValidityCheck()
        {

            // Sort uses MailBean's default comparison, so that ordering decides which mails fall
            // past the first 50. For each of those, any unclaimed pack is claimed, a delete is
            // requested and the mail is marked read, all without waiting for replies, and then it
            // is dropped locally. For example, 53 mails means indices 50, 51 and 52 are processed,
            // followed by RemoveRange(50, 3).
            mails.Sort();
            if (mails.Count > 50)
            {
                for (int i = 50; i < mails.Count; i++)
                {
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add(mails[i].id.ToString());

                    if (mails[i].mailPackId != 0)
                    {
                        if (mails[i].receivePackFlag == 0)
                        {
                            LobbyManager.Instance.callRemote("getMailPackById", arrayList);
                            mails[i].receivePackFlag = 1;
                        }
                    }
                    LobbyManager.Instance.callRemote("deleteMail", arrayList);
                    mails[i].readFlag = 1;
                }

                mails.RemoveRange(50, mails.Count - 50);
            }

        }

        /// <summary>
        /// Does the same claim-then-delete steps as MailValidityCheck for one mail, then removes
        /// the first list entry whose id matches. Its row GameObject and its mailEntities entry are
        /// not touched here.
        /// </summary>
        private void ReceivePackNDeleteMail(MailBean mail, int index)
        {
            ArrayList arrayList = new ArrayList();
            arrayList.Add(mail.id.ToString());

            if (mail.mailPackId != 0)
            {
                if (mail.receivePackFlag == 0)
                {
                    LobbyManager.Instance.callRemote("getMailPackById", arrayList);
                    mail.receivePackFlag = 1;
                }
            }
            LobbyManager.Instance.callRemote("deleteMail", arrayList);
            mail.readFlag = 1;

            for (int i = 0; i < mails.Count; i++)
            {
                if (mails[i].id == mail.id)
                {
                        mail.readFlag = 1;
                        LobbyManager.Instance.callRemote("deleteMail", arrayList);
                        mails.RemoveAt(i);
                        return;
                }
            }
        }

        /// <summary>
        /// Clones one row per mail and yields after each, so a long list spreads over frames behind
        /// the loading overlay. The first mail's content, the count and the collect-all button
        /// state are drawn only after the loop ends.
        /// </summary>
        private IEnumerator DrawMailList()
        {
          
            OpenLoading();
            foreach (MailBean mail in mails)
            {
              
                var mailGO = GameObject.Instantiate(mailItem);
                mailGO.name = "mail" + mail.id;
                // Assigning parent this way keeps the world transform, so localScale is reset to 1
                // afterwards to undo any scale compensation.
                mailGO.transform.parent = mailContent.transform;
                mailGO.transform.localScale = Vector3.one;
                mailGO.SetActive(true);
                // Dictionary.Add throws on a duplicate mail id, which would stop the coroutine
                // before the overlay closes.
                mailEntities.Add(mail.id, new MailEntity(mailGO, mail));
                DrawMailItem(mail, mailGO, true);
                yield return null;

            }
            CloseLoading();

            DrawFirstMailContent();
            CanClickHotKey();
        }

        /// <summary>
        /// Shows whichever entry the dictionary yields first (its enumeration order is not defined
        /// by the API), or the empty placeholder when there are no mails. It also refreshes the
        /// count, and runs after the list build and after each successful delete.
        /// </summary>
        private void DrawFirstMailContent()
        {

            if (mailEntities.Count > 0)
            {
                foreach (KeyValuePair<long, MailEntity> entity in mailEntities)
                {
                    DrawContent(entity.Value.bean);
                    break;
                }
            }
            else
            {
                DrawContent();
            }
            MailCount();
        }

        private void OpenLoading()
        {
            this.loadingPanel.gameObject.SetActive(true);
        }
        private void CloseLoading()
        {
            this.loadingPanel.gameObject.SetActive(false);
        }
        /// <summary>
        /// Spins the loading icon one full turn per second for as long as this component is
        /// enabled, even while the overlay is hidden.
        /// </summary>
        private void Update()
        {
            loading.transform.Rotate(0, 0, -360 * Time.deltaTime);
        }

        /// <summary>
        /// Shows the list size against the fixed cap, e.g. "12/50"; MailValidityCheck uses the same
        /// cap of 50.
        /// </summary>
        private void MailCount()
        {
            this.mailCountInfo.text = mails.Count.ToString() + "/50";
        }

        /// <summary>
        /// Fills one row from its bean, and is also called again to restyle a row after it is
        /// clicked or claimed. isListDraw is true only for the first draw from DrawMailList, so the
        /// row's select listener is added once.
        /// </summary>
        private void DrawMailItem(MailBean mail, GameObject mailGO, bool isListDraw = false)
        {
            Image selected = mailGO.transform.Find("Selected").GetComponent<Image>();
            // The highlight is hidden on each redraw; MailClick turns it back on afterwards for
            // the selected row.
            selected.gameObject.SetActive(false);
            if (isListDraw)
            {
                Button mailBGBtn = mailGO.transform.Find("MailBG").GetComponent<Button>();
                mailBGBtn.onClick.AddListener(delegate { MailClick(mail); });
            }


            Text theme = mailGO.transform.Find("Theme/Text").GetComponent<Text>();
            Text from = mailGO.transform.Find("From/Text").GetComponent<Text>();
            Image receiveBtn = mailGO.transform.Find("ReceiveBtn").GetComponent<Image>();
            Image attachment = mailGO.transform.Find("Attachment").GetComponent<Image>();

            // Row titles and senders are cut to 6 characters plus "..."; the detail pane allows
            // 16.
            theme.text = TextLenght(mail.title, 6);

            // An empty or null sender shows localized string 555 in a fixed color in place of a
            // name.
            if (string.IsNullOrEmpty(mail.fromer))
            {
                from.text = ("<color=#e88e00>" + getStr(555) + "</color>");
            }
            else
            {
                from.text = TextLenght(mail.fromer, 6);
            }
            // Rows with a pack show the attachment icon and the receive button. An unclaimed pack
            // gets a click that calls ReceivePack; a claimed pack gets the grey button sprite,
            // string 558 as its label and the grey attachment icon.
            if (mail.mailPackId != 0)
            {
                attachment.gameObject.SetActive(true);
                receiveBtn.gameObject.SetActive(true);
                Button receiveBtnButton = mailGO.transform.Find("ReceiveBtn").GetComponent<Button>() ?? mailGO.transform.Find("ReceiveBtn").gameObject.AddComponent<Button>();

                if (mail.receivePackFlag == 0)
                {
                    receiveBtnButton.onClick.AddListener(delegate { ReceivePack(mail); });
                }
                else
                {
                    receiveBtn.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");
                    Text receiveBtnText = receiveBtn.transform.Find("Text").GetComponent<Text>();
                    receiveBtnText.text = "<color=#3a3a3aff>" + getStr(558) + "</color>";
                    attachment.sprite = AssetManager.GetSprite("Scenes/scene_lobby_mail", "attachment_gray");
                }
            }
            else
            {
                attachment.gameObject.SetActive(false);
                receiveBtn.gameObject.SetActive(false);
            }

            // Read mails (readFlag != 0) have their theme and sender labels, and the Theme and
            // From parents' own texts, wrapped in an extra color tag. A mail stays read once this
            // code has set readFlag.
            if (mail.readFlag != 0)//read
            {
                Text themeT = mailGO.transform.Find("Theme").GetComponent<Text>();
                Text fromT = mailGO.transform.Find("From").GetComponent<Text>();

                themeT.text = "<color=#919191ff>" + themeT.text + "</color>";
                fromT.text = "<color=#919191ff>" + fromT.text + "</color>";
                theme.text = "<color=#919191ff>" + theme.text + "</color>";
                if (string.IsNullOrEmpty(mail.fromer))
                {
                    from.text = "<color=#919191ff>" + getStr(555) + "</color>";
                }
                else
                {
                    from.text = "<color=#919191ff>" + from.text + "</color>";
                }

            }

        }

        /// <summary>
        /// Because this dispatches by GameObject name, renaming one of these objects in the prefab
        /// removes its action without any error. "ReceiveAttachmentPopup" is the name given to each
        /// popup clone, so clicking one destroys it, and "bg" destroys its parent object.
        /// </summary>
        private void CommonClick(GameObject go)
        {
            switch (go.name)
            {
                case "ExitBtn":
                    Exit();
                    break;
                case "HotKeyReceiveBtn":
                    HotKeyReceive();
                    break;
                case "ReceiveAttachmentPopup":
                    GameObject.Destroy(go);
                    break;
                case "AlertOkBtn":
                    GameObject.Destroy(go);
                    break;
                case "bg":
                    GameObject.Destroy(go.transform.parent.gameObject);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Shows the mail's content. If the mail is unread, it marks it read locally and sends
        /// changeReadFlag without waiting for a reply, then redraws the row in its read style.
        /// Finally it moves the selection: the old row's MailBG image is re-enabled and its
        /// highlight hidden, while the new row's MailBG is disabled and its highlight shown.
        /// </summary>
        void MailClick(MailBean bean)
        {
            if (mailEntities.ContainsKey(bean.id))
            {
                MailBean mail = mailEntities[bean.id].bean;
                GameObject mailGO = mailEntities[bean.id].go;
                DrawContent(bean);
                if (mail.readFlag == 0)
                {
                    mail.readFlag = 1;
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add(mail.id.ToString());
                    LobbyManager.Instance.callRemote("changeReadFlag", arrayList);
                }
                DrawMailItem(mail, mailGO, false);

                // lastSelected is typed as a Unity object, so this check uses Unity's overloaded
                // comparison: a row destroyed by a delete counts as null, and the else branch runs
                // without touching it.
                if (null != lastSelected)
                {
                    lastSelected.transform.parent.Find("MailBG").GetComponent<Image>().enabled = true;
                    lastSelected.gameObject.SetActive(false);
                    lastSelected = mailGO.transform.Find("Selected").GetComponent<Image>();
                    lastSelected.transform.parent.Find("MailBG").GetComponent<Image>().enabled = false;
                    lastSelected.gameObject.SetActive(true);
                }
                else
                {
                    lastSelected = mailGO.transform.Find("Selected").GetComponent<Image>();
                    lastSelected.transform.parent.Find("MailBG").GetComponent<Image>().enabled = false;
                    lastSelected.gameObject.SetActive(true);
                }

            }

        }

        /// <summary>
        /// Claims a mail's attachment at most once, because receivePackFlag is set before anything
        /// else and a repeat call skips the whole block. Amounts come from the content JSON; for
        /// example, {"gold":100,"gp":5} adds 100 to goldNumber and 5 to gpNumber. A value that is
        /// not an integer makes int.Parse throw. A single claim sends getMailPackById, shows the
        /// popup and restyles the collect-all button at once. HotKeyReceive passes true instead and
        /// batches these steps.
        /// </summary>
        void ReceivePack(MailBean bean, bool isHotKey = false)
        {
            if (mailEntities.ContainsKey(bean.id))
            {
                MailBean mail = mailEntities[bean.id].bean;
                GameObject mailGO = mailEntities[bean.id].go;
                if (mail.receivePackFlag == 0)
                {
                    mail.receivePackFlag = 1;
                    receivedAttachmentInfo.Enqueue(mail.giftContent);

                    JsonData j = JsonMapper.ToObject(mail.content);
                    if (j.Keys.Contains("gp"))
                    {
                        gpNumber += int.Parse(j["gp"].ToString());
                    }
                    if (j.Keys.Contains("gold"))
                    {
                        goldNumber += int.Parse(j["gold"].ToString());
                    }
                    if (j.Keys.Contains("money"))
                    {
                        moneyNumber += int.Parse(j["money"].ToString());
                    }
                    // MailClick selects and redraws the row, which now shows the claimed style
                    // because the flag was set above.
                    MailClick(bean);

                    if (!isHotKey)
                    {
                        ArrayList arrayList = new ArrayList();
                        arrayList.Add(mail.id.ToString());
                        LobbyManager.Instance.callRemote("getMailPackById", arrayList);
                        DrawReceiveAttachmentPopup();
                        CanClickHotKey();
                    }
                }

            }
        }

        /// <summary>
        /// Claims every unclaimed pack in mailEntities locally, then sends a single getAllMailPacks
        /// request and shows one combined popup, but only if at least one mail was claimed. The
        /// button is restyled in every case. Since each claim runs MailClick, the last mail claimed
        /// in enumeration order ends up selected.
        /// </summary>
        void HotKeyReceive()
        {
            isHotKeyReveice = false;
            foreach (KeyValuePair<long, MailEntity> entity in mailEntities)
            {
                if (entity.Value.bean.receivePackFlag == 0 && entity.Value.bean.mailPackId != 0)
                {
                    this.ReceivePack(entity.Value.bean, true);
                    isHotKeyReveice = true;
                }
            }
            if (isHotKeyReveice)
            {
                LobbyManager.Instance.callRemote("getAllMailPacks", null);
                DrawReceiveAttachmentPopup();
            }
            CanClickHotKey();
        }

        /// <summary>
        /// Only changes the button's look: yellow when some mail in the list has a pack (mailPackId
        /// &gt; 0) still unclaimed, grey otherwise. The click still reaches HotKeyReceive either
        /// way, and with nothing to claim that call sends nothing.
        /// </summary>
        void CanClickHotKey()
        {
            bool canReceive = false;
            foreach (var m in mails)
            {
                if (m.mailPackId > 0 && m.receivePackFlag == 0)
                {
                    canReceive = true;
                    break;
                }
            }
            if (canReceive)
            {
                this.hotKeyReceiveBtn.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Yellow");
            }
            else
            {
                this.hotKeyReceiveBtn.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", "ButtonBG_Grey");

            }
        }

        /// <summary>
        /// Clones the inactive popup template next to itself and builds one text from the
        /// accumulated totals and the queued gift strings. Both are cleared as they are used, so
        /// the next popup starts empty.
        /// </summary>
        void DrawReceiveAttachmentPopup()
        {
            GameObject panel = GameObject.Instantiate(receiveAttachmentPopup);
            panel.SetActive(true);
            panel.name = "ReceiveAttachmentPopup";
            panel.transform.parent = receiveAttachmentPopup.transform.parent;
            panel.transform.localScale = Vector3.one;
            RectTransform panelRT = panel.GetComponent<RectTransform>();
            // Zeroes the top-right offset and the minimum anchor; the other anchor and offset
            // values come from the template.
            panelRT.offsetMax = Vector2.zero;
            panelRT.anchorMin = Vector2.zero;
            UGUIEventListener.Get(panel).onClick = CommonClick;

            //title
            Text title = panel.transform.FindChild("AlertBg/bg/Text (1)").GetComponent<Text>();
            title.text = LanguageManager.GetString(313);

            Button alertOkBtn = panel.transform.Find("AlertBg/AlertOkBtn").GetComponent<Button>();
            // The OK button passes the panel itself, so CommonClick matches the clone's name and
            // destroys the whole popup rather than just the button.
            alertOkBtn.onClick.AddListener(delegate { CommonClick(panel); });
           
            Text text = panel.transform.Find("AlertBg/Text Scroll View/Viewport/Content").GetComponent<Text>();


            text.text = "";
            string result = "";
            // Each positive total adds "name*amount" followed by a full-width comma and is then
            // reset. For example, gold 100 and gp 5 produce the gold string, "*100，GP*5，".
            if (moneyNumber > 0) //Attachment
            {
                result += getStr(2686) + "*" + moneyNumber + "，"; 
                moneyNumber = 0;
            }
            if (goldNumber > 0)
            {
                result += getStr(646) + "*" + goldNumber + "，"; 
               goldNumber = 0;
            }
            if (gpNumber > 0)
            {
                result +="GP*" + gpNumber + "，";
               gpNumber = 0;
            }

         
            if (receivedAttachmentInfo.Count > 0)
            {
                // Drains the queue completely, skipping null or empty entries, so every mail
                // claimed since the last popup is listed once.
                while (receivedAttachmentInfo.Count > 0)
                {
                    string giftContent = receivedAttachmentInfo.Dequeue();

                    if (!String.IsNullOrEmpty(giftContent))
                    {
                        JsonData j = JsonMapper.ToObject(giftContent);
                        // The four fields are parallel '|'-separated lists, and entry i is
                        // type[i], num[i], tid[i], time[i]. For example, type "1|3", num "1|2",
                        // tid "10|20", time "0|3600" gives weapon 10 with the string 453 label and
                        // no count, then stuff item 20 with ToDHM(3600) and "*2". The num, tid and
                        // time lists must be at least as long as type, or indexing throws.
                        string[] type = j["type"].ToString().Split('|');
                        string[] num = j["num"].ToString().Split('|');
                        string[] tid = j["tid"].ToString().Split('|');
                        string[] time = j["time"].ToString().Split('|');

                        for (int i = 0; i < type.Length; i++)
                        {
                            
                            if (!String.IsNullOrEmpty(type[i]))
                            {
                                string result1 = "";
                                if (type[i] == "1")
                                {

                                    // Template ids are looked up by integer key, so a tid that is
                                    // not numeric or not in the table throws here and stops the
                                    // popup text.
                                    TplShopWeaponItem itemWeapon = TplManager.Instance.getShopWeapon()[int.Parse(tid[i])];

                                    result1 += itemWeapon.name;
                                    // Weapon names take a color from their template's color grade
                                    // 1 to 5; any other grade gets a fallback color.
                                    switch (itemWeapon.color)
                                    {
                                        case 1:
                                            result1 = "<color=#3dbc46>" + result1 + "</color>";
                                            break;

                                        case 2:
                                            result1 = "<color=#67bcf7>" + result1 + "</color>";
                                            break;
                                        case 3:
                                            result1 = "<color=#da7ae5>" + result1 + "</color>";
                                            break;
                                        case 4:
                                            result1 = "<color=#efa86e>" + result1 + "</color>";
                                            break;
                                        case 5:
                                            result1 = "<color=#fcd77c>" + result1 + "</color>";
                                            break;

                                        default:
                                            result1 = "<color=#cacaca>" + result1 + "</color>";
                                            break;

                                    }

                                    // A time of "0" shows string 453; any other value is read as
                                    // seconds and shortened to its largest unit by ToDHM.
                                    if (time[i] == "0")
                                    {
                                        result1 = result1 + "(" + this.getStr(453) + ")";
                                    }
                                    else
                                    {
                                        result1 = result1 + "(" + ToDHM(int.Parse(time[i])) + ")";
                                    }

                                    // A count of exactly "1" is left out; any other value appends
                                    // "*n".
                                    if (num[i] != "1")
                                    {
                                        result1 =result1  + "*" + num[i];
                                    }
                                    result1 += "，";
                                }
                                else if (type[i] == "2")
                                {
                                    TplShopAvatar itemAvatar = TplManager.Instance.getShopAvatar()[int.Parse(tid[i])];
                                    result1 += itemAvatar.name;
                                    if (time[i] == "0")
                                    {
                                        result1 = result1 + "(" + this.getStr(453) + ")";
                                    }
                                    else
                                    {
                                        result1 = result1 + "(" + ToDHM(int.Parse(time[i])) + ")";
                                    }

                                    if (num[i] != "1")
                                    {
                                        result1 = result1 + "*" + num[i];
                                    }
                                    result1 += "，";
                                }
                                else if (type[i] == "3")
                                {
                                    result1 += TplManager.Instance.getShopStuffItem()[int.Parse(tid[i])].name;
                                    if (time[i] == "0")
                                    {
                                        result1 = result1 + "(" + this.getStr(453) + ")";
                                    }
                                    else
                                    {
                                        result1 = result1 + "(" + ToDHM(int.Parse(time[i])) + ")";
                                    }
                                    if (num[i] != "1")
                                    {
                                        result1 = result1 + "*" + num[i];
                                    }
                                    result1 += "，";
                                }
                                else if (type[i] == "4")
                                {

                                }
                                // Type 4 and unrecognised types leave result1 empty, so they add
                                // nothing to the text.
                                result += result1;
                            }
                        }

                    }
                }
            }

            // The trailing full-width comma is trimmed. If nothing was collected, only string 565
            // and the colon remain.
            text.text = this.getStr(565) + ":\n" + result.TrimEnd('，');

        }

        /// <summary>
        /// Redraws the detail pane. Passing null shows placeholder string 1792, clears the other
        /// fields and sets currentMailId to 0, so delete is refused. For a bean whose id is not in
        /// mailEntities, only the old tiles are removed and everything else is left as it was.
        /// </summary>
        void DrawContent(MailBean bean = null)
        {
            // Removes tiles from the end of the list. Destroy itself is deferred to the end of the
            // frame, but the list is emptied at once, so new tiles never mix with old entries.
            while (lastAttachmentItems.Count > 0)
            {
                int i = lastAttachmentItems.Count - 1;

                GameObject.Destroy(lastAttachmentItems[i]);
                lastAttachmentItems.RemoveAt(i);
            }

            if (null == bean)
            {
                currentMailId = 0;
                contentTheme.text = this.getStr(1792);
                contentDate.text = ("");
                contentCountdown.text = "";
                contentFromer.text = "";
                contentText.text = "";

                return;
            }


            if (mailEntities.ContainsKey(bean.id))
            {
                currentMailId = bean.id;
                MailBean mail = mailEntities[bean.id].bean;

                contentTheme.text = TextLenght(mail.title, 16);
                // dateline / 1000 is handed to GetTime as Unix seconds, converted to local time,
                // and formatted as yyyy-MM-dd with invariant culture, so digits and separators do
                // not vary by locale.
                contentDate.text = GetTime((mail.dateline / 1000).ToString()).ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                // Seconds left in a 30-day window starting at dateline. A negative value shows
                // string 1793. Otherwise ToDHM plus string 1794 is shown; for example, a mail from
                // 29 days ago gives about 86400 seconds, which is displayed as 1 day.
                int re = MailResidualTime((mail.dateline / 1000).ToString());
                if (re < 0)
                {
                    contentCountdown.text = "<color=#ff0000ff>" + this.getStr(1793) + "</color>";
                }
                else
                {
                    contentCountdown.text = ("<color=#e63f12ff>(" + ToDHM(re) + this.getStr(1794) + ")</color>");
                }
                if (string.IsNullOrEmpty(mail.fromer))
                {
                    contentFromer.text = ("<color=#e88e00ff>" + this.getStr(555) + "</color>");
                }
                else
                {
                    contentFromer.text = TextLenght(mail.fromer, 16);
                }
                // Without a pack, the body text fills 342 units at y 0 and the divider line, label
                // and attachment scroll view are hidden. With a pack it shrinks to half, 171
                // units, and moves up to y 85.5 (half of 171), leaving the lower half for tiles.
                if (mail.mailPackId == 0)
                {
                    line.gameObject.SetActive(false);
                    attachment.gameObject.SetActive(false);
                    this.attachmentscrollview.gameObject.SetActive(false);
                    this.contentRT.anchoredPosition = new Vector2(this.contentRT.anchoredPosition.x, 0);
                    this.contentRT.sizeDelta = new Vector2(this.contentRT.sizeDelta.x, 342);
                }
                else
                {
                    this.line.gameObject.SetActive(true);
                    this.attachment.gameObject.SetActive(true);
                    this.attachmentscrollview.gameObject.SetActive(true);
                    this.contentRT.anchoredPosition = new Vector2(this.contentRT.anchoredPosition.x, 85.5f);
                    this.contentRT.sizeDelta = new Vector2(this.contentRT.sizeDelta.x, 171);

                }


                if (mail.mailPackId != 0)
                {
                    string[] itemIds = mail.content.Split('|');

                    // With a pack, content must parse as JSON and contain a content field, because
                    // only the no-pack branch falls back to raw text. The optional gp, gold and
                    // money fields each add one currency tile, in that order.
                    JsonData j = JsonMapper.ToObject(mail.content);

                    if (j.Keys.Contains("gp"))
                    {
                        GameObject item = GameObject.Instantiate(attachmentFrameItem);
                        item.transform.parent = attachmentFrameItem.transform.parent;
                        item.SetActive(true);
                        item.transform.localScale = Vector3.one;
                        Image frame = item.transform.Find("Icon").GetComponent<Image>();
                        Text attachmentTime = item.transform.Find("Time").GetComponent<Text>();
                        Text attachmentNumber = item.transform.Find("Number").GetComponent<Text>();
                        Text attachmentName = item.transform.Find("Name").GetComponent<Text>();

                        frame.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "GP");
                        attachmentName.text = "GP";
                        attachmentNumber.text = j["gp"].ToString();
                        attachmentTime.text = "";

                        SpriteProvider.setImageSize(frame, new Vector2(160, 92), true);
                        lastAttachmentItems.Add(item);

                    }
                    if (j.Keys.Contains("gold"))
                    {
                        GameObject item = GameObject.Instantiate(attachmentFrameItem);
                        item.transform.parent = attachmentFrameItem.transform.parent;
                        item.SetActive(true);
                        item.transform.localScale = Vector3.one;
                        Image frame = item.transform.Find("Icon").GetComponent<Image>();
                        Text attachmentTime = item.transform.Find("Time").GetComponent<Text>();
                        Text attachmentNumber = item.transform.Find("Number").GetComponent<Text>();
                        Text attachmentName = item.transform.Find("Name").GetComponent<Text>();

                        frame.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Gold");
                        attachmentName.text = LanguageManager.GetString(646);
                        attachmentNumber.text = j["gold"].ToString();
                        attachmentTime.text = "";

                        SpriteProvider.setImageSize(frame, new Vector2(160, 92), true);
                        lastAttachmentItems.Add(item);

                    }
                    if (j.Keys.Contains("money"))
                    {
                        GameObject item = GameObject.Instantiate(attachmentFrameItem);
                        item.transform.parent = attachmentFrameItem.transform.parent;
                        item.SetActive(true);
                        item.transform.localScale = Vector3.one;
                        Image frame = item.transform.Find("Icon").GetComponent<Image>();
                        Text attachmentTime = item.transform.Find("Time").GetComponent<Text>();
                        Text attachmentNumber = item.transform.Find("Number").GetComponent<Text>();
                        Text attachmentName = item.transform.Find("Name").GetComponent<Text>();

                        frame.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "Money");
                        attachmentName.text = LanguageManager.GetString(2686);
                        attachmentNumber.text = j["money"].ToString();
                        attachmentTime.text = "";

                        SpriteProvider.setImageSize(frame, new Vector2(160, 92), true);
                        lastAttachmentItems.Add(item);
                    }

                    this.contentText.text = j["content"].ToString();

                }
                else
                {
                    // Mails without a pack may carry plain text: if parsing or the content lookup
                    // throws, the raw string is shown as it is.
                    try
                    {
                        JsonData j = JsonMapper.ToObject(mail.content);
                        this.contentText.text = j["content"].ToString();
                    }
                    catch
                    {
                        this.contentText.text = mail.content;
                    }
                }


                int itemCount = 0;

                // Gift items use the same parallel '|' lists as the popup and get one tile each,
                // placed after any currency tiles. Empty type entries are skipped.
                if (!string.IsNullOrEmpty(mail.giftContent))
                {
                    JsonData j = JsonMapper.ToObject(mail.giftContent);
                    string[] type = j["type"].ToString().Split('|');
                    string[] num = j["num"].ToString().Split('|');
                    string[] tid = j["tid"].ToString().Split('|');
                    string[] time = j["time"].ToString().Split('|');

                    for (int i = 0; i < type.Length; i++)
                    {

                        if (!string.IsNullOrEmpty(type[i]))
                        {
                            GameObject item = GameObject.Instantiate(attachmentFrameItem);
                            item.transform.parent = attachmentFrameItem.transform.parent;
                            item.SetActive(true);
                            item.transform.localScale = Vector3.one;
                            Image bg = item.transform.GetComponent<Image>();
                            Image frame = item.transform.Find("Icon").GetComponent<Image>();
                            Text attachmentTime = item.transform.Find("Time").GetComponent<Text>();
                            Text attachmentNumber = item.transform.Find("Number").GetComponent<Text>();
                            Text attachmentName = item.transform.Find("Name").GetComponent<Text>();
                            itemCount++;

                            string atType = type[i];
                            string atTid = tid[i];
                         
                            if (atType == "1")//weapon
                            {
                                frame.sprite = SpriteProvider.getSprite(1, int.Parse(atTid), 0);

                                TplShopWeaponItem itemWeapon = TplManager.Instance.getShopWeapon()[int.Parse(atTid)];
                                if (int.Parse(atType) == 1)
                                {
                                    WeaponNameColor.SetColorName(attachmentName.gameObject, itemWeapon.color);

                                }
                                else
                                {
                                    WeaponNameColor.SetColorName(attachmentName.gameObject, 0);

                                }
                                attachmentName.text = itemWeapon.name;
                                attachmentNumber.text = num[i];
                                string st = time[i];
                                // "0" shows string 453 in a highlight color; any other value is
                                // seconds, shortened by ToDHM to days, hours or minutes.
                                if (st == "0")
                                {
                                    attachmentTime.text = ("<color=#E88E00FF>" + this.getStr(453) + "</color>");
                                }
                                else
                                {
                                    attachmentTime.text = ToDHM(int.Parse(st));
                                }
                            }
                            else if (atType == "2")  //Avatar
                            {
                                frame.sprite = SpriteProvider.getSprite(int.Parse(atType), int.Parse(atTid), 0);
                                TplShopAvatar itemAvatar = TplManager.Instance.getShopAvatar()[int.Parse(atTid)];
                                WeaponNameColor.SetColorName(attachmentName.gameObject, 0);
                                attachmentName.text = itemAvatar.name;
                                attachmentNumber.text = num[i];
                                string st = time[i];
                                if (st == "0")
                                {
                                    attachmentTime.text = "<color=#E88E00FF>" + this.getStr(453) + "</color>";
                                }
                                else
                                {
                                    attachmentTime.text = ToDHM(int.Parse(st));
                                }
                            }
                            else if (atType == "3")
                            {
                                frame.sprite = SpriteProvider.getSprite(int.Parse(atType), int.Parse(atTid), 0);
                                attachmentName.text = TplManager.Instance.getShopStuffItem()[int.Parse(atTid)].name;
                                attachmentNumber.text = num[i];
                                string st = time[i];
                                if (st == "0")
                                {
                                    attachmentTime.text = "<color=#E88E00FF>" + (this.getStr(453)) + "</color>";
                                }
                                else
                                {
                                    attachmentTime.text = ToDHM(int.Parse(st));

                                }
                            }
                            else if (atType == "4")
                            {
                                attachmentName.text = "暂无";
                                attachmentNumber.text = num[i];
                                attachmentTime.text = "";
                            }
                            SpriteProvider.setImageSize(frame, new Vector2(160, 92), true);
                            lastAttachmentItems.Add(item);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Cuts a string longer than lenght and appends "..."; for example, "ABCDEFGHIJ" with
        /// lenght 6 becomes "ABCDEF...". A null str throws.
        /// </summary>
        private string TextLenght(string str, int lenght)
        {
            if (str.Length > lenght)
            {
                return str.Substring(0, lenght) + "...";
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// Appending seven zeros multiplies the seconds by 10^7, the number of 100-nanosecond ticks
        /// in a second, so TimeSpan(lTime) equals that many seconds. For example, "86400" becomes
        /// 864000000000 ticks, which is one day after the epoch. The epoch is moved to local time
        /// first. The input must be a string of digits.
        /// </summary>
        private DateTime GetTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }
        /// <summary>
        /// Adds 30 days (2,592,000 s) to the start time in seconds and subtracts the current
        /// seconds since 1970-01-01, cast to int. A result below zero means the window has passed.
        /// </summary>
        private int MailResidualTime(string fromTime)
        {
            long overtime = long.Parse(fromTime);
            overtime += 30L * 24 * 3600;//30 days
            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long seconds = (long)ts.TotalSeconds;
            long remainTime = overtime - seconds;
            return (int)remainTime;
        }

        /// <summary>
        /// Returns only the largest whole unit, followed by localized string 437, 547 or 549. For
        /// example, 90000 s is 25 h and returns 1 day; 5400 s returns 1 hour; 300 s returns 5
        /// minutes. A negative input smaller in size than an hour gives 0 or negative minutes.
        /// </summary>
        private string ToDHM(int s)
        {
            int hourTime = s / 3600;//(h)(*3600)
            int dayTime = hourTime / 24;//d

            if (dayTime > 0)
            {
                return (dayTime + LanguageManager.GetString(437));
            }
            else
            {
                int minuteTime = (s - hourTime * 3600) / 60;//m
                if (hourTime > 0)
                {
                    return (hourTime + LanguageManager.GetString(547));
                }
                else
                {
                    return (minuteTime + getStr(549));
                }
            }
        }
        /// <summary>
        /// 设置图像的大小，保证图像的尺寸正好能充满指定的框
        /// 要求给出的框和图像具有相同的中心，且各个图素填满整个图像。
        /// padding格式：（X_left, Y_bottom, X_right, Y_top）
        /// </summary>
        private void SetImageSize(Image frame, Image image)
        {
            if (image != null && image.sprite != null)
            {
                // Starts from the sprite's native size, then subtracts the sprite's padding on
                // each side, so only its visible part is compared with the frame.
                image.SetNativeSize();
                float frameWidth = frame.rectTransform.sizeDelta.x;
                float frameHeight = frame.rectTransform.sizeDelta.y;

                float imageWidth = image.GetComponent<RectTransform>().sizeDelta.x;
                float imageHeight = image.GetComponent<RectTransform>().sizeDelta.y;

                Vector4 padding = DataUtility.GetPadding(image.sprite);      //对应9grid资源
                imageWidth = imageWidth - padding.x - padding.z;
                imageHeight = imageHeight - padding.y - padding.w;

                // A zero frame dimension means fitting by the other dimension alone; in these two
                // cases the result is applied as localScale rather than as sizeDelta.
                if (frameWidth == 0)
                {
                    (image.GetComponent<RectTransform>()).localScale = new Vector3(frameHeight / imageHeight, frameHeight / imageHeight, 1);
                }
                else if (frameHeight == 0)
                {
                    (image.GetComponent<RectTransform>()).localScale = new Vector3(frameWidth / imageWidth, frameWidth / imageWidth, 1);
                }
                else
                {
                    // Content with a taller aspect ratio than the frame is fitted by height,
                    // otherwise by width. For example, a 160x92 frame (ratio 0.575) and 100x100
                    // content (ratio 1) scale by 92/100, giving 92x92 when there is no padding.
                    if (imageHeight / imageWidth > frameHeight / frameWidth)
                    {
                        Vector2 size3D = (image.GetComponent<RectTransform>()).sizeDelta;
                        size3D.x = size3D.x * (frameHeight / imageHeight);
                        size3D.y = size3D.y * (frameHeight / imageHeight);
                        (image.GetComponent<RectTransform>()).sizeDelta = size3D;
                    }
                    else
                    {
                        //比较图片和缩略图的宽高比例， 来确定最终缩放比
                        Vector2 size3D = (image.GetComponent<RectTransform>()).sizeDelta;
                        size3D.x = size3D.x * (frameWidth / imageWidth);
                        size3D.y = size3D.y * (frameWidth / imageWidth);
                        (image.GetComponent<RectTransform>()).sizeDelta = size3D;
                    }
                }
            }
        }

        private void Exit()
        {
            // Sets the scene's AutoPopLvUp flag before switching back to LobbyState.Idle.
            Scene.AutoPopLvUp = true;

            this.Scene.GotoUISync(LobbyState.Idle, 0, false);
        }

        /// <summary>
        /// Handles server replies relayed through EventManager. For mail_deteleMail, parameters[0]
        /// is the mail id and parameters[1] a result code. Code 0 removes the bean, the row and the
        /// dictionary entry, then redraws the pane with the first remaining mail; any other code
        /// only closes the loading overlay.
        /// </summary>
        void eventHandler(string name, object args)
        {
            if (name == "onCallbackGetMailPackById")
            {
                if (isHotKeyReveice)
                {
                }
            }
            else if (name == "mail_deteleMail")
            {
                CommonManager.Instance.closeLoading();
                common.net.APC Args = args as common.net.APC;
                long mailId = long.Parse(Args.parameters[0].ToString());
                int value = int.Parse(Args.parameters[1].ToString());
                if (value == 0)
                {
                    if (mailEntities.ContainsKey(mailId))
                    {
                        if (mails.Contains(mailEntities[mailId].bean))
                        {

                            mails.Remove(mailEntities[mailId].bean);
                        }
                        // DestroyImmediate removes the row at once instead of at the end of the
                        // frame, so it is gone before the pane and count are redrawn.
                        GameObject.DestroyImmediate(mailEntities[mailId].go);
                        mailEntities.Remove(mailId);
                        DrawFirstMailContent();
                    }


                }
            }
        }

        /// <summary>
        /// Unsubscribes so EventManager stops calling into the destroyed panel, closes any loading
        /// overlay left by a pending delete, and unloads the mail bundle that supplied the rows'
        /// grey attachment icon.
        /// </summary>
        void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
            CommonManager.Instance.closeLoading();
            AssetManager.UnloadBundle("Scenes/scene_lobby_mail");
        }
    }
}
