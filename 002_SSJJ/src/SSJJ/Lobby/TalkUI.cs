/*
 * Runs the lobby chat panel: it keeps received messages in one list, draws the ones the current
 * tab wants as rows in a scrolling box, and turns typed text into outgoing messages. Awake finds
 * the panel's widgets and subscribes eventHandler to EventManager, and OnDestroy unsubscribes it.
 * Server replies and pushed messages arrive as named events; eventHandler sends each one to an add
 * method, which stores it with addMessage and draws it with addNewTextToBox. refreshAll clears the
 * box and redraws from AllList using TabIndex and talkPos. sendWord reads sendType to pick
 * whisper, team, world or bugle sending, and most sends become XML passed to
 * LobbyManager.callRemote.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Sound;

namespace SSJJ.Lobby
{
    public class TalkUI : MonoBehaviour
    {
        public LobbyScene Scene;
        private RectTransform moveBox;
        /// <summary>
        /// Wrap settings taken from the template's first text line, so addNewTextToBox can measure
        /// how much of a message fits on one row.
        /// </summary>
        private TextGenerationSettings setting1;
        private TextGenerator textGen1;
        /// <summary>
        /// Y offset where the next row goes. initTalkBox resets it to -7.6, and each row lowers it
        /// by 49 (one line) or 87 (two lines).
        /// </summary>
        private float PosY;
        private GameObject TalkItem;
        /// <summary>
        /// Selected tab, 0 to 3. refreshAll, drawTab and the add methods use it to decide which
        /// messages to draw.
        /// </summary>
        private int TabIndex;
        private Transform selectLabel;
        private InputField inputField;
        private Text placeholder;
        private Text talkLabel;
        private GameObject changeLabel;
        private List<Message> AllList;
        private Button sendBtn;
        private Text sendImg;
        private Text buyImg;
        private Transform TalkMenu;
        private Text MenuName;
        private Text MenuTeamName;
        private Button WhisperBtn;
        private Button AddFriendBtn;
        private Button CopyName;
        private Button AddBlackBtn;
        private GameObject popMask;
        /// <summary>
        /// Send-mode labels, built on first use in changTypeText and indexed by sendType - 1.
        /// Because they are cached, a later setPos does not change the first label.
        /// </summary>
        private string[] types;
        /// <summary>
        /// cacheName and cacheItem hold the row whose menu was clicked while its character info is
        /// fetched by name; showSearchResult uses them when the reply arrives.
        /// </summary>
        private string cacheName;
        private GameObject cacheItem;
        /// <summary>
        /// Character shown in the open TalkMenu, which startPrivateTalk addresses.
        /// </summary>
        private CommonCharInfo talk2CC;

        private Image[] tabBtnsLight = new Image[4];
        private Text[] TabText = new Text[4];
        /// <summary>
        /// talkPos picks which world message type is shown and sent (0 current, 1 room), and posStr
        /// is the language-string id for its label.
        /// </summary>
        private int talkPos = 1;
        private int posStr = 380;
        /// <summary>
        /// Friend whose chat history is being shown. 0 means none is picked and -1 is turned into
        /// talkProxy's current target in init.
        /// </summary>
        private int talk2Cid = 0;
        private int TalkMenuState = 0;
        public int selectLabelState = 0;
        /// <summary>
        /// Count of each category in AllList; removeMessage trims at more than 10 system, 20 world
        /// and 50 team. worldNum counts both current and room messages.
        /// </summary>
        private int systemNum = 0;
        private int worldNum = 0;
        private int TeamNum = 0;
        /// <summary>
        /// Send mode 1 to 4: 1 world, 2 team, 3 whisper and 4 bugle, as used in sendWord and
        /// changTypeText.
        /// </summary>
        private int sendType = 1;
        /// <summary>
        /// Seconds left before another world message may be sent. Update lowers it every frame, and
        /// sendWord sets it to 2 after a world send.
        /// </summary>
        private float timeCD = 0f;
        /// <summary>
        /// Last world text after filtering, kept to reject an identical resend longer than 15
        /// characters.
        /// </summary>
        private string preString = "";
        /// <summary>
        /// Incoming whispers from senders not yet known to friendProxy, kept so showTempTalk can
        /// draw them once getCommonCharInfo answers.
        /// </summary>
        private List<Message> SearchUserMessageCache = new List<Message>();
        /// <summary>
        /// Character info by name, filled from searchCharacterByName replies so a second menu click
        /// on the same name needs no request.
        /// </summary>
        private Dictionary<string, CommonCharInfo> UserInfoCache = new Dictionary<string, CommonCharInfo>();
        /// <summary>
        /// isTalkMenuOpen and selectLabelIsActive are set 0.1 s after their popup opens. After
        /// that, Update closes the popup on the next mouse or touch release.
        /// </summary>
        private bool isTalkMenuOpen = false;
        private float clicky = 0f;
        private bool selectLabelIsActive = false;

        private string getStr(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }

        /// <summary>
        /// Sets the world position and its label id. A value other than 0 or 1 changes talkPos but
        /// keeps the old posStr.
        /// </summary>
        public void setPos(int pos)
        {
            talkPos = pos;
            if (pos == 0) posStr = 590;
            else if (pos == 1) posStr = 380;
        }

        /// <summary>
        /// Finds every widget under child 0 by path, so renaming or reordering the prefab's
        /// children breaks these lookups.
        /// </summary>
        public void Awake()
        {
            LobbyManager.Instance.talkProxy.hasUnReadMessage = false;
            Button closeBtn = transform.GetChild(0).Find("tcloseBtn").GetComponent<Button>();
            closeBtn.onClick.AddListener(onExitButtonClick);
            AllList = new List<Message>();
            Transform root = transform.GetChild(0);
            moveBox = root.Find("talkBox/moveBox").GetComponent<RectTransform>();
            TalkItem = moveBox.Find("talkItem").gameObject;
            Text word1 = TalkItem.transform.Find("word1").GetComponent<Text>();
            // Settings use word1's own size, so measuring with them gives the same wrap point as
            // the row's first text line.
            setting1 = word1.GetGenerationSettings(word1.rectTransform.sizeDelta);
            textGen1 = new TextGenerator();
            // The template is hidden and must stay child 0 of moveBox, because initTalkBox
            // destroys every child after index 0 and addNewTextToBox clones it.
            TalkItem.SetActive(false);

            Transform btns = root.Find("btns");
            for (int i = 0; i < 4; i++)
            {
                // Copy of the loop variable, so each tab listener keeps its own index instead of
                // the loop's final value.
                int tabIndex = i;
                Button tabBtn = btns.GetChild(i).GetComponent<Button>();
                tabBtn.onClick.AddListener(() =>
                {
                    Scene.playBtnSound(BtnSounds.Tab);
                    TabIndex = tabIndex;
                    refreshAll(true);
                    changSendType();
                });
                // Each tab button is expected to have its highlight image at child 2 and its text
                // at child 3.
                tabBtnsLight[i] = tabBtn.transform.GetChild(2).GetComponent<Image>();
                TabText[i] = tabBtn.transform.GetChild(3).GetComponent<Text>();
            }

            Transform bottom = root.Find("bottomBG");
            selectLabel = root.Find("mask/selectLabel");
            for (int i = 1; i < 5; i++)
            {
                // Labels 1 to 4 map directly to send modes 1 to 4.
                int labelType = i;
                Transform label = selectLabel.Find("Label" + i);
                label.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Scene.playBtnSound(BtnSounds.MainClick);
                    sendType = labelType;
                    changTypeText(true);
                });
            }
            selectLabel.gameObject.SetActive(false);

            inputField = bottom.Find("InputField").GetComponent<InputField>();
            placeholder = inputField.placeholder.GetComponent<Text>();
            sendBtn = bottom.Find("sendBtn").GetComponent<Button>();
            sendBtn.onClick.AddListener(sendWord);
            sendImg = sendBtn.transform.Find("sendImg").GetComponent<Text>();
            buyImg = sendBtn.transform.Find("buyImg").GetComponent<Text>();
            changeLabel = bottom.Find("changeLabel").gameObject;
            changeLabel.GetComponent<Button>().onClick.AddListener(showSelectSendType);
            talkLabel = changeLabel.transform.Find("talkLabel").GetComponent<Text>();

            TalkMenu = root.Find("mask/TalkMenu");
            TalkMenu.gameObject.SetActive(false);
            MenuName = TalkMenu.Find("Name").GetComponent<Text>();
            MenuTeamName = TalkMenu.Find("TeamName").GetComponent<Text>();
            WhisperBtn = TalkMenu.Find("Whisper").GetComponent<Button>();
            AddFriendBtn = TalkMenu.Find("addFriend").GetComponent<Button>();
            CopyName = TalkMenu.Find("copyName").GetComponent<Button>();
            AddBlackBtn = TalkMenu.Find("addBlacklist").GetComponent<Button>();
            WhisperBtn.onClick.AddListener(startPrivateTalk);
            CopyName.onClick.AddListener(CopyText);

            // Subscribes eventHandler; OnDestroy removes the same handler.
            LobbyManager.Instance.callRemote("showRecommandFriendList", null);
            EventManager.Instance.Event += new EventDelegate(eventHandler);
        }

        /// <summary>
        /// Sets up the opening tab. For tab 3, cid -1 continues the talkProxy's current chat and
        /// draws its history at once, then returns without loading messageCache. Cid 0 with unread
        /// flags requests the messages of every unread friend, and a positive cid requests that
        /// friend's. Those replies come back as GetMessageByFriendCid events.
        /// </summary>
        public void init(int tabindex, int cid = 0)
        {
            TabIndex = tabindex;
            talk2Cid = cid;
            if (tabindex == 3)
            {
                if (cid == -1)
                {
                    talk2Cid = LobbyManager.Instance.talkProxy.talk2NowInfo.characterId;
                    showFriends();
                    return;
                }
                if (cid == 0 && LobbyManager.Instance.friendProxy.unReadFlag)
                {
                    List<int> unReadCids = LobbyManager.Instance.friendProxy.getUnReadCidList();
                    for (int i = 0; i < unReadCids.Count; i++)
                    {
                        LobbyManager.Instance.callRemoteParams("getMessageByFriendCid", new object[] { unReadCids[i] });
                    }
                }
                if (cid > 0)
                {
                    LobbyManager.Instance.callRemoteParams("getMessageByFriendCid", new object[] { cid });
                }
            }
            // Tab value 4 opens the combined tab 0 with the bugle send mode already chosen.
            if (tabindex == 4)
            {
                TabIndex = 0;
                sendType = 4;
            }
            // Cached messages are added without trimming or redrawing; a later refreshAll draws
            // them.
            foreach (Message message in LobbyManager.Instance.talkProxy.messageCache)
            {
                addMessage(message, false);
            }
        }

        /// <summary>
        /// Clicking the shared mask destroys the panel. The world tab label and the first send-mode
        /// label both show the posStr string.
        /// </summary>
        public void Start()
        {
            CommonManager.Instance.setMaskAction(() =>
            {
                Object.Destroy(gameObject);
            });
            refreshAll(true);
            TabText[1].text = getStr(posStr);
            selectLabel.Find("Label1/Text").GetComponent<Text>().text = getStr(posStr);
        }

        /// <summary>
        /// Popups are closed one frame after a release, through delayOneFrameClose, and only once
        /// their flag has been armed.
        /// </summary>
        public void Update()
        {
            if (isTalkMenuOpen)
            {
                if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
                {
                    isTalkMenuOpen = false;
                    StartCoroutine(delayOneFrameClose(TalkMenu.gameObject));
                }
            }
            if (selectLabelIsActive)
            {
                if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
                {
                    selectLabelIsActive = false;
                    StartCoroutine(delayOneFrameClose(selectLabel.gameObject));
                }
            }
            // The cooldown keeps going below zero; sendWord only checks whether it is above zero.
            timeCD -= Time.deltaTime;
        }

        private IEnumerator delayOneFrameClose(GameObject obj)
        {
            yield return null;
            obj.SetActive(false);
        }

        /// <summary>
        /// Clears the box but keeps the hidden template at index 0, then resets the content to the
        /// 1090 x 394 view size, scrolls back to the top and puts the next row at the start. Unity
        /// destroys objects at the end of the frame, so childCount still includes them until then.
        /// </summary>
        private void initTalkBox()
        {
            for (int i = 1; i < moveBox.childCount; i++)
            {
                Object.Destroy(moveBox.GetChild(i).gameObject);
            }
            moveBox.sizeDelta = new Vector2(1090f, 394f);
            moveBox.anchoredPosition3D = Vector3.zero;
            PosY = -7.6f;
        }

        /// <summary>
        /// Counts the message's category, appends it and, when needreduce is set, trims old
        /// entries. If more than 32 rows are on screen it redraws everything.
        /// </summary>
        private void addMessage(Message msg, bool needreduce = true)
        {
            if (msg.type == MessageType.system.ToString()) systemNum++;
            else if (msg.type == MessageType.current.ToString() || msg.type == MessageType.room.ToString()) worldNum++;
            else if (msg.type == MessageType.team.ToString()) TeamNum++;
            AllList.Add(msg);
            if (needreduce)
            {
                removeMessage();
            }
            if (moveBox.childCount > 32 && needreduce)
            {
                // The new message is left out of the redraw and put back afterwards, because the
                // calling add method draws it right after this returns. That way it shows once, at
                // the bottom. If trimming already removed it, it is not put back.
                bool present = AllList.Remove(msg);
                refreshAll(true);
                if (present) AllList.Add(msg);
            }
        }

        /// <summary>
        /// Drops at most one entry per category per call, always the oldest one that matches. For
        /// example, an 11th system message removes the earliest system message and brings systemNum
        /// back to 10. For world messages only the current type is searched.
        /// </summary>
        private void removeMessage()
        {
            if (systemNum > 10)
            {
                for (int i = 0; i < AllList.Count; i++)
                {
                    if (AllList[i].type == MessageType.system.ToString())
                    {
                        AllList.RemoveAt(i);
                        systemNum--;
                        break;
                    }
                }
            }
            if (worldNum > 20)
            {
                for (int i = 0; i < AllList.Count; i++)
                {
                    if (AllList[i].type == MessageType.current.ToString())
                    {
                        AllList.RemoveAt(i);
                        worldNum--;
                        break;
                    }
                }
            }
            if (TeamNum > 50)
            {
                for (int i = 0; i < AllList.Count; i++)
                {
                    if (AllList[i].type == MessageType.team.ToString())
                    {
                        AllList.RemoveAt(i);
                        TeamNum--;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clones the template row at PosY, puts a colored bracket label chosen by flag and the
        /// level in front of the text, and grows the scroll content. Flags other than 0 to 4 give
        /// an empty bracket.
        /// </summary>
        private GameObject addNewTextToBox(int flag, int lv, string s, string color, UnityAction ua = null)
        {
            TalkItem.SetActive(true);
            GameObject item = Object.Instantiate<GameObject>(TalkItem);
            TalkItem.SetActive(false);
            item.SetActive(true);
            RectTransform rect = item.GetComponent<RectTransform>();
            rect.SetParent(TalkItem.transform.parent);
            rect.localScale = Vector3.one;
            rect.anchoredPosition3D = new Vector3(0f, PosY, 0f);
            string flagText = "";
            switch (flag)
            {
                case 0:
                    flagText = "[" + getStr(posStr) + "]";
                    break;
                case 1:
                    flagText = "[" + getStr(573) + "]";
                    break;
                case 2:
                    flagText = "[" + getStr(555) + "]";
                    break;
                case 3:
                    flagText = "[" + getStr(591) + "]";
                    break;
                case 4:
                    flagText = "[" + getStr(601) + "]";
                    break;
            }
            rect.Find("talkFlag").GetComponent<Text>().text = "<color=#" + color + ">" + flagText + "</color>";
            rect.Find("lvText").GetComponent<Text>().text = "lv" + lv.ToString();
            if (ua != null) rect.Find("talkMenu").GetComponent<Button>().onClick.AddListener(ua);
            // Measures the plain text, not the colored version, so the rich-text tags do not count
            // toward the width.
            TextGenerator generator = new TextGenerator();
            generator.Populate(s, setting1);
            rect.Find("word1").GetComponent<Text>().text = colorString(s, color);
            // A full fit is treated as characterCount being one more than characterCountVisible.
            // Anything else means the text wraps, and the unseen rest goes on the second line of a
            // taller row.
            if (generator.characterCount != generator.characterCountVisible + 1)
            {
                string rest = s.Substring(generator.characterCountVisible, s.Length - generator.characterCountVisible);
                rect.Find("word2").GetComponent<Text>().text = colorString(rest, color);
                PosY -= 87f;
            }
            else
            {
                rect.Find("word2").gameObject.SetActive(false);
                PosY -= 49f;
            }
            // While rows fit in the 394-unit view, the content keeps view size. After that it
            // grows to the used height and scrolls to the bottom. For example, PosY of -448.6
            // gives a height of 448.6 and a y of 54.6, which shows the last 394 units.
            if (PosY > -394f)
            {
                moveBox.sizeDelta = new Vector2(1090f, 394f);
            }
            else
            {
                moveBox.sizeDelta = new Vector2(1090f, Mathf.Abs(PosY));
                moveBox.anchoredPosition3D = new Vector3(0f, -PosY - 394f, 0f);
            }
            return item;
        }

        /// <summary>
        /// Redraws the box from AllList for the selected tab, with isNew false so nothing is added
        /// again. Tab 0 mixes every kind except world messages of the other talkPos type. Tab 1
        /// shows world, tab 2 team and tab 3 whisper messages. Bugle messages are redrawn only on
        /// tab 0.
        /// </summary>
        private void refreshAll(bool needChangePlaceholder)
        {
            drawTab();
            initTalkBox();
            if (TabIndex == 3)
            {
                for (int i = 0; i < AllList.Count; i++)
                {
                    if (AllList[i].type == MessageType.personal.ToString())
                    {
                        addChatMessage(AllList[i], false);
                    }
                }
            }
            if (TabIndex == 0)
            {
                for (int i = 0; i < AllList.Count; i++)
                {
                    if (AllList[i].type == MessageType.personal.ToString())
                    {
                        addChatMessage(AllList[i], false);
                    }
                    else if (AllList[i].type == MessageType.system.ToString()) addSystemMessage(AllList[i], false);
                    else if (AllList[i].type == MessageType.bugle.ToString()) addBugleMessage(AllList[i], false);
                    else if (AllList[i].type == MessageType.current.ToString() && talkPos == 0 || AllList[i].type == MessageType.room.ToString() && talkPos == 1)
                    {
                        addWorldMessage(AllList[i], false);
                    }
                    else if (AllList[i].type == MessageType.team.ToString())
                    {
                        addTeamMessage(AllList[i], false);
                    }
                }
            }
            if (TabIndex == 1)
            {
                for (int i = 0; i < AllList.Count; i++)
                {
                    if (AllList[i].type == MessageType.current.ToString() && talkPos == 0 || AllList[i].type == MessageType.room.ToString() && talkPos == 1)
                    {
                        addWorldMessage(AllList[i], false);
                    }
                }
            }
            if (TabIndex == 2)
            {
                for (int i = 0; i < AllList.Count; i++)
                {
                    if (AllList[i].type == MessageType.team.ToString())
                    {
                        addTeamMessage(AllList[i], false);
                    }
                }
            }
            changTypeText(needChangePlaceholder);
        }

        /// <summary>
        /// Draws all stored messages with talk2Cid and fills the input with "/name ". Until
        /// TalkItem exists, meaning Awake has not run yet, it retries every 0.1 s.
        /// </summary>
        private void showFriends()
        {
            if (TalkItem == null)
            {
                Invoke("showFriends", 0.1f);
            }
            else
            {
                sendType = 3;
                changTypeText(true);
                if (talk2Cid != 0) inputField.text = "/" + LobbyManager.Instance.talkProxy.talk2NowInfo.characterName + " ";
                List<ClientChatMessageBean> beans = LobbyManager.Instance.talkProxy.getFriendMessage(talk2Cid);
                UserInfo userInfo = LobbyManager.Instance.userInfo;
                // Direction is set by comparing the sender's name with the player's own name. Each
                // message goes through addChatMessage as new, so it is also stored in AllList.
                for (int i = 0; i < beans.Count; i++)
                {
                    Message message = new Message(beans[i]);
                    message.type = MessageType.personal.ToString();
                    if (userInfo.playerName == beans[i].sendCharName)
                    {
                        CommonCharInfo friend = LobbyManager.Instance.friendProxy.getFriendByCid(talk2Cid);
                        message.fromCid = (int)userInfo.characterId;
                        message.fromUser = userInfo.playerName;
                        message.toCid = talk2Cid;
                        message.toUser = friend.characterName;
                    }
                    else
                    {
                        message.fromCid = talk2Cid;
                        message.fromUser = beans[i].sendCharName;
                        message.toCid = (int)userInfo.characterId;
                        message.toUser = userInfo.playerName;
                    }
                    addChatMessage(message, true);
                }
            }
        }

        /// <summary>
        /// Draws one friend's stored messages from the last one backward, counting down the
        /// friend's unread number for each incoming one. It stops as soon as that number reaches
        /// zero, and tells talkProxy about every message it draws.
        /// </summary>
        private void showFriends(int cid)
        {
            sendType = 3;
            changTypeText(true);
            List<ClientChatMessageBean> beans = LobbyManager.Instance.talkProxy.getFriendMessage(cid);
            UserInfo userInfo = LobbyManager.Instance.userInfo;
            CommonCharInfo friend = LobbyManager.Instance.friendProxy.getFriendByCid(cid);
            inputField.text = "/" + friend.characterName + " ";
            for (int i = beans.Count - 1; i >= 0; i--)
            {
                Message message = new Message(beans[i]);
                message.type = MessageType.personal.ToString();
                if (userInfo.playerName == beans[i].sendCharName)
                {
                    message.fromCid = (int)userInfo.characterId;
                    message.fromUser = userInfo.playerName;
                    message.toCid = cid;
                    message.toUser = friend.characterName;
                }
                else
                {
                    message.fromCid = cid;
                    message.fromUser = beans[i].sendCharName;
                    message.toCid = (int)userInfo.characterId;
                    message.toUser = userInfo.playerName;
                    friend.notReadChatNum--;
                }
                addChatMessage(message, true);
                LobbyManager.Instance.talkProxy.ReducedMessage(message);
                if (friend.notReadChatNum <= 0)
                {
                    return;
                }
            }
        }

        private string colorString(string s, string color)
        {
            return "<color=#" + color + ">" + s + "</color>";
        }

        /// <summary>
        /// Tabs 1 to 3 match send modes 1 to 3. Tab 0 keeps whatever mode was chosen before.
        /// </summary>
        private void changSendType()
        {
            if (TabIndex == 1 || TabIndex == 2 || TabIndex == 3)
            {
                sendType = TabIndex;
                changTypeText(true);
            }
        }

        /// <summary>
        /// Shows the send-mode label and the matching placeholder. For bugle mode, if the inventory
        /// holds none of the item with tid 91, the button switches to its buy image, which sendWord
        /// treats as blocked.
        /// </summary>
        private void changTypeText(bool neeedChangeDefault = true)
        {
            if (types == null) types = new string[] { getStr(posStr), getStr(573), getStr(591), getStr(601) };
            talkLabel.text = types[sendType - 1];
            sendImg.enabled = true;
            buyImg.enabled = false;
            if (sendType == 4)
            {
                Dictionary<long, StorageBean> stuffs = LobbyManager.Instance.userInfo.stuffs;
                int amount = 0;
                foreach (KeyValuePair<long, StorageBean> kv in stuffs)
                {
                    StorageBean stuff = kv.Value;
                    if (stuff.tid == 91)
                    {
                        amount = stuff.amount;
                        break;
                    }
                }
                if (amount == 0)
                {
                    placeholder.text = getStr(602);
                    sendImg.enabled = false;
                    buyImg.enabled = true;
                }
                else placeholder.text = "喇叭功能正在升级，暂不开放";
            }
            else if (sendType == 1)
            {
                if (talkPos == 0) placeholder.text = getStr(594);
                else
                {
                    placeholder.text = getStr(380) + " " + getStr(458);
                }
            }
            else if (sendType == 2)
            {
                placeholder.text = getStr(595);
            }
            else if (sendType == 3)
            {
                placeholder.text = getStr(596);
            }
            // Turning the InputField off and on runs its OnDisable and OnEnable, which refreshes
            // its display.
            if (neeedChangeDefault)
            {
                inputField.enabled = false;
                inputField.enabled = true;
            }
        }

        /// <summary>
        /// Sends the input by send mode; an empty input does nothing. While the buy image is shown,
        /// it only shows a popup.
        /// </summary>
        private void sendWord()
        {
            if (buyImg.enabled)
            {
                CommonManager.Instance.popWordY("喇叭功能将在正式版中开放", -100f);
            }
            else
            {
                Scene.playBtnSound(BtnSounds.MainClick);
                string text = inputField.text;
                if (text.Length > 0)
                {
                    if (sendType == 3)
                    {
                        // A whisper needs the form "/name content". For example, "/Bob hi" finds
                        // the space at 4 and sends "hi" to "Bob", leaving "/Bob " in the input for
                        // the next message. Text without a space, or not starting with '/', sends
                        // nothing and leaves the input as it is.
                        if (text[0] == '/')
                        {
                            int spaceIndex = 0;
                            for (int i = 1; i < text.Length; i++)
                            {
                                if (text[i] == ' ')
                                {
                                    spaceIndex = i;
                                    break;
                                }
                            }
                            if (spaceIndex == 0) return;
                            inputField.text = text.Substring(0, spaceIndex + 1);
                            string name = text.Substring(1, spaceIndex - 1);
                            string content = text.Substring(spaceIndex + 1, text.Length - spaceIndex - 1);
                            SendMessageToUser(name, content);
                        }
                    }
                    else if (sendType == 4)
                    {
                        inputField.text = "";
                        SendMessageByBugleType(text);
                    }
                    else if (sendType == 2)
                    {
                        text = BadWordManager.Instance.processSentence(text);
                        inputField.text = "";
                        SendMessageToTeam(text);
                    }
                    else if (sendType == 1)
                    {
                        text = BadWordManager.Instance.processSentence(text);
                        // Team and world text pass through BadWordManager first, but whispers do
                        // not. preString is updated before the cooldown check, so a long text
                        // blocked by the cooldown is then rejected as a repeat.
                        if (text.Length > 15 && text.CompareTo(preString) == 0)
                        {
                            CommonManager.Instance.popWordY(getStr(2124), -50f);
                            return;
                        }
                        preString = text;
                        if (timeCD > 0f)
                        {
                            CommonManager.Instance.setPopWordYW(-50f, 600f);
                            CommonManager.Instance.popWord(getStr(2125), "red", 2f);
                            return;
                        }
                        inputField.text = "";
                        SendMessageToWorld(text);
                        timeCD = 2f;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the bugle text through its own remote call, not through createMessage; the reply
        /// comes back as an event handled by onSendMessageByBugleType.
        /// </summary>
        private void SendMessageByBugleType(string str)
        {
            ArrayList args = new ArrayList();
            args.Add(2);
            args.Add(str);
            LobbyManager.Instance.callRemote("sendMessageByBugleType", args);
        }

        /// <summary>
        /// Reads the result code from the first reply item. One fixed popup is always shown, and
        /// codes 0, -1, -2 and -3 each add a second red popup.
        /// </summary>
        private void onSendMessageByBugleType(ArrayList al)
        {
            int result = (int)al[0];
            CommonManager.Instance.setPopWordYW(-50f, 600f);
            CommonManager.Instance.popWord(getStr(662), "red", 2f);
            if (result == 0)
            {
                CommonManager.Instance.popWord("系统错误", "red", 2f);
            }
            else if (result == -1)
            {
                CommonManager.Instance.popWord("发送人数太多", "red", 2f);
            }
            else if (result == -2)
            {
                CommonManager.Instance.popWord("发送内容为空", "red", 2f);
            }
            else if (result == -3)
            {
                CommonManager.Instance.popWord("没有喇叭卡", "red", 2f);
            }
        }

        /// <summary>
        /// Looks the name up among temporary users first, then among friends. An unknown name is
        /// only logged and nothing is sent.
        /// </summary>
        private void SendMessageToUser(string name, string s)
        {
            if (name.Length == 0) return;
            CommonCharInfo target = LobbyManager.Instance.friendProxy.getTempUserByName(name);
            if (target == null)
            {
                target = LobbyManager.Instance.friendProxy.getFriendByName(name);
                if (target == null)
                {
                    Debug.LogError("无法找到用户ID");
                    return;
                }
            }
            Message message = new Message();
            message.type = MessageType.personal.ToString();
            UserInfo userInfo = LobbyManager.Instance.userInfo;
            message.fromCid = (int)userInfo.characterId;
            message.fromUser = userInfo.playerName;
            message.fromLv = userInfo.lv;
            message.toCid = target.characterId;
            message.toUser = target.characterName;
            message.content = s;
            string xml = message.toXML();
            createMessage2Server(xml);
        }

        /// <summary>
        /// Team messages carry no target: toCid is 0 and toUser is empty.
        /// </summary>
        private void SendMessageToTeam(string s)
        {
            if (name.Length == 0) return;
            Message message = new Message();
            message.type = MessageType.team.ToString();
            UserInfo userInfo = LobbyManager.Instance.userInfo;
            message.fromCid = (int)userInfo.characterId;
            message.fromUser = userInfo.playerName;
            message.fromLv = userInfo.lv;
            message.toCid = 0;
            message.toUser = "";
            message.content = s;
            string xml = message.toXML();
            createMessage2Server(xml);
        }

        /// <summary>
        /// The message type follows talkPos. Any other talkPos leaves the type at the Message
        /// default.
        /// </summary>
        private void SendMessageToWorld(string s)
        {
            if (name.Length == 0) return;
            Message message = new Message();
            if (talkPos == 0)
            {
                message.type = MessageType.current.ToString();
            }
            else if (talkPos == 1)
            {
                message.type = MessageType.room.ToString();
            }
            UserInfo userInfo = LobbyManager.Instance.userInfo;
            message.fromCid = (int)userInfo.characterId;
            message.fromUser = userInfo.playerName;
            message.fromLv = userInfo.lv;
            message.toCid = 0;
            message.toUser = "";
            message.content = s;
            string xml = message.toXML();
            createMessage2Server(xml);
        }

        /// <summary>
        /// All XML messages go out through the one createMessage remote call.
        /// </summary>
        private void createMessage2Server(string xmlmsg)
        {
            ArrayList args = new ArrayList();
            args.Add(xmlmsg);
            LobbyManager.Instance.callRemote("createMessage", args);
        }

        /// <summary>
        /// Lights only the selected tab and tints the other tab texts blue-grey.
        /// </summary>
        private void drawTab()
        {
            for (int i = 0; i < 4; i++)
            {
                tabBtnsLight[i].enabled = i == TabIndex;
                if (i == TabIndex)
                {
                    TabText[i].color = new Color(1f, 1f, 1f);
                }
                else TabText[i].color = new Color(0.45490196f, 0.6392157f, 0.8392157f);
            }
        }

        private void onExitButtonClick()
        {
            Scene.playBtnSound(BtnSounds.Back);
            CommonManager.Instance.closePopWindow();
            Object.Destroy(gameObject);
        }

        /// <summary>
        /// Own whispers are drawn through the string-2126 format with the receiver and content.
        /// Others need the sender's info from friends or temporary users. If it is unknown, the
        /// message is parked in SearchUserMessageCache and getCommonCharInfo is requested, and the
        /// reply event draws it through showTempTalk. A new message is already stored in AllList
        /// before that check.
        /// </summary>
        private void addChatMessage(Message msg, bool isNew = false)
        {
            if (isNew)
            {
                addMessage(msg, true);
            }
            UserInfo userInfo = LobbyManager.Instance.userInfo;
            if (userInfo.characterId == msg.fromCid)
            {
                string text = string.Format(getStr(2126), msg.toUser, msg.getContent(false));
                addNewTextToBox(3, userInfo.lv, text, "de00ff", null);
            }
            else
            {
                CommonCharInfo sender = LobbyManager.Instance.friendProxy.getFriendByCid(msg.fromCid);
                if (sender == null)
                {
                    sender = LobbyManager.Instance.friendProxy.getTempUserByCid(msg.fromCid);
                    if (sender == null)
                    {
                        LobbyManager.Instance.callRemoteParams("getCommonCharInfo", new object[] { msg.fromUser });
                        SearchUserMessageCache.Add(msg);
                        return;
                    }
                }
                string text = sender.characterName + ":" + msg.getContent(false);
                GameObject item = addNewTextToBox(3, sender.lv, text, "de00ff", null);
                Button menuBtn = item.transform.Find("talkMenu").GetComponent<Button>();
                // The row's menu button looks the sender up by name when clicked.
                menuBtn.onClick.AddListener(() => showTalkMenu(msg.fromUser, menuBtn.gameObject));
            }
        }

        /// <summary>
        /// Draws every parked whisper from the given cid. The entries are left in the cache.
        /// </summary>
        private void showTempTalk(int cid)
        {
            for (int i = 0; i < SearchUserMessageCache.Count; i++)
            {
                Message message = SearchUserMessageCache[i];
                if (message.fromCid == cid)
                {
                    addChatMessage(message, false);
                }
            }
        }

        /// <summary>
        /// Stores the looked-up character under its returned name, then tries the pending menu
        /// again so it now opens from the cache.
        /// </summary>
        private void showSearchResult(CommonCharInfo cc)
        {
            UserInfoCache[cc.characterName] = cc;
            showTalkMenu(cacheName, cacheItem);
        }

        /// <summary>
        /// Opens the action menu for a row. If the name is not cached, it first asks the server and
        /// waits for showSearchResult.
        /// </summary>
        private void showTalkMenu(string name, GameObject go)
        {
            if (!UserInfoCache.ContainsKey(name))
            {
                cacheItem = go;
                cacheName = name;
                ArrayList args = new ArrayList();
                args.Add(name);
                LobbyManager.Instance.callRemote("searchCharacterByName", args);
            }
            else
            {
                TalkMenu.gameObject.SetActive(true);
                // The row's y plus the scroll offset gives its position in the view. Rows below
                // -200 get the menu placed 300 units higher; for example, -250 becomes 50.
                clicky = (go.transform.parent as RectTransform).anchoredPosition.y + moveBox.anchoredPosition.y;
                if (clicky > -200f)
                {
                    TalkMenu.localPosition = new Vector3(-100f, clicky, 0f);
                }
                else TalkMenu.localPosition = new Vector3(-100f, clicky + 300f, 0f);
                CommonCharInfo info = UserInfoCache[name];
                MenuName.text = info.characterName;
                if (info.teamId == 0) MenuTeamName.text = "";
                else MenuTeamName.text = info.teamName;
                talk2CC = info;
                int xcid = info.characterId;
                // The same button is reused for every menu, so old listeners are removed before
                // one bound to this character is added.
                AddFriendBtn.onClick.RemoveAllListeners();
                AddFriendBtn.onClick.AddListener(() => AddFriendBtnClick(xcid));
                CopyName = TalkMenu.Find("copyName").GetComponent<Button>();
                AddBlackBtn = TalkMenu.Find("addBlacklist").GetComponent<Button>();
                // The menu is armed after 0.1 s, so the release that opened it does not close it
                // in Update.
                isTalkMenuOpen = false;
                Invoke("isTalkMenuOpenTrue", 0.1f);
            }
        }

        /// <summary>
        /// Sends a friend request for the captured character id and shows a popup right away.
        /// </summary>
        private void AddFriendBtnClick(int xcid)
        {
            LobbyManager.Instance.callRemoteParams("applyCreateFriend", new object[] { xcid });
            CommonManager.Instance.popWordY(getStr(2127), -100f);
        }

        private void isTalkMenuOpenTrue()
        {
            isTalkMenuOpen = true;
        }

        private void CopyText()
        {
            Debug.Log("复制好友名称");
            // Copies the name shown in the menu to the device clipboard.
            Loader.DeviceManager.Device.ClipboardData = MenuName.text;
        }

        /// <summary>
        /// Switches to whisper mode and fills in "/name ", the form sendWord expects.
        /// </summary>
        private void startPrivateTalk()
        {
            Scene.playBtnSound(BtnSounds.MainClick);
            sendType = 3;
            changTypeText(true);
            inputField.text = "/" + talk2CC.characterName + " ";
        }

        /// <summary>
        /// System messages are drawn only on tab 0.
        /// </summary>
        private void addSystemMessage(Message msg, bool isNew)
        {
            if (isNew) addMessage(msg, true);
            if (TabIndex != 0) return;
            addNewTextToBox(2, msg.fromLv, msg.getContent(false), "e5be0f", null);
        }

        /// <summary>
        /// Shown on the world tab and on tab 0; the row's menu opens for the sender.
        /// </summary>
        private void addWorldMessage(Message msg, bool isNew)
        {
            if (isNew) addMessage(msg, true);
            if (TabIndex != 1 && TabIndex != 0) return;
            GameObject item = addNewTextToBox(0, msg.fromLv, msg.fromUser + "：" + msg.getContent(false), "ffffff", null);
            Button menuBtn = item.transform.Find("talkMenu").GetComponent<Button>();
            menuBtn.onClick.AddListener(() => showTalkMenu(msg.fromUser, menuBtn.gameObject));
        }

        private void addTeamMessage(Message msg, bool isNew)
        {
            if (isNew) addMessage(msg, true);
            if (TabIndex != 2 && TabIndex != 0) return;
            GameObject item = addNewTextToBox(1, msg.fromLv, msg.fromUser + "：" + msg.getContent(false), "ffffff", null);
            Button menuBtn = item.transform.Find("talkMenu").GetComponent<Button>();
            menuBtn.onClick.AddListener(() => showTalkMenu(msg.fromUser, menuBtn.gameObject));
        }

        /// <summary>
        /// A new bugle message is drawn whatever tab is open, and it uses the raw content, not
        /// getContent.
        /// </summary>
        private void addBugleMessage(Message msg, bool isNew)
        {
            if (isNew) addMessage(msg, true);
            addNewTextToBox(4, msg.fromLv, msg.fromUser + "：" + msg.content, "e5be0f", null);
        }

        /// <summary>
        /// Toggles the send-mode list. When it opens, its outside-release close is armed after 0.1
        /// s.
        /// </summary>
        private void showSelectSendType()
        {
            if (selectLabel.gameObject.activeSelf)
            {
                selectLabel.gameObject.SetActive(false);
            }
            else
            {
                Scene.playBtnSound(BtnSounds.MainClick);
                selectLabelIsActive = false;
                selectLabel.gameObject.SetActive(true);
                Invoke("setboolDelay", 0.1f);
            }
        }

        private void closePop()
        {
            if (selectLabel.gameObject.activeSelf) selectLabel.gameObject.SetActive(false);
            if (TalkItem.gameObject.activeSelf) TalkItem.gameObject.SetActive(false);
        }

        private void setboolDelay()
        {
            selectLabelIsActive = true;
        }

        /// <summary>
        /// Routes events by name. For GetMessageByFriendCid, para is the friend's cid: a match with
        /// talk2Cid draws the full history, and no chosen friend draws that friend's unread
        /// messages.
        /// </summary>
        private void eventHandler(string name, object para)
        {
            if (name == "GetMessageByFriendCid")
            {
                if (talk2Cid == (int)para)
                {
                    showFriends();
                }
                else if (talk2Cid == 0) showFriends((int)para);
            }
            else if (name == "addChatMessage")
            {
                Message message = para as Message;
                if (message.type == MessageType.personal.ToString()) addChatMessage(message, true);
                else if (message.type == MessageType.system.ToString()) addSystemMessage(message, true);
                else if (message.type == MessageType.current.ToString() || message.type == MessageType.room.ToString()) addWorldMessage(message, true);
                else if (message.type == MessageType.team.ToString()) addTeamMessage(message, true);
            }
            else if (name == "addBugleMessage")
            {
                BugleBean bugle = para as BugleBean;
                Message message = new Message();
                message.type = MessageType.bugle.ToString();
                message.toCid = bugle.type;
                message.fromUser = bugle.name;
                message.content = bugle.msg;
                addBugleMessage(message, true);
                // After a bugle arrives, the send-mode label and placeholder are refreshed without
                // the input refresh, so bugle mode re-reads the inventory.
                changTypeText(false);
            }
            else if (name == "onSendMessgaeByBugleType")
            {
                onSendMessageByBugleType(para as ArrayList);
            }
            else if (name == "onSearchCharacterByName") showSearchResult(para as CommonCharInfo);
            else if (name == "callBackGetCommonCharInfo")
            {
                showTempTalk((int)para);
            }
        }

        /// <summary>
        /// Removing a new delegate works because C# delegate equality compares the target and
        /// method, so it matches the one added in Awake.
        /// </summary>
        public void OnDestroy()
        {
            LobbyManager.Instance.talkProxy.hasUnReadMessage = false;
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
        }
    }
}
