/*
 * Runs the tactical voice-command UI. A toggle button expands or collapses a list of six command
 * buttons. Numpad keys 1 to 6, or a ClickTacticsSoundButton event, trigger a command, which is
 * sent through BattleGameManager.SendTacticsSound subject to death and cooldown checks. Incoming
 * TacticsSound events play the voice for the player's own or a teammate's command and add a line
 * to a four-line message panel. Update counts down the send cooldown and the panel's hide timer,
 * both float fields. Awake caches every object by name, collapses the list and registers the event
 * handlers.
 */
using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Sound;
using SSJJ.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    public class TacticsSoundUI : MonoBehaviour
    {
        /// <summary>
        /// Bundle that holds the find_enemy and find_c4 sprites used for the fifth command button.
        /// </summary>
        private const string assetPath = "Scenes/scene_battle_asset_tacticssound";

        //====主视角图标
        private Image TacticsSoundButton;
        /// <summary>
        /// Child icon of the toggle button; it is tinted and scaled together with the button.
        /// </summary>
        private Image icon;


        //====展开后的战术喊话痛
        private GameObject buttonList;
        private GameObject TacticsSound1;
        private GameObject TacticsSound2;
        private GameObject TacticsSound3;
        private GameObject TacticsSound4;
        private GameObject TacticsSound5;
        /// <summary>
        /// The six buttons are dispatched by their GameObject names in both Click overloads and in
        /// SendSoundId2Server, so renaming them in the scene stops their commands.
        /// </summary>
        private GameObject TacticsSound6;

        //====聊天列表
        public Text[] TacticsSoundText = new Text[4];
        public GameObject TacticsSoundTextPanel;

        private GameObject buttonButtom;
        /// <summary>
        /// Starts true so that the ShowTacticsSound call at the end of Awake takes the collapse
        /// branch, leaving the list hidden and the button small.
        /// </summary>
        private bool isShow = true;
        private string getString(int id)
        {
            return Loader.LanguageManager.GetString(id);
        }

        void Awake()
        {
            GetComponent<Canvas>().sortingOrder = 105;
            buttonButtom = transform.FindChild("buttom").gameObject;

            #region 主视角btn
            TacticsSoundButton = Loader.ObjectUtility.FindObject("TacticsSoundButton").GetComponent<Image>();
            icon = TacticsSoundButton.transform.FindChild("Icon").GetComponent<Image>();
            #endregion


            #region player button
            buttonList = Loader.ObjectUtility.FindObject("ButtonList");

            TacticsSound1 = buttonList.transform.FindChild("TacticsSound1").gameObject;
            TacticsSound2 = buttonList.transform.FindChild("TacticsSound2").gameObject;
            TacticsSound3 = buttonList.transform.FindChild("TacticsSound3").gameObject;
            TacticsSound4 = buttonList.transform.FindChild("TacticsSound4").gameObject;
            TacticsSound5 = buttonList.transform.FindChild("TacticsSound5").gameObject;
            TacticsSound6 = buttonList.transform.FindChild("TacticsSound6").gameObject;

            // Labels come from the language table by ID; the label of TacticsSound5 is later
            // replaced by SpriteIsC4orEnemy according to the player's team.
            TacticsSound1.GetComponentInChildren<Text>().text = getString(2599);
            TacticsSound2.GetComponentInChildren<Text>().text = getString(2600);
            TacticsSound3.GetComponentInChildren<Text>().text = getString(2601);
            TacticsSound4.GetComponentInChildren<Text>().text = getString(2602);
            TacticsSound5.GetComponentInChildren<Text>().text = getString(2603);
            TacticsSound6.GetComponentInChildren<Text>().text = getString(2606);
            #endregion

            #region 主视角message

            TacticsSoundTextPanel = Loader.ObjectUtility.FindObject("TacticsSoundTextPanel");
            TacticsSoundText[0] = TacticsSoundTextPanel.transform.FindChild("TacticsSoundText1").GetComponent<Text>();
            TacticsSoundText[1] = TacticsSoundTextPanel.transform.FindChild("TacticsSoundText2").GetComponent<Text>();
            TacticsSoundText[2] = TacticsSoundTextPanel.transform.FindChild("TacticsSoundText3").GetComponent<Text>();
            TacticsSoundText[3] = TacticsSoundTextPanel.transform.FindChild("TacticsSoundText4").GetComponent<Text>();

            #endregion
            if (BattleConfig.TacticalVoiceOn)
            {
                TacticsSoundButton.gameObject.SetActive(true);
            }
            else
            {
                TacticsSoundButton.gameObject.SetActive(false);
            }
            // Both are hidden here, and the ShowTacticsSound call below hides them again and flips
            // isShow to false.
            buttonButtom.SetActive(false);
            buttonList.SetActive(false);

            TacticsSoundText[0].text = "";
            TacticsSoundText[1].text = "";
            TacticsSoundText[2].text = "";
            TacticsSoundText[3].text = "";

            TacticsSoundTextPanel.SetActive(false);

            ShowTacticsSound();
            // Registration comes last so that handlers such as OnTacticsSound find the text panel
            // already cached.
            EventBehavior.GenEvent(this);
        }
        private void Update()
        {
            // Visibility is reset every frame. It respects the BattleConfig.TacticalVoiceOn
            // choice made in Awake.
            if (MyPlayerManager.Instance.isObserver || !BattleConfig.TacticalVoiceOn)
            {
                TacticsSoundButton.gameObject.SetActive(false);
            }
            else
            {
                TacticsSoundButton.gameObject.SetActive(true);
            }
            // Numpad keys go through Click(GameObject), which sends the command but does not
            // collapse the list, unlike Click(string).
            if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                Click(TacticsSound1);
            }
            if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                Click(TacticsSound2);
            }
            if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                Click(TacticsSound3);
            }
            if (Input.GetKeyDown(KeyCode.Keypad4))
            {
                Click(TacticsSound4);
            }
            if (Input.GetKeyDown(KeyCode.Keypad5))
            {
                Click(TacticsSound5);
            }
            if (Input.GetKeyDown(KeyCode.Keypad6))
            {
                Click(TacticsSound6);
            }
            // The hide fires once, on the frame the timer crosses zero. For example, a message at
            // t=0 and another at t=3 reset the timer to 5, so the panel hides at about t=8.
            if (showTime > 0)
            {
                showTime -= Time.deltaTime;
                if (showTime <= 0)
                {
                    HideTacticsSoundText();
                }
            }
            // The cooldown may go below zero; senders only test whether it is greater than zero.
            if (tacticsSoundCD > 0)
            {
                tacticsSoundCD -= Time.deltaTime;
            }
        }

        /// <summary>
        /// Refreshes the TacticsSound5 look first. The toggle button's name only toggles the list;
        /// the six command names fall through to the send; any other name is ignored.
        /// </summary>
        void Click(GameObject go)
        {
            SpriteIsC4orEnemy();
            switch (go.name)
            {
                case "TacticsSoundButton":
                    ShowTacticsSound();
                    return;
                case "TacticsSound1":
                    break;
                case "TacticsSound2":
                    break;
                case "TacticsSound3":
                    break;
                case "TacticsSound4":
                    break;
                case "TacticsSound5":
                    break;
                case "TacticsSound6":
                    break;
                default:
                    return;
            }
            SendSoundId2Server(go.name);
        }

        /// <summary>
        /// Used by ClickTacticsSoundButton. After a command name it also calls ShowTacticsSound,
        /// which flips the list's expanded state even when the send was blocked by death or
        /// cooldown.
        /// </summary>
        void Click(string name)
        {
            SpriteIsC4orEnemy();
            switch (name)
            {
                case "TacticsSoundButton":
                    ShowTacticsSound();
                    return;
                case "TacticsSound1":
                    break;
                case "TacticsSound2":
                    break;
                case "TacticsSound3":
                    break;
                case "TacticsSound4":
                    break;
                case "TacticsSound5":
                    break;
                case "TacticsSound6":
                    break;
                default:
                    return;
            }
            SendSoundId2Server(name);
            ShowTacticsSound();
        }

        /// <summary>
        /// 发送喊话给服务器
        /// </summary>
        /// <param name="name"></param>
        private void SendSoundId2Server(string name)
        {
            // Dead players cannot send, and sends are blocked while the cooldown runs. For
            // example, a send at t=0 sets 5 seconds, so a press at t=2 returns here and a press at
            // t=5.1 goes through.
            if(MyPlayerManager.Instance.MyEntity.IsDead) return;
            if (tacticsSoundCD > 0)
            {
                return;
            }
            switch (name)
            {
                case "TacticsSound1":
                        BattleGameManager.Instance.SendTacticsSound(2);
                    break;
                case "TacticsSound2":
                        BattleGameManager.Instance.SendTacticsSound(3);
                    break;
                case "TacticsSound3":
                        BattleGameManager.Instance.SendTacticsSound(4);
                    break;
                case "TacticsSound4":
                        BattleGameManager.Instance.SendTacticsSound(5);
                    break;
                case "TacticsSound5": 
                        // The fifth command sends a different sound ID per team, matching the
                        // team-based sprite and label set in SpriteIsC4orEnemy.
                        if (MyPlayerManager.Instance.MyEntity.Team == 1)
                        {
                            BattleGameManager.Instance.SendTacticsSound(6);
                        }
                        else
                        {
                            BattleGameManager.Instance.SendTacticsSound(7);
                        }
                    break;
                case "TacticsSound6":
                        BattleGameManager.Instance.SendTacticsSound(9); 
                    break;
            }
            // The cooldown restarts after any name that passes the checks above, whether or not a
            // case matched it.
            tacticsSoundCD = 5f;
        }

        

        /// <summary>
        /// 玩家战术按钮
        /// </summary>
        private void ShowTacticsSound()
        {
            // When isShow is true the list is expanded. Expanding gives a 105 px opaque button;
            // collapsing gives a 70 px button at 75% alpha with the icon scaled to 0.66.
            if (!isShow)
            {
                buttonButtom.SetActive(true);
                buttonList.SetActive(true);
                TacticsSoundButton.rectTransform.sizeDelta = Vector2.one*105f;
                TacticsSoundButton.color = Color.white;
                icon.color = Color.white;
                icon.rectTransform.localScale = Vector3.one;

                isShow = !isShow;
            }
            else
            {
                buttonButtom.SetActive(false);
                buttonList.SetActive(false);
                TacticsSoundButton.color = new Color(1f,1f,1f,0.75f) ;
                TacticsSoundButton.rectTransform.sizeDelta = Vector2.one * 70f;
                icon.color = new Color(1f, 1f, 1f, 0.75f);
                icon.rectTransform.localScale = Vector3.one*0.66f;
                isShow = !isShow;
            }
        }

        /// <summary>
        /// Handles two event names, refreshing the team-dependent look of TacticsSound5 when either
        /// fires.
        /// </summary>
        [GenEventable("StartNewSection", "clearForNewSection")]
        public void OnNewSection(object args)
        {
            SpriteIsC4orEnemy();
        }

        [GenEventable("TacticsSound")]
        public void OnTacticsSound(object args)
        {
            // The as cast turns any payload of another type into null, which PlayTacticsSound logs
            // and drops.
            PlayTacticsSound(args as TacticsSoundData);
        }

        [GenEventable("ClickTacticsSoundButton")]
        public void ClickTacticsSoundButton(object args)
        {
            Debug.Log("tactics sound name = "+args.ToString());
            Click(args.ToString());
        }

        private void SpriteIsC4orEnemy()
        {
            // Until the local entity exists, the button keeps its previous sprite and label.
            if (MyPlayerManager.Instance.MyEntity == null) return;

            if (MyPlayerManager.Instance.MyEntity.Team == 1)
            {
                TacticsSound5.GetComponent<Image>().sprite = Loader.AssetManager.GetSprite(assetPath, "find_enemy");
                TacticsSound5.GetComponent<Image>().SetNativeSize();
                TacticsSound5.GetComponentInChildren<Text>().text = getString(2603);
            }
            else
            {
                TacticsSound5.GetComponent<Image>().sprite = Loader.AssetManager.GetSprite(assetPath, "find_c4");
                TacticsSound5.GetComponent<Image>().SetNativeSize();
                TacticsSound5.GetComponentInChildren<Text>().text = getString(2604);
            }
        }

        private void PlayTacticsSound(TacticsSoundData data)
        {
            if (data == null)
            {
                Debug.LogError("====PlayTacticsSound data is null");
                return;
            }
            // Sound IDs unknown to TacticsSound.Ins are dropped without any sound or text.
            TacticsSoundInfo info = TacticsSound.Ins.GetTacticsSoundInfo(data.SoundId);
            if (info == null)
            {
                return;
            }
            string name = info.Name;

            // Female voices use the same clip name with a "_woman" suffix; for example, "x"
            // becomes "x_woman".
            if (data.IsWoman)
            {
                name = name + "_woman";
            }

            // The player's own commands always play. Other players' commands play only for the
            // same team, but the speaker item and the text line below are added for every sender.
            if (data.PlayerId == MyPlayerManager.Instance.MyEntity.ID)
            {
                SoundManager.PlayTacticsSound(name);
            }
            else
            {
                if(ThirdPlayerManager.Instance.GetThirdPersonWithId(data.PlayerId).entity.Team == MyPlayerManager.Instance.MyEntity.Team)
                    SoundManager.PlayTacticsSound(name);
            }

            SoundManager.AddPlayerSpeakItem(data.PlayerId);
            // Wraps the sender's name in a rich-text color tag before the command text.
            ShowTacticsSoundText("<color=#d9b247>" + data.PlayerName + ":</color>" + info.Text);
        }

        /// <summary>
        /// Holds the last four formatted lines in FIFO order, oldest first.
        /// </summary>
        private Queue<string> tacticsSoundTextQueue = new Queue<string>();

        private void ShowTacticsSoundText(string text)
        {
            // Each new message restarts the 5 second hide timer.
            showTime = 5;
            
            tacticsSoundTextQueue.Enqueue(text);
            // Keeps at most four lines; a fifth message drops the oldest, so the queue then holds
            // messages 2 to 5.
            while (tacticsSoundTextQueue.Count > 4)
            {
                tacticsSoundTextQueue.Dequeue();
            }
            TacticsSoundTextPanel.SetActive(true);
            int i = 0;

            // Fills the slots from the top, oldest message first; slots past the last message are
            // hidden.
            foreach (var message in tacticsSoundTextQueue)
            {
                TacticsSoundText[i].gameObject.SetActive(true);
                TacticsSoundText[i].text = message;
                i++;
            }
            for (int j = i; j < 4; j++)
            {
                TacticsSoundText[i].text = "";
                TacticsSoundText[j].gameObject.SetActive(false);
            }
        }

        private void HideTacticsSoundText()
        {
            // Empties the queue as well, so the next message starts a fresh list instead of
            // reviving old lines.
            tacticsSoundTextQueue.Clear();

            for (int j = 0; j < 4; j++)
            {
                TacticsSoundText[j].text = "";
                TacticsSoundText[j].gameObject.SetActive(false);
            }

            TacticsSoundTextPanel.SetActive(false);
        }

        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }

        /// <summary>
        /// Seconds left before another command may be sent; SendSoundId2Server sets it to 5.
        /// </summary>
        float tacticsSoundCD = 0f;
        /// <summary>
        /// Seconds until the message panel hides; ShowTacticsSoundText sets it to 5.
        /// </summary>
        private float showTime = 0f;

        void updateTacticsSoundButton()
        {
        }
    }
}
