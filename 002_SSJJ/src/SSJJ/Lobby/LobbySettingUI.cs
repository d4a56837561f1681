/*
 * Runs a lobby settings popup with two tabs. The game tab has sliders, toggles and on/off button
 * pairs that write straight into the static BattleConfig. The key tab previews the battle buttons
 * so each can be selected, faded, resized and saved. Awake loads BattleConfig, finds every control
 * by object name and wires the listeners; each OnEnable copies BattleConfig back into the controls
 * and lays out the preview buttons. The selected preview button is tracked by name in
 * CurrentSettingButton, which EventManager events set, and both layout sliders send their changes
 * through a switch on that name. Closing saves sensitivity and volume, while the key tab's save
 * button stores positions and scales, calls BattleConfig.Save and destroys the popup.
 */
using System;
using Loader;
using Pathfinding;
using SSJJ.Battle;
using SSJJ.Channel;
using SSJJ.Render.FX;
using SSJJ.Sound;
using SSJJ.Utility;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Manager;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Attached to the popup root. Its own transform is searched for the tab, quit and close
    /// buttons; every other control is found by object name through UIUtility or ObjectUtility.
    /// Renaming a scene object therefore breaks both the lookup and the name-keyed switch
    /// statements further down.
    /// </summary>
    public class LobbySettingUI : MonoBehaviour
    {
        /// <summary>
        /// Lobby background music source, taken from SoundManager at the end of Awake so the volume
        /// slider can change the audible level while the popup is open.
        /// </summary>
        private AudioSource audio;
        /// <summary>
        /// GameSettingButton, KeySettingButton, QuitButton and CloseButton are looked up under this
        /// object's transform in Awake, which replaces any values assigned in the inspector.
        /// </summary>
        public Button ReturnButton, GameSettingButton, KeySettingButton, QuitButton, CloseButton;
        /// <summary>
        /// Tab panels. GameSettingCanvasUI and ScoreCanvasUI are shown together for the game tab,
        /// and ButtonSettingCanvasUI alone for the key tab; Awake starts on the game tab.
        /// </summary>
        public GameObject ButtonSettingCanvasUI, GameSettingCanvasUI, ScoreCanvasUI;
        public Button ButtonReset;
        /// <summary>
        /// Each slider row has a Text showing a scaled integer and a background Image. Children 0
        /// and 1 of that background are highlight images and child 2 is the row title Text, which
        /// CommonClick(GameObject), resetBGImage and resetTextColor address by index.
        /// </summary>
        public Slider SliderSenX;
        public Text TextSenX;
        public Image SliderSenXBG;

        /// <summary>
        /// Rifle sensitivity row, laid out like the general sensitivity row and also labelled as 20
        /// times the value.
        /// </summary>
        public Slider SliderSenXRifle;
        public Text TextSenXRifle;
        public Image SliderSenXRifleBG;

        /// <summary>
        /// Volume row; its value feeds BattleConfig.MusicOn and, scaled down, the lobby music
        /// volume.
        /// </summary>
        public Slider SliderVolume;
        public Text TextVolume;
        public Image SliderVolumeBG;

        /// <summary>
        /// Three sight toggles map in order to the AimType values SmallCross, Circle and Cross;
        /// only a toggle turning on writes BattleConfig.AimType.
        /// </summary>
        public Image ToggleSightBG;
        public Toggle ToggleSight1, ToggleSight2, ToggleSight3;

        /// <summary>
        /// Each setting pair is two buttons that flip the same BattleConfig flag. SwitchButton
        /// enables the Image of the button that matches the current value and disables the other
        /// one, and the BG image beside the pair is the row highlight target.
        /// </summary>
        public Button buttonAimOn, buttonAimOff;
        public Image ButtonAimBG;
        public Button buttonAutoAdsorbOn, buttonAutoAdsorbOff;
        public Image ButtonAutoAdsorbBG;
        public Button buttonPrecisionOn, buttonPrecisionOff;
        public Image ButtonPrecisionBG;
        public Button ButtonBecomeHeroOn, ButtonBecomeHeroOff;
        public Image ButtonBecomeHeroBG;
        /// <summary>
        /// Quality toggles pass the levels 1, 2 and 3 to ChooseQuality.
        /// </summary>
        public Toggle LowQuality;
        public Toggle MiddleQuality;
        public Toggle HighQuality;
        public Image QualityBG;
        /// <summary>
        /// Tactical voice and tactical map pairs follow the same flip-and-recolour pattern as the
        /// aim pair.
        /// </summary>
        public Button ButtonTacticalVoiceOn, ButtonTacticalVoiceOff;
        public Image ButtonTacticalVoiceBG;
        public Button ButtonTacticalMapOn, ButtonTacticalMapOff;
        public Image ButtonTacticalMapBG;

        /// <summary>
        /// Title colour of an unselected setting row; resetTextColor puts every row back to it
        /// before a click highlights one.
        /// </summary>
        private Color textDefaultColor = new Color(150 / 255f, 185 / 255f, 224 / 255f);
        /// <summary>
        /// Title colour of the row that was clicked last, applied by CommonClick(GameObject).
        /// </summary>
        private Color textChangedColor = new Color(231 / 255f, 227 / 255f, 109 / 255f);

        /// <summary>
        /// Localized labels fetched once, when the component instance is created. Open and Close
        /// label the generic on/off pairs; Automatic and Manual label the hero pair.
        /// </summary>
        private string Open = LanguageManager.GetString(40);
        private string Close = LanguageManager.GetString(41);
        private string Manual = LanguageManager.GetString(3466);
        private string Automatic = LanguageManager.GetString(291);

        /// <summary>
        /// Label colours for each pair: OnColor marks the button that matches the current flag
        /// value and OffColor marks the other one, applied through SetText.
        /// </summary>
        private Color OnColor = new Color().ConvetFromHtml("#81FF7EFF");
        private Color OffColor = new Color().ConvetFromHtml("#6E706EFF");

        /// <summary>
        /// Header and description texts of the game tab, rewritten by CommonClick(GameObject) with
        /// localized strings for the clicked row.
        /// </summary>
        private Text TitleText;
        private Text introduceText;
        /// <summary>
        /// Description backgrounds; they start as the scene sets them and are enabled by the first
        /// row click.
        /// </summary>
        private Image introduceBg1;
        private Image introduceBg2;

        /// <summary>
        /// GameObject name of the preview button selected on the key tab. It arrives through the
        /// currentSelectButton event and is the key of the switches in onButtonAlphaChanged,
        /// onButtonSizeChanged and CommonClick(string). While it is null or an unknown name, the
        /// sliders change no button.
        /// </summary>
        private string CurrentSettingButton;

        /// <summary>
        /// Preview copies of the battle buttons. Each one pairs with position, scale and alpha
        /// fields in BattleConfig. JoystickButtonSetting is found under the name JoystickSetting,
        /// and that is also the string the switches match for it.
        /// </summary>
        public GameObject FireButtonSetting1, FireButtonSetting2, SwitchButtonSetting, SwitchBagSetting, ReloadButtonSetting, JumpButtonSetting, DuckButtonSetting, BayonetButtonSetting, ButtonBombSetting,
            ManualKnifeAttackSetting, SelectWeaponsSetting, OneSizeButtonSetting, CloseFireButtonSetting, HeroButtonSetting, JoystickButtonSetting;
        /// <summary>
        /// Offset added to stored positions when they are applied as localPosition in
        /// updateButtonPositions, so a stored (0, 0) lands at local (640, 365). The values are
        /// static so that the instance initializer of temp can read them.
        /// </summary>
        private static float x_temp = 640f, y_temp = 365f;
        private Vector2 temp = new Vector2(x_temp, y_temp);

        /// <summary>
        /// Key tab actions. The default button restores the default layout from BattleConfig; the
        /// save button writes the current layout and closes the popup.
        /// </summary>
        public Button ButtonSettingDefaultButton, ButtonSettingSaveButton;
        /// <summary>
        /// Shared alpha and size sliders for the selected preview button. AphalText shows alpha
        /// times 100, and SizeText shows a step number derived in onButtonSizeChanged.
        /// </summary>
        public Slider SliderButtonAphal;
        public Text AphalText;
        public Slider SliderButtonSize;
        public Text SizeText;

        /// <summary>
        /// Scene receives setGotoScene(false) when the quit flow returns to login.
        /// </summary>
        public LobbyScene Scene;
        public LobbySceneUI lobbySceneUI;

        public AssetBundle bundle;

        /// <summary>
        /// Runs once before the first OnEnable, so every lookup and listener set up here already
        /// exists when init and updateButtonPositions read the controls. Of the listeners added
        /// here, only the EventManager handler is removed explicitly, in OnDestroy.
        /// </summary>
        public void Awake()
        {
            // Load stored settings first, because every control value set below and in init is
            // read from BattleConfig.
            BattleConfig.Load();

            bundle = AssetManager.GetBundle("Scenes/scene_lobby_asset");

            ButtonSettingCanvasUI = ObjectUtility.FindObject("ButtonSettingCanvasUI");
            GameSettingCanvasUI = ObjectUtility.FindObject("GameSettingCanvasUI");
            ScoreCanvasUI = ObjectUtility.FindObject("ScoreCanvasUI");
            // Start on the game tab; the key tab panel stays hidden until ShowKeySettingCanvasUI.
            GameSettingCanvasUI.SetActive(true);
            ButtonSettingCanvasUI.SetActive(false);
            // The callback passed to FindSlider writes the sensitivity into BattleConfig. The
            // onDown listeners on the slider and on its background both call
            // CommonClick(GameObject), so pressing either one highlights the row and shows its
            // description.
            SliderSenX = UIUtility.FindSlider("SliderSenX", onSenXChanged);

            // onDown rather than onClick is used for sliders so the row highlights as soon as a
            // drag begins.
            UGUIEventListener.Get(SliderSenX.gameObject).onDown = CommonClick;
            TextSenX = UIUtility.FindText("TextSenX");
            SliderSenXBG = UIUtility.FindImage("SliderSenXBG");
            UGUIEventListener.Get(SliderSenXBG.gameObject).onDown = CommonClick;

            // Rifle sensitivity row, wired the same way as the general sensitivity row.
            SliderSenXRifle = UIUtility.FindSlider("SliderSenXRifle", onSenXRifleChanged);
            UGUIEventListener.Get(SliderSenXRifle.gameObject).onDown = CommonClick;
            TextSenXRifle = UIUtility.FindText("TextSenXRifle");
            SliderSenXRifleBG = UIUtility.FindImage("SliderSenXRifleBG");
            UGUIEventListener.Get(SliderSenXRifleBG.gameObject).onDown = CommonClick;

            // Volume row. Its callback changes the stored value, the label and the live lobby
            // music volume.
            SliderVolume = UIUtility.FindSlider("SliderVolume", onSliderVolumeChanged);
            UGUIEventListener.Get(SliderVolume.gameObject).onDown = CommonClick;
            TextVolume = UIUtility.FindText("TextVolume");
            SliderVolumeBG = UIUtility.FindImage("SliderVolumeBG");
            UGUIEventListener.Get(SliderVolumeBG.gameObject).onDown = CommonClick;

            ToggleSightBG = UIUtility.FindImage("ToggleSightBG");
            // Only the true case writes AimType. When one toggle turns on and another reports
            // false as it turns off, the false report cannot overwrite the value just set. For
            // example, choosing ToggleSight2 stores Circle, and a false report from ToggleSight1
            // is ignored.
            ToggleSight1 = UIUtility.FindToggle("ToggleSight1", b =>
            {
                if (b)
                {
                    BattleConfig.AimType = AimType.SmallCross;
                }
            });
            UGUIEventListener.Get(ToggleSight1.gameObject).onDown = CommonClick;
            ToggleSight2 = UIUtility.FindToggle("ToggleSight2", b =>
            {
                if (b)
                {
                    BattleConfig.AimType = AimType.Circle;
                }
            });
            UGUIEventListener.Get(ToggleSight2.gameObject).onDown = CommonClick;
            ToggleSight3 = UIUtility.FindToggle("ToggleSight3", b =>
            {
                if (b)
                {
                    BattleConfig.AimType = AimType.Cross;
                }
            });
            UGUIEventListener.Get(ToggleSight3.gameObject).onDown = CommonClick;
            // The shared sight background highlights the same row as the three toggles.
            UGUIEventListener.Get(ToggleSightBG.gameObject).onDown = CommonClick;

            // Header and description texts that the row clicks rewrite.
            TitleText = UIUtility.FindText("TitleText");
            introduceText = UIUtility.FindText("introduceText");

            // Key tab controls are searched only under ButtonSettingCanvasUI, and each value label
            // is a child of its slider.
            SliderButtonAphal = ObjectUtility.FindComponentInChild<Slider>(ButtonSettingCanvasUI.transform, "SliderButtonAphal");
            AphalText = ObjectUtility.FindComponentInChild<Text>(SliderButtonAphal.gameObject.transform, "AphalText");
            // Changes to either slider apply to whichever preview button CurrentSettingButton
            // names at that moment.
            SliderButtonAphal.onValueChanged.AddListener(onButtonAlphaChanged);
            SliderButtonSize = ObjectUtility.FindComponentInChild<Slider>(ButtonSettingCanvasUI.transform, "SliderButtonSize");
            SizeText = ObjectUtility.FindComponentInChild<Text>(SliderButtonSize.gameObject.transform, "SizeText");
            SliderButtonSize.onValueChanged.AddListener(onButtonSizeChanged);
            // Preview buttons are found by name under the key tab canvas. These names are the
            // strings the preview buttons' events are expected to carry and that the switch
            // statements compare against.
            FireButtonSetting1 = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "FireButtonSetting1");
            FireButtonSetting2 = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "FireButtonSetting2");
            SwitchButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "SwitchButtonSetting");
            SwitchBagSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "SwitchBagSetting");
            ReloadButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "ReloadButtonSetting");
            JumpButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "JumpButtonSetting");
            DuckButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "DuckButtonSetting");
            BayonetButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "BayonetButtonSetting");
            ButtonBombSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "ButtonBombSetting");
            ManualKnifeAttackSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "ManualKnifeAttackSetting");
            SelectWeaponsSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "SelectWeaponsSetting");
            OneSizeButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "OneSizeButtonSetting");
            CloseFireButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "CloseFireButtonSetting");
            HeroButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "HeroButtonSetting");
            // Found as JoystickSetting, so the switches use that name, not the field name.
            JoystickButtonSetting = ObjectUtility.FindObjectInChild(ButtonSettingCanvasUI.transform, "JoystickSetting");

            // Game tab default button: onResetButton resets BattleConfig and reruns init to
            // refresh the controls.
            ButtonReset = UIUtility.FindButton("GameSettingDefaultButton", onResetButton);

            // Closing hides the popup window, deactivates and destroys this object, and then
            // onSaveButton copies the slider values into BattleConfig. Unity defers Destroy until
            // the end of the frame, so the slider fields can still be read when onSaveButton runs.
            CloseButton = ObjectUtility.FindObjectInChild(transform, "CloseButton").GetComponent<Button>();
            CloseButton.onClick.AddListener(() =>
            {
                CommonManager.Instance.closePopWindow();
                gameObject.SetActive(false);
                GameObject.Destroy(gameObject);
                onSaveButton();
            });
            // The selected-tab look is applied at once so the label matches the game panel that is
            // active at start.
            GameSettingButton = ObjectUtility.FindObjectInChild(transform, "GameSettingButton").GetComponent<Button>();
            GameSettingButton.onClick.AddListener(() => ShowGameSettingCanvasUI());
            setButtonEffect(GameSettingButton);

            // Switches to the key tab, which also redraws the preview buttons at half alpha.
            KeySettingButton = ObjectUtility.FindObjectInChild(transform, "KeySettingButton").GetComponent<Button>();
            KeySettingButton.onClick.AddListener(() => ShowKeySettingCanvasUI());

            // Starts the account switch flow in onExitButtonClick.
            QuitButton = ObjectUtility.FindObjectInChild(transform, "QuitButton").GetComponent<Button>();
            QuitButton.onClick.AddListener(() => onExitButtonClick());

            // Default layout button on the key tab: reactivates hidden buttons, reloads the
            // default layout and redraws alpha.
            ButtonSettingDefaultButton = ObjectUtility.FindComponentInChild<Button>(ButtonSettingCanvasUI.transform, "ButtonSettingDefaultButton");
            ButtonSettingDefaultButton.onClick.AddListener(onDefaultButton);


            // Saving the layout also closes and destroys the popup, inside
            // onSaveButtonAnchorPosition.
            ButtonSettingSaveButton = ObjectUtility.FindComponentInChild<Button>(ButtonSettingCanvasUI.transform, "ButtonSettingSaveButton");
            ButtonSettingSaveButton.onClick.AddListener(onSaveButtonPosition);

            // Each on/off button flips its flag through its handler and gets a separate click
            // listener that highlights the row. The BG image gets only the highlight listener.
            buttonAimOn = UIUtility.FindButton("ButtonAimOn", onButtonAimOn);
            UGUIEventListener.Get(buttonAimOn.gameObject).onClick = CommonClick;

            buttonAimOff = UIUtility.FindButton("ButtonAimOff", onButtonAimOff);
            UGUIEventListener.Get(buttonAimOff.gameObject).onClick = CommonClick;

            ButtonAimBG = UIUtility.FindImage("ButtonAimBG");
            UGUIEventListener.Get(ButtonAimBG.gameObject).onClick = CommonClick;

            // Auto adsorb pair, wired like the aim pair.
            buttonAutoAdsorbOn = UIUtility.FindButton("ButtonAutoAdsorbOn", onButtonAutoAdsorbOn);
            UGUIEventListener.Get(buttonAutoAdsorbOn.gameObject).onClick = CommonClick;

            buttonAutoAdsorbOff = UIUtility.FindButton("ButtonAutoAdsorbOff", onButtonAutoAdsorbOff);
            UGUIEventListener.Get(buttonAutoAdsorbOff.gameObject).onClick = CommonClick;

            ButtonAutoAdsorbBG = UIUtility.FindImage("ButtonAutoAdsorbBG");
            UGUIEventListener.Get(ButtonAutoAdsorbBG.gameObject).onClick = CommonClick;


            // Precision pair, wired like the aim pair.
            buttonPrecisionOn = UIUtility.FindButton("ButtonPrecisionOn", onButtonPrecisionOn);
            UGUIEventListener.Get(buttonPrecisionOn.gameObject).onClick = CommonClick;

            buttonPrecisionOff = UIUtility.FindButton("ButtonPrecisionOff", onButtonPrecisionOff);
            UGUIEventListener.Get(buttonPrecisionOff.gameObject).onClick = CommonClick;

            ButtonPrecisionBG = UIUtility.FindImage("ButtonPrecisionBG");
            UGUIEventListener.Get(ButtonPrecisionBG.gameObject).onClick = CommonClick;

            // Hero pair. Its labels are Automatic and Manual instead of Open and Close.
            ButtonBecomeHeroOn = UIUtility.FindButton("ButtonBecomeHeroOn", onButtonBecomeHeroOn);
            UGUIEventListener.Get(ButtonBecomeHeroOn.gameObject).onClick = CommonClick;

            ButtonBecomeHeroOff = UIUtility.FindButton("ButtonBecomeHeroOff", onButtonBecomeHeroOff);
            UGUIEventListener.Get(ButtonBecomeHeroOff.gameObject).onClick = CommonClick;

            ButtonBecomeHeroBG = UIUtility.FindImage("ButtonBecomeHeroBG");
            UGUIEventListener.Get(ButtonBecomeHeroBG.gameObject).onClick = CommonClick;

            // Quality toggles ignore false for the same reason as the sight toggles; a toggle
            // turning on requests level 1, 2 or 3.
            LowQuality = UIUtility.FindToggle("LowQuality", b =>
            {
                if (b)
                {
                    ChooseQuality(1);
                }
            });
            MiddleQuality = UIUtility.FindToggle("MiddleQuality", b =>
            {
                if (b)
                {
                    ChooseQuality(2);
                }
            });
            HighQuality = UIUtility.FindToggle("HighQuality", b =>
            {
                if (b)
                {
                    ChooseQuality(3);
                }
            });

            // Reflect the current quality level. Assigning isOn notifies the toggle's
            // value-changed listeners when its state changes, so the toggle for the current level
            // can call ChooseQuality with that same level here.
            LowQuality.isOn = QualityManager.CurrentLevel == 1;
            MiddleQuality.isOn = QualityManager.CurrentLevel == 2;
            HighQuality.isOn = QualityManager.CurrentLevel == 3;

            // Quality toggles and their background highlight the quality row on click.
            UGUIEventListener.Get(LowQuality.gameObject).onClick = CommonClick;
            UGUIEventListener.Get(MiddleQuality.gameObject).onClick = CommonClick;
            UGUIEventListener.Get(HighQuality.gameObject).onClick = CommonClick;

            // Background of the quality row, used by the highlight and reset helpers through its
            // children 0, 1 and 2.
            QualityBG = UIUtility.FindImage("QualityBG");
            UGUIEventListener.Get(QualityBG.gameObject).onClick = CommonClick;


            // Tactical voice pair, wired like the aim pair.
            ButtonTacticalVoiceOn = UIUtility.FindButton("ButtonTacticalVoiceOn", onButtonTacticalVoiceOn);
            UGUIEventListener.Get(ButtonTacticalVoiceOn.gameObject).onClick = CommonClick;

            ButtonTacticalVoiceOff = UIUtility.FindButton("ButtonTacticalVoiceOff", onButtonTacticalVoiceOff);
            UGUIEventListener.Get(ButtonTacticalVoiceOff.gameObject).onClick = CommonClick;

            ButtonTacticalVoiceBG = UIUtility.FindImage("ButtonTacticalVoiceBG");
            UGUIEventListener.Get(ButtonTacticalVoiceBG.gameObject).onClick = CommonClick;

            // Tactical map pair, wired like the aim pair.
            ButtonTacticalMapOn = UIUtility.FindButton("ButtonTacticalMapOn", onButtonTacticalMapOn);
            UGUIEventListener.Get(ButtonTacticalMapOn.gameObject).onClick = CommonClick;

            ButtonTacticalMapOff = UIUtility.FindButton("ButtonTacticalMapOff", onButtonTacticalMapOff);
            UGUIEventListener.Get(ButtonTacticalMapOff.gameObject).onClick = CommonClick;

            ButtonTacticalMapBG = UIUtility.FindImage("ButtonTacticalMapBG");
            UGUIEventListener.Get(ButtonTacticalMapBG.gameObject).onClick = CommonClick;

            // Description backgrounds, enabled on any row click.
            introduceBg1 = UIUtility.FindImage("introduceBg1");
            introduceBg2 = UIUtility.FindImage("introduceBg2");

            // The lobby audio source is captured for live volume changes. The EventManager
            // subscription is removed in OnDestroy, so the static event stops calling this
            // component once it is destroyed.
            audio = SoundManager.BGLobbyAudio;
            EventManager.Instance.Event += eventHandler;
        }

        /// <summary>
        /// Applies a level only if QualityManager accepts it; otherwise the three toggles are put
        /// back to the current level so the UI does not keep showing a refused level. For example,
        /// at level 2, a refused request for 3 restores Middle and shows a message, while a refused
        /// request for 1 restores Middle without a message.
        /// </summary>
        private void ChooseQuality(int quality)
        {
            if (QualityManager.CanSetQuality(quality))
            {
                QualityManager.SetQuality(quality);
            }
            else
            {
                // Setting isOn again runs the toggle callbacks; the toggle turned back on may call
                // ChooseQuality once more with the current level.
                LowQuality.isOn = QualityManager.CurrentLevel == 1;
                MiddleQuality.isOn = QualityManager.CurrentLevel == 2;
                HighQuality.isOn = QualityManager.CurrentLevel == 3;
                // The popup message appears only when the refused level is above the current one.
                if (QualityManager.CurrentLevel < quality)
                {
                    CommonManager.Instance.popWordY("您的设备不支持此游戏画质", -100);
                }
            }
        }
        /// <summary>
        /// Receives messages from the key tab preview buttons through the global EventManager.
        /// currentSelectButton carries a button name, which is stored before CommonClick runs so
        /// that later slider changes target that button. currentSelectButtonscale carries a string
        /// array; element 1 is parsed as the scale and assigned to the size slider, which runs
        /// onButtonSizeChanged for the current button.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "currentSelectButton")
            {
                // Store the name before CommonClick, because the slider assignments inside
                // CommonClick re-enter the slider handlers. Those handlers write through
                // CurrentSettingButton, so storing it later would send the new button's values to
                // the previous one.
                CurrentSettingButton = args.ToString();
                CommonClick(CurrentSettingButton);
            }
            // Both names are compared separately, so an event name matching neither is ignored.
            if (name == "currentSelectButtonscale")
            {
                string[] arr = (args as string[]);
                // If args is not a string array, arr is null; Single.Parse uses the current
                // culture and throws on text it cannot read. A value the slider cannot hold is
                // clamped by the Slider before onButtonSizeChanged sees it.
                SliderButtonSize.value = Single.Parse(arr[1]);
            }
        }
        /// <summary>
        /// Removes the handler so the static event no longer reaches a destroyed component.
        /// </summary>
        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        /// <summary>
        /// Draws every preview button at half its stored alpha, a dimmed look for unselected
        /// buttons. CommonClick(string) then raises the chosen button to its full stored alpha. For
        /// example, a stored alpha of 0.8 previews as 0.4 until that button is selected.
        /// </summary>
        private void initButtonsAlpha()
        {
            FireButtonSetting1.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha * 0.5f);
            FireButtonSetting2.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha * 0.5f);
            SwitchButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha * 0.5f);
            SwitchBagSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchBagAlpha * 0.5f);
            ReloadButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonReloadAlpha * 0.5f);
            JumpButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonJumpAlpha * 0.5f);
            DuckButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha * 0.5f);
            BayonetButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha * 0.5f);
            ButtonBombSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBombAlpha * 0.5f);
            ManualKnifeAttackSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonManualKnifeAttackAlpha * 0.5f);
            SelectWeaponsSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSelectWeaponsAlpha * 0.5f);
            OneSizeButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha * 0.5f);
            CloseFireButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonCloseFireAlpha * 0.5f);
            HeroButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.HeroButtonAlpha * 0.5f);
            JoystickButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.JoystickAlpha * 0.5f);
        }

        /// <summary>
        /// Runs on every activation, after Awake the first time, so reopening the popup always
        /// refreshes the controls from BattleConfig and replays the stored layout.
        /// </summary>
        public void OnEnable()
        {
            init();
            // The layout is applied after init so the preview buttons match the stored layout each
            // time the popup is shown.
            updateButtonPositions();
        }

        private void SetNewBieButtonSetting()
        {
            if (NewBieScene.instance != null)
            {
                ReloadButtonSetting.SetActive(false);
                JumpButtonSetting.SetActive(false);
            }

        }
        #region 游戏设置、按键设置按钮特效
        /// <summary>
        /// Game tab: highlight its label, restore the other label, show the game and score panels
        /// and hide the key panel.
        /// </summary>
        private void ShowGameSettingCanvasUI()
        {
            setButtonEffect(GameSettingButton);
            resetButtonEffect(KeySettingButton);
            GameSettingCanvasUI.SetActive(true);
            ScoreCanvasUI.SetActive(true);
            ButtonSettingCanvasUI.SetActive(false);
        }
        /// <summary>
        /// Key tab: the inverse of the game tab switch, plus the half-alpha redraw.
        /// </summary>
        private void ShowKeySettingCanvasUI()
        {
            setButtonEffect(KeySettingButton);
            resetButtonEffect(GameSettingButton);
            GameSettingCanvasUI.SetActive(false);
            ScoreCanvasUI.SetActive(false);
            ButtonSettingCanvasUI.SetActive(true);
            // Redrawing at half alpha on entry means no button appears selected until a preview
            // button sends a selection event.
            initButtonsAlpha();
        }

        /// <summary>
        /// Copies the three game tab slider values into BattleConfig, calls SaveMusic, re-enables
        /// control input and, on PC, shows the cursor. Sensitivity has already reached BattleConfig
        /// through the slider callbacks; this step writes the final slider values again.
        /// </summary>
        private void onSaveButton()
        {

            // Slider values are read, not the label texts, so full precision is kept instead of
            // the truncated display numbers.
            BattleConfig.SensitivityX = SliderSenX.value;
            BattleConfig.SensitivityXRifle = SliderSenXRifle.value;
            // Volume travels in MusicOn as the raw slider value; only SaveMusic is called here.
            BattleConfig.MusicOn = SliderVolume.value;
            BattleConfig.SaveMusic();
            // Control input is turned back on because both close paths end here or in
            // onSaveButtonAnchorPosition.
            ControlManager.Instance.ControlEnabled = true;
            if (PlatformManager.IsPC)
                Cursor.visible = true;
        }
        #endregion

        #region 按键设置按钮相关功能

        //按钮被选中时的特效（设置字体属性）
        private void setButtonEffect(Button btn)
        {
            // Selected tab label: larger maximum font size, top-centre alignment and white colour.
            // resetButtonEffect restores these same three properties, so any property added here
            // needs a matching reset.
            btn.GetComponentInChildren<Text>().resizeTextMaxSize = 40;
            btn.GetComponentInChildren<Text>().alignment = TextAnchor.UpperCenter;
            btn.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1);
        }

        //按钮被未取消选中时的特效（还原字体属性）
        private void resetButtonEffect(Button btn)
        {
            // Unselected tab label values; they must stay in step with setButtonEffect so that
            // switching tabs back and forth is symmetric.
            btn.GetComponentInChildren<Text>().resizeTextMaxSize = 35;
            btn.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
            btn.GetComponentInChildren<Text>().color = new Color(214f / 255f, 212f / 255f, 212f / 255f, 1f);
        }

        //用于存储按钮布局并退出设置界面
        private void onSaveButtonPosition()
        {

            // Delegates everything, including closing the popup, to the anchored-position save.
            onSaveButtonAnchorPosition();

        }
        /// <summary>
        /// Reads each preview button's anchoredPosition and x scale into BattleConfig, then saves
        /// and closes. Only localScale.x is stored because every scale this class writes uses the
        /// same x and y. Positions are stored as anchored coordinates, the form
        /// updateButtonAnchorPositions reads back, not as offset localPosition values.
        /// </summary>
        private void onSaveButtonAnchorPosition()
        {
            // Position x and y are copied separately into the existing BattleConfig vector field
            // rather than assigning a new vector.
            BattleConfig.ButtonFirePosition.x = FireButtonSetting1.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonFirePosition.y = FireButtonSetting1.GetComponent<RectTransform>().anchoredPosition.y;
            // Scale is stored as a single number and rebuilt later as (s, s, 1).
            BattleConfig.ButtonFireScale = FireButtonSetting1.transform.localScale.x;

            BattleConfig.ButtonFirePrecisePosition.x = FireButtonSetting2.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonFirePrecisePosition.y = FireButtonSetting2.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonFirePreciseScale = FireButtonSetting2.transform.localScale.x;

            BattleConfig.ButtonSwitchPosition.x = SwitchButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonSwitchPosition.y = SwitchButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonSwitchScale = SwitchButtonSetting.transform.localScale.x;

            BattleConfig.ButtonSwitchBagPos.x = SwitchBagSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonSwitchBagPos.y = SwitchBagSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonSwitchBagScale = SwitchBagSetting.transform.localScale.x;
            //换弹按钮
            BattleConfig.ButtonReloadPosition.x = ReloadButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonReloadPosition.y = ReloadButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonReloadScale = ReloadButtonSetting.transform.localScale.x;
            //跳跃按钮
            BattleConfig.ButtonJumpPosition.x = JumpButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonJumpPosition.y = JumpButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonJumpScale = JumpButtonSetting.transform.localScale.x;
            //蹲伏按钮
            BattleConfig.ButtonDuckPosition.x = DuckButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonDuckPosition.y = DuckButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonDuckScale = DuckButtonSetting.transform.localScale.x;
            //刺刀按钮
            BattleConfig.ButtonBayonetPosition.x = BayonetButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonBayonetPosition.y = BayonetButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonBayonetScale = BayonetButtonSetting.transform.localScale.x;
            //手雷按钮
            BattleConfig.ButtonBombPosition.x = ButtonBombSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonBombPosition.y = ButtonBombSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonBombScale = ButtonBombSetting.transform.localScale.x;

            //拳击按钮
            BattleConfig.ButtonManualKnifeAttackPosition.x = ManualKnifeAttackSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonManualKnifeAttackPosition.y = ManualKnifeAttackSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonManualKnifeAttackScale = ManualKnifeAttackSetting.transform.localScale.x;
            //武器选择
            BattleConfig.ButtonSelectWeaponsPosition.x = SelectWeaponsSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonSelectWeaponsPosition.y = SelectWeaponsSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonSelectWeaponsScale = SelectWeaponsSetting.transform.localScale.x;
            //一单位隐藏
            BattleConfig.ButtonOneSizePosition.x = OneSizeButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonOneSizePosition.y = OneSizeButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonOneSizeScale = OneSizeButtonSetting.transform.localScale.x;
            //关闭开火
            BattleConfig.ButtonCloseFirePosition.x = CloseFireButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonCloseFirePosition.y = CloseFireButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonCloseFireScale = CloseFireButtonSetting.transform.localScale.x;
            //变身按钮
            BattleConfig.HeroButtonPosition.x = HeroButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.HeroButtonPosition.y = HeroButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.HeroButtonScale = HeroButtonSetting.transform.localScale.x;
            //摇杆按钮
            BattleConfig.JoystickPosition.x = JoystickButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.JoystickPosition.y = JoystickButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.JoystickScale = JoystickButtonSetting.transform.localScale.x;

            // Persist everything, then restore input and cursor and close the popup. The object is
            // deactivated and destroyed last, so it is pending destruction when this method
            // returns.
            BattleConfig.Save();
            ControlManager.Instance.ControlEnabled = true;
            if (PlatformManager.IsPC)
                Cursor.visible = true;
            // Popup bookkeeping runs before deactivation, matching the order of the close button.
            CommonManager.Instance.closePopWindow();
            gameObject.SetActive(false);
            GameObject.Destroy(gameObject);

        }

        //还原上次存储的布局
        private void updateButtonPositions()
        {
            // Two stored formats. When BattleConfig reports new data, positions are anchored
            // coordinates applied directly; otherwise they are offsets from (640, 365) applied as
            // localPosition. For example, a stored fire position of (200, -100) becomes
            // localPosition (840, 265) in the second form.
            if (BattleConfig.HasNewData())
            {
                // The new format is the one onSaveButtonAnchorPosition writes.
                updateButtonAnchorPositions();
            }
            else
            {
                //攻击按钮
                FireButtonSetting1.transform.localPosition = BattleConfig.ButtonFirePosition + temp;
                // Scales are uniform in x and y, with z kept at 1.
                FireButtonSetting1.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
                FireButtonSetting2.transform.localPosition = BattleConfig.ButtonFirePrecisePosition + temp;
                FireButtonSetting2.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1);
                //切换按钮
                SwitchButtonSetting.transform.localPosition = BattleConfig.ButtonSwitchPosition + temp;
                SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1);
                SwitchBagSetting.transform.localPosition = BattleConfig.ButtonSwitchBagPos + temp;
                SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1);
                //换弹按钮
                ReloadButtonSetting.transform.localPosition = BattleConfig.ButtonReloadPosition + temp;
                ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1);
                //跳跃按钮
                JumpButtonSetting.transform.localPosition = BattleConfig.ButtonJumpPosition + temp;
                JumpButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale, BattleConfig.ButtonJumpScale, 1);
                //蹲伏按钮
                DuckButtonSetting.transform.localPosition = BattleConfig.ButtonDuckPosition + temp;
                DuckButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1);
                //刺刀按钮
                BayonetButtonSetting.transform.localPosition = BattleConfig.ButtonBayonetPosition + temp;
                BayonetButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);
                //手雷按钮
                ButtonBombSetting.transform.localPosition = BattleConfig.ButtonBombPosition + temp;
                ButtonBombSetting.transform.localScale = new Vector3(BattleConfig.ButtonBombScale, BattleConfig.ButtonBombScale, 1);
                //拳击按钮
                ManualKnifeAttackSetting.transform.localPosition = BattleConfig.ButtonManualKnifeAttackPosition + temp;
                ManualKnifeAttackSetting.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale, BattleConfig.ButtonManualKnifeAttackScale, 1);
                //武器选择
                SelectWeaponsSetting.transform.localPosition = BattleConfig.ButtonSelectWeaponsPosition + temp;
                SelectWeaponsSetting.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale, BattleConfig.ButtonSelectWeaponsScale, 1);
                //一单位隐藏
                OneSizeButtonSetting.transform.localPosition = BattleConfig.ButtonOneSizePosition + temp;
                OneSizeButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1);
                //关闭开火
                CloseFireButtonSetting.transform.localPosition = BattleConfig.ButtonCloseFirePosition + temp;
                CloseFireButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale, BattleConfig.ButtonCloseFireScale, 1);
                //变身按钮
                HeroButtonSetting.transform.localPosition = BattleConfig.HeroButtonPosition + temp;
                HeroButtonSetting.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1);
                //摇杆按钮
                JoystickButtonSetting.transform.localPosition = BattleConfig.JoystickPosition + temp;
                JoystickButtonSetting.transform.localScale = new Vector3(BattleConfig.JoystickScale, BattleConfig.JoystickScale, 1);
            }
        }

        /// <summary>
        /// Applies stored anchored positions and uniform scales to all fifteen preview buttons. It
        /// serves the new stored format and the default reset, and it reverses
        /// onSaveButtonAnchorPosition.
        /// </summary>
        private void updateButtonAnchorPositions()
        {

            // Assigning anchoredPosition places the button relative to its own anchors,
            // independent of the parent's pivot.
            FireButtonSetting1.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePosition;
            FireButtonSetting1.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1);
            FireButtonSetting2.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePrecisePosition;
            FireButtonSetting2.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1);

            SwitchButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSwitchPosition;
            SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1);
            SwitchBagSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSwitchBagPos;
            SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1);

            ReloadButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonReloadPosition;
            ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1);

            JumpButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonJumpPosition;
            JumpButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale, BattleConfig.ButtonJumpScale, 1);
            DuckButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonDuckPosition;
            DuckButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1);
            BayonetButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBayonetPosition;
            BayonetButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1);

            ButtonBombSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBombPosition;
            ButtonBombSetting.transform.localScale = new Vector3(BattleConfig.ButtonBombScale, BattleConfig.ButtonBombScale, 1);

            ManualKnifeAttackSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonManualKnifeAttackPosition;
            ManualKnifeAttackSetting.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale, BattleConfig.ButtonManualKnifeAttackScale, 1);

            SelectWeaponsSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSelectWeaponsPosition;
            SelectWeaponsSetting.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale, BattleConfig.ButtonSelectWeaponsScale, 1);

            OneSizeButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonOneSizePosition;
            OneSizeButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1);

            CloseFireButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonCloseFirePosition;
            CloseFireButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale, BattleConfig.ButtonCloseFireScale, 1);

            HeroButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.HeroButtonPosition;
            HeroButtonSetting.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1);

            JoystickButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.JoystickPosition;
            JoystickButtonSetting.transform.localScale = new Vector3(BattleConfig.JoystickScale, BattleConfig.JoystickScale, 1);
        }

        /// <summary>
        /// Puts both sliders at the fire button's stored values, redraws every button at half its
        /// stored alpha, then calls onButtonAlphaChanged(1f). Setting the slider values runs the
        /// slider listeners for the current button when the values change, so the stored values of
        /// the current button can change here.
        /// </summary>
        private void resetButtonsAlpha()
        {
            SliderButtonAphal.value = BattleConfig.ButtonFireAlpha;
            SliderButtonSize.value = BattleConfig.ButtonFireScale;

            FireButtonSetting1.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha * 0.5f);
            FireButtonSetting2.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha * 0.5f);
            SwitchButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha * 0.5f);
            SwitchBagSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchBagAlpha * 0.5f);
            ReloadButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonReloadAlpha * 0.5f);
            JumpButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonJumpAlpha * 0.5f);
            DuckButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha * 0.5f);
            BayonetButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha * 0.5f);
            ButtonBombSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBombAlpha * 0.5f);
            ManualKnifeAttackSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonManualKnifeAttackAlpha * 0.5f);
            SelectWeaponsSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSelectWeaponsAlpha * 0.5f);
            OneSizeButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha * 0.5f);
            CloseFireButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonCloseFireAlpha * 0.5f);
            HeroButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.HeroButtonAlpha * 0.5f);
            JoystickButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.JoystickAlpha * 0.5f);
            // Sets the alpha label to 100 and, if CurrentSettingButton names a button, gives that
            // button and its BattleConfig alpha the value 1.
            onButtonAlphaChanged(1f);
        }

        //默认设置按钮
        private void onDefaultButton()
        {
            // Reactivates buttons hidden for zero alpha first, so the default layout and the
            // redraw reach every button.
            SetButtonsActive();
            // Default positions and scales come from BattleConfig; this class only applies them.
            BattleConfig.ResetButtonPosition();
            updateButtonAnchorPositions();
            // The default positions are applied in anchored form, and the half-alpha redraw
            // follows.
            resetButtonsAlpha();
        }
        #endregion

        #region 游戏设置相关功能
        /// <summary>
        /// Public entry for the game tab default button: init rereads every control from the
        /// freshly reset BattleConfig.
        /// </summary>
        public void onResetButton()
        {
            BattleConfig.Reset();
            init();
        }

        /// <summary>
        /// Pushes BattleConfig into the game tab controls. Slider assignments can run their
        /// callbacks, which write the same value back and update the labels. Labels show
        /// sensitivity times 20 and volume times 100, truncated: a sensitivity of 0.53 shows 10 and
        /// a volume of 0.756 shows 75.
        /// </summary>
        private void init()
        {
            SliderSenX.value = BattleConfig.SensitivityX;
            SliderSenXRifle.value = BattleConfig.SensitivityXRifle;
            SliderVolume.value = BattleConfig.MusicOn;
            // The labels are set directly as well, because a slider callback does not run when the
            // value is unchanged.
            TextSenX.text = ((int)(20 * BattleConfig.SensitivityX)) + "";
            TextSenXRifle.text = ((int)(20 * BattleConfig.SensitivityXRifle)) + "";
            TextVolume.text = ((int)(100 * BattleConfig.MusicOn)) + "";
            // Only turning a toggle on is needed here. An AimType outside these three cases leaves
            // the toggles as they are.
            switch (BattleConfig.AimType)
            {
                case AimType.SmallCross:
                    ToggleSight1.isOn = true;
                    break;
                case AimType.Circle:
                    ToggleSight2.isOn = true;
                    break;
                case AimType.Cross:
                    ToggleSight3.isOn = true;
                    break;

            }


            // For each pair, SwitchButton enables the Image of the button that matches the flag,
            // and SetText colours its label with OnColor and the other label with OffColor. The
            // label is the Text found under each button's child 0.
            SwitchButton(buttonAimOn, BattleConfig.ButtonFollowMode);
            SwitchButton(buttonAimOff, !BattleConfig.ButtonFollowMode);
            if (BattleConfig.ButtonFollowMode)
            {
                SetText(buttonAimOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonAimOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            else
            {
                SetText(buttonAimOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonAimOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }

            SwitchButton(buttonAutoAdsorbOn, BattleConfig.AutoAdsorb);
            SwitchButton(buttonAutoAdsorbOff, !BattleConfig.AutoAdsorb);
            if (!BattleConfig.AutoAdsorb)
            {
                SetText(buttonAutoAdsorbOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonAutoAdsorbOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(buttonAutoAdsorbOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonAutoAdsorbOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }

            SwitchButton(buttonPrecisionOn, BattleConfig.IsPrecision);
            SwitchButton(buttonPrecisionOff, !BattleConfig.IsPrecision);
            if (!BattleConfig.IsPrecision)
            {
                SetText(buttonPrecisionOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonPrecisionOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(buttonPrecisionOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonPrecisionOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }

            // In the hero pair, BecomeHero true marks Automatic with OnColor, and false marks
            // Manual.
            SwitchButton(ButtonBecomeHeroOn, BattleConfig.BecomeHero);
            SwitchButton(ButtonBecomeHeroOff, !BattleConfig.BecomeHero);
            if (!BattleConfig.BecomeHero)
            {
                SetText(ButtonBecomeHeroOn.transform.GetChild(0).GetComponentInChildren<Text>(), Automatic, OffColor);
                SetText(ButtonBecomeHeroOff.transform.GetChild(0).GetComponentInChildren<Text>(), Manual, OnColor);
            }
            else
            {
                SetText(ButtonBecomeHeroOn.transform.GetChild(0).GetComponentInChildren<Text>(), Automatic, OnColor);
                SetText(ButtonBecomeHeroOff.transform.GetChild(0).GetComponentInChildren<Text>(), Manual, OffColor);
            }

            // The tactical voice flag drives its pair the same way as the generic on/off pairs.
            SwitchButton(ButtonTacticalVoiceOn, BattleConfig.TacticalVoiceOn);
            SwitchButton(ButtonTacticalVoiceOff, !BattleConfig.TacticalVoiceOn);
            if (!BattleConfig.TacticalVoiceOn)
            {
                SetText(ButtonTacticalVoiceOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(ButtonTacticalVoiceOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(ButtonTacticalVoiceOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(ButtonTacticalVoiceOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }

            // The tactical map flag drives its pair the same way; after init, every pair's images
            // and colours match BattleConfig.
            SwitchButton(ButtonTacticalMapOn, BattleConfig.TacticalMapOn);
            SwitchButton(ButtonTacticalMapOff, !BattleConfig.TacticalMapOn);
            if (!BattleConfig.TacticalMapOn)
            {
                SetText(ButtonTacticalMapOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(ButtonTacticalMapOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(ButtonTacticalMapOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(ButtonTacticalMapOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
        }

        /// <summary>
        /// Writes the sensitivity through at once. The label truncates 20 × v, so v = 0.49 shows 9
        /// and v = 0.5 shows 10.
        /// </summary>
        private void onSenXChanged(float v)
        {
            BattleConfig.SensitivityX = v;
            TextSenX.text = ((int)(20 * BattleConfig.SensitivityX)) + "";
        }

        /// <summary>
        /// Same scaling as the general sensitivity: v = 0.75 shows 15.
        /// </summary>
        private void onSenXRifleChanged(float v)
        {
            BattleConfig.SensitivityXRifle = v;
            TextSenXRifle.text = ((int)(20 * BattleConfig.SensitivityXRifle)) + "";
        }

        /// <summary>
        /// Stores the volume as given and shows it as 100 × v, truncated.
        /// </summary>
        private void onSliderVolumeChanged(float v)
        {
            BattleConfig.MusicOn = v;
            TextVolume.text = ((int)(100 * BattleConfig.MusicOn)) + "";
            // Lobby music plays at a fifth of the slider value: v = 1 gives 0.2 and v = 0.5 gives
            // 0.1.
            audio.volume = v * 0.2f;
        }

        /// <summary>
        /// Both buttons of the aim pair call the same flip, so clicking either one, even the one
        /// already marked active, inverts the flag.
        /// </summary>
        private void onButtonAimOn()
        {
            onButtonAimOff();
        }

        /// <summary>
        /// Flips ButtonFollowMode, then recolours both labels and switches the images to match the
        /// new value, producing the same display init builds.
        /// </summary>
        private void onButtonAimOff()
        {
            BattleConfig.ButtonFollowMode = !BattleConfig.ButtonFollowMode;
            if (!BattleConfig.ButtonFollowMode)
            {
                SetText(buttonAimOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonAimOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(buttonAimOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonAimOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            SwitchButton(buttonAimOn, BattleConfig.ButtonFollowMode);
            SwitchButton(buttonAimOff, !BattleConfig.ButtonFollowMode);
        }

        /// <summary>
        /// The On button delegates to the shared auto adsorb flip.
        /// </summary>
        private void onButtonAutoAdsorbOn()
        {
            onButtonAutoAdsorbOff();
        }

        /// <summary>
        /// Flips AutoAdsorb; when it becomes false, the Close label takes OnColor and the Off image
        /// is shown.
        /// </summary>
        private void onButtonAutoAdsorbOff()
        {
            BattleConfig.AutoAdsorb = !BattleConfig.AutoAdsorb;
            if (!BattleConfig.AutoAdsorb)
            {
                SetText(buttonAutoAdsorbOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonAutoAdsorbOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(buttonAutoAdsorbOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonAutoAdsorbOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            SwitchButton(buttonAutoAdsorbOn, BattleConfig.AutoAdsorb);
            SwitchButton(buttonAutoAdsorbOff, !BattleConfig.AutoAdsorb);
        }

        private void onButtonSkyBoxOn()
        {
            onButtonSkyBoxOff();
        }

        private void onButtonSkyBoxOff()
        {
        }

        /// <summary>
        /// The On button delegates to the shared tactical voice flip.
        /// </summary>
        private void onButtonTacticalVoiceOn()
        {
            onButtonTacticalVoiceOff();
        }

        /// <summary>
        /// Flips TacticalVoiceOn, then updates the pair's label colours and images from the new
        /// value.
        /// </summary>
        private void onButtonTacticalVoiceOff()
        {
            BattleConfig.TacticalVoiceOn = !BattleConfig.TacticalVoiceOn;
            if (!BattleConfig.TacticalVoiceOn)
            {
                SetText(ButtonTacticalVoiceOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(ButtonTacticalVoiceOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(ButtonTacticalVoiceOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(ButtonTacticalVoiceOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            SwitchButton(ButtonTacticalVoiceOn, BattleConfig.TacticalVoiceOn);
            SwitchButton(ButtonTacticalVoiceOff, !BattleConfig.TacticalVoiceOn);
        }

        /// <summary>
        /// The On button delegates to the shared tactical map flip.
        /// </summary>
        private void onButtonTacticalMapOn()
        {
            onButtonTacticalMapOff();
        }

        /// <summary>
        /// Flips TacticalMapOn; the labels are recoloured before the images switch, and both read
        /// the new value.
        /// </summary>
        private void onButtonTacticalMapOff()
        {
            BattleConfig.TacticalMapOn = !BattleConfig.TacticalMapOn;
            if (!BattleConfig.TacticalMapOn)
            {
                SetText(ButtonTacticalMapOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(ButtonTacticalMapOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(ButtonTacticalMapOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(ButtonTacticalMapOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            SwitchButton(ButtonTacticalMapOn, BattleConfig.TacticalMapOn);
            SwitchButton(ButtonTacticalMapOff, !BattleConfig.TacticalMapOn);
        }

        /// <summary>
        /// The On button delegates to the shared precision flip.
        /// </summary>
        private void onButtonPrecisionOn()
        {
            onButtonPrecisionOff();
        }

        /// <summary>
        /// Flips IsPrecision and redraws the pair. BattleConfig holds the only state, so repeated
        /// clicks simply alternate.
        /// </summary>
        private void onButtonPrecisionOff()
        {
            BattleConfig.IsPrecision = !BattleConfig.IsPrecision;
            if (!BattleConfig.IsPrecision)
            {
                SetText(buttonPrecisionOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonPrecisionOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(buttonPrecisionOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonPrecisionOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            SwitchButton(buttonPrecisionOn, BattleConfig.IsPrecision);
            SwitchButton(buttonPrecisionOff, !BattleConfig.IsPrecision);
        }

        /// <summary>
        /// The On button delegates to the shared hero flip.
        /// </summary>
        private void onButtonBecomeHeroOn()
        {
            onButtonBecomeHeroOff();
        }

        /// <summary>
        /// Flips BecomeHero. True highlights Automatic and false highlights Manual, using the same
        /// labels init writes.
        /// </summary>
        private void onButtonBecomeHeroOff()
        {
            BattleConfig.BecomeHero = !BattleConfig.BecomeHero;
            if (!BattleConfig.BecomeHero)
            {
                SetText(ButtonBecomeHeroOn.transform.GetChild(0).GetComponentInChildren<Text>(), Automatic, OffColor);
                SetText(ButtonBecomeHeroOff.transform.GetChild(0).GetComponentInChildren<Text>(), Manual, OnColor);
            }
            else
            {
                SetText(ButtonBecomeHeroOn.transform.GetChild(0).GetComponentInChildren<Text>(), Automatic, OnColor);
                SetText(ButtonBecomeHeroOff.transform.GetChild(0).GetComponentInChildren<Text>(), Manual, OffColor);
            }
            SwitchButton(ButtonBecomeHeroOn, BattleConfig.BecomeHero);
            SwitchButton(ButtonBecomeHeroOff, !BattleConfig.BecomeHero);
        }

        /// <summary>
        /// Toggles only the button's Image component; the GameObject and its label stay active.
        /// </summary>
        private void SwitchButton(Button btn, bool isEnable)
        {
            btn.GetComponent<Image>().enabled = isEnable;
        }

        /// <summary>
        /// Sets label text and colour together so every pair update changes both at once.
        /// </summary>
        private void SetText(Text text, string str, Color color)
        {
            text.text = str;
            text.color = color;
        }

        /// <summary>
        /// Sends SwitchUser through the current channel SDK. Only when the channel flag requires a
        /// return to the login scene does it disconnect the lobby server, set the lobby state to
        /// Login and call Scene.setGotoScene(false).
        /// </summary>
        private void onExitButtonClick() {
           ChannelManager.CurrentChannel.SendSDKMessage("SwitchUser", "");
            if (ChannelManager.CurrentChannel.swtichAccountNeedBackToLoginScene)
            {
                // The disconnect comes before the state change to Login and the scene call.
                LobbyManager.Instance.Server.Disconnect();
                LobbyManager.Instance.State = LobbyState.Login;
                Scene.setGotoScene(false);
            }
        }

        /// <summary>
        /// Applies the alpha slider value to the selected preview button at full strength, not
        /// halved as initButtonsAlpha draws the others, and stores it in the matching BattleConfig
        /// field. The label shows 100 × v truncated, so 0.375 shows 37.
        /// </summary>
        private void onButtonAlphaChanged(float v)
        {
            AphalText.text = ((int)(100 * v)).ToString();
            // With CurrentSettingButton null or an unknown name, no case matches and only the
            // label changes.
            switch (CurrentSettingButton)
            {
                case "FireButtonSetting1":
                    FireButtonSetting1.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonFireAlpha = v;
                    break;
                case "FireButtonSetting2":
                    FireButtonSetting2.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonFirePreciseAlpha = v;
                    break;
                case "SwitchButtonSetting":
                    SwitchButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonSwitchAlpha = v;
                    // For the switch, bag and reload buttons, an alpha change also reapplies the
                    // stored scale; the other cases leave scale alone.
                    SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale,
                       BattleConfig.ButtonSwitchScale, 1);
                    break;
                case "SwitchBagSetting":
                    SwitchBagSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonSwitchBagAlpha = v;
                    SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale,
                       BattleConfig.ButtonSwitchBagScale, 1);
                    break;
                case "ReloadButtonSetting":
                    ReloadButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonReloadAlpha = v;
                    ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale,
                       BattleConfig.ButtonReloadScale, 1);
                    break;
                case "JumpButtonSetting":
                    JumpButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonJumpAlpha = v;
                    break;
                case "DuckButtonSetting":
                    DuckButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonDuckAlpha = v;
                    break;
                case "BayonetButtonSetting":
                    BayonetButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonBayonetAlpha = v;
                    break;
                case "ButtonBombSetting":
                    ButtonBombSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonBombAlpha = v;
                    break;
                case "ManualKnifeAttackSetting":
                    ManualKnifeAttackSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonManualKnifeAttackAlpha = v;
                    break;
                case "SelectWeaponsSetting":
                    SelectWeaponsSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonSelectWeaponsAlpha = v;
                    break;
                case "OneSizeButtonSetting":
                    OneSizeButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonOneSizeAlpha = v;
                    break;
                case "CloseFireButtonSetting":
                    CloseFireButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonCloseFireAlpha = v;
                    break;
                case "HeroButtonSetting":
                    HeroButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.HeroButtonAlpha = v;
                    break;
                case "JoystickSetting":
                    JoystickButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.JoystickAlpha = v;
                    break;
            }

        }

        /// <summary>
        /// Resizes the selected preview button and stores its scale. The label is (int)(25 × v) −
        /// 6, so v = 1 shows 19 and v = 0.5 shows 6.
        /// </summary>
        private void onButtonSizeChanged(float v)
        {
            SizeText.text = ((int)(25 * v) - 6).ToString();
            // At exactly 0.25 the formula gives 6 − 6 = 0, so the label is forced to 1. A float
            // 0.25 is exactly representable, so only that exact slider value matches.
            if (v == 0.25)
            {
                SizeText.text = 1.ToString();
            }
            // The stored scale becomes the uniform scale (v, v, 1), the form that
            // onSaveButtonAnchorPosition reads back through x.
            switch (CurrentSettingButton)
            {
                case "FireButtonSetting1":
                    FireButtonSetting1.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonFireScale = v;
                    break;
                case "FireButtonSetting2":
                    FireButtonSetting2.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonFirePreciseScale = v;
                    break;
                case "SwitchButtonSetting":
                    SwitchButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonSwitchScale = v;
                    break;
                case "SwitchBagSetting":
                    SwitchBagSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonSwitchBagScale = v;
                    break;
                case "ReloadButtonSetting":
                    ReloadButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonReloadScale = v;
                    break;
                case "JumpButtonSetting":
                    JumpButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonJumpScale = v;
                    break;
                case "DuckButtonSetting":
                    DuckButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonDuckScale = v;
                    break;
                case "BayonetButtonSetting":
                    BayonetButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonBayonetScale = v;
                    break;
                case "ButtonBombSetting":
                    ButtonBombSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonBombScale = v;
                    break;
                case "ManualKnifeAttackSetting":
                    ManualKnifeAttackSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonManualKnifeAttackScale = v;
                    break;
                case "SelectWeaponsSetting":
                    SelectWeaponsSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonSelectWeaponsScale = v;
                    break;
                case "OneSizeButtonSetting":
                    OneSizeButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonOneSizeScale = v;
                    break;
                case "CloseFireButtonSetting":
                    CloseFireButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.ButtonCloseFireScale = v;
                    break;
                case "HeroButtonSetting":
                    HeroButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.HeroButtonScale = v;
                    break;
                case "JoystickSetting":
                    JoystickButtonSetting.transform.localScale = new Vector3(v, v, 1);
                    BattleConfig.JoystickScale = v;
                    break;
            }

        }

        /// <summary>
        /// Selects a preview button on the key tab. It dims all buttons, restores the chosen one to
        /// its full stored alpha and scale, moves both sliders to its values, then hides buttons
        /// whose stored alpha is 0. The slider assignments re-enter onButtonAlphaChanged and
        /// onButtonSizeChanged, which write the same values back for this button, so
        /// CurrentSettingButton must already hold this name, as eventHandler ensures.
        /// </summary>
        private void CommonClick(string go)
        {

            // Dim first so the previous selection loses its full alpha before the new one is
            // raised.
            initButtonsAlpha();
            switch (go)
            {
                case "FireButtonSetting1":
                    FireButtonSetting1.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);
                    // Moving the alpha slider re-enters onButtonAlphaChanged, which reapplies this
                    // alpha and writes it back to BattleConfig.
                    SliderButtonAphal.value = BattleConfig.ButtonFireAlpha;
                    FireButtonSetting1.transform.localScale = new Vector3(BattleConfig.ButtonFireScale,
                        BattleConfig.ButtonFireScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonFireScale;
                    break;
                case "FireButtonSetting2":
                    FireButtonSetting2.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonFirePreciseAlpha;
                    FireButtonSetting2.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale,
                        BattleConfig.ButtonFirePreciseScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonFirePreciseScale;
                    break;
                case "SwitchButtonSetting":
                    SwitchButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonSwitchAlpha;
                    SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale,
                        BattleConfig.ButtonSwitchScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonSwitchScale;
                    break;
                case "SwitchBagSetting":
                    SwitchBagSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchBagAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonSwitchBagAlpha;
                    SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale,
                        BattleConfig.ButtonSwitchBagScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonSwitchBagScale;
                    break;
                case "ReloadButtonSetting":
                    ReloadButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonReloadAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonReloadAlpha;
                    ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale,
                        BattleConfig.ButtonReloadScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonReloadScale;
                    break;
                case "JumpButtonSetting":
                    JumpButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonJumpAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonJumpAlpha;
                    JumpButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale,
                        BattleConfig.ButtonJumpScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonJumpScale;
                    break;
                case "DuckButtonSetting":
                    DuckButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonDuckAlpha;
                    DuckButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale,
                        BattleConfig.ButtonDuckScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonDuckScale;
                    break;
                case "BayonetButtonSetting":
                    BayonetButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonBayonetAlpha;
                    BayonetButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale,
                        BattleConfig.ButtonBayonetScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonBayonetScale;
                    break;
                case "ButtonBombSetting":
                    ButtonBombSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBombAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonBombAlpha;
                    ButtonBombSetting.transform.localScale = new Vector3(BattleConfig.ButtonBombScale,
                    BattleConfig.ButtonBombScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonBombScale;
                    break;
                case "ManualKnifeAttackSetting":
                    ManualKnifeAttackSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonManualKnifeAttackAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonManualKnifeAttackAlpha;
                    ManualKnifeAttackSetting.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale,
                    BattleConfig.ButtonManualKnifeAttackScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonManualKnifeAttackScale;
                    break;
                case "SelectWeaponsSetting":
                    SelectWeaponsSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSelectWeaponsAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonSelectWeaponsAlpha;
                    SelectWeaponsSetting.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale,
                    BattleConfig.ButtonSelectWeaponsScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonSelectWeaponsScale;
                    break;
                case "OneSizeButtonSetting":
                    OneSizeButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonOneSizeAlpha;
                    OneSizeButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale,
                    BattleConfig.ButtonOneSizeScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonOneSizeScale;
                    break;
                case "CloseFireButtonSetting":
                    CloseFireButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonCloseFireAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonCloseFireAlpha;
                    CloseFireButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale,
                    BattleConfig.ButtonCloseFireScale, 1);
                    SliderButtonSize.value = BattleConfig.ButtonCloseFireScale;
                    break;
                case "HeroButtonSetting":
                    HeroButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.HeroButtonAlpha);
                    SliderButtonAphal.value = BattleConfig.HeroButtonAlpha;
                    HeroButtonSetting.transform.localScale = new Vector3(BattleConfig.HeroButtonScale,
                    BattleConfig.HeroButtonScale, 1);
                    SliderButtonSize.value = BattleConfig.HeroButtonScale;
                    break;
                case "JoystickSetting":
                    JoystickButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.JoystickAlpha);
                    SliderButtonAphal.value = BattleConfig.JoystickAlpha;
                    JoystickButtonSetting.transform.localScale = new Vector3(BattleConfig.JoystickScale,
                    BattleConfig.JoystickScale, 1);
                    SliderButtonSize.value = BattleConfig.JoystickScale;
                    break;
            }
            // Runs last, so a button with zero stored alpha is hidden even right after being
            // selected.
            SetButtonsWhetherActive();

        }
        /// <summary>
        /// Deactivates every preview button whose stored alpha is exactly 0. It never reactivates
        /// any button, so SetButtonsActive is what brings them back.
        /// </summary>
        private void SetButtonsWhetherActive()
        {
            if (BattleConfig.ButtonFireAlpha == 0)
                FireButtonSetting1.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonFirePreciseAlpha == 0)
                FireButtonSetting2.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonSwitchAlpha == 0)
                SwitchButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonSwitchBagAlpha == 0)
                SwitchBagSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonReloadAlpha == 0)
                ReloadButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonJumpAlpha == 0)
                JumpButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonDuckAlpha == 0)
                DuckButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonBayonetAlpha == 0)
                BayonetButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonBombAlpha == 0)
                ButtonBombSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonManualKnifeAttackAlpha == 0)
                ManualKnifeAttackSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonSelectWeaponsAlpha == 0)
                SelectWeaponsSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonOneSizeAlpha == 0)
                OneSizeButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.ButtonCloseFireAlpha == 0)
                CloseFireButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.HeroButtonAlpha == 0)
                HeroButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
            if (BattleConfig.JoystickAlpha == 0)
                JoystickButtonSetting.GetComponent<Image>().gameObject.SetActive(false);
        }
        /// <summary>
        /// Reactivates all fifteen preview buttons; onDefaultButton calls it before resetting the
        /// layout.
        /// </summary>
        private void SetButtonsActive()
        {
            FireButtonSetting1.GetComponent<Image>().gameObject.SetActive(true);
            FireButtonSetting2.GetComponent<Image>().gameObject.SetActive(true);
            SwitchButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            SwitchBagSetting.GetComponent<Image>().gameObject.SetActive(true);
            ReloadButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            JumpButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            DuckButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            BayonetButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            ButtonBombSetting.GetComponent<Image>().gameObject.SetActive(true);
            ManualKnifeAttackSetting.GetComponent<Image>().gameObject.SetActive(true);
            SelectWeaponsSetting.GetComponent<Image>().gameObject.SetActive(true);
            OneSizeButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            CloseFireButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            HeroButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
            JoystickButtonSetting.GetComponent<Image>().gameObject.SetActive(true);
        }

        /// <summary>
        /// Highlights a game tab row, keyed by the clicked object's name, so a control and its
        /// background share one case. All rows are cleared first; then the matching row's children
        /// 0 and 1 are shown, its title is recoloured, and the header and description get localized
        /// strings. A name without a case leaves every row cleared and the texts unchanged.
        /// </summary>
        private void CommonClick(GameObject go)
        {
            // The description backgrounds are turned on at a row click; this class never turns
            // them off.
            introduceBg1.enabled = true;
            introduceBg2.enabled = true;


            resetBGImage();
            resetTextColor();
            // The names compared here are scene object names and must match the names used in
            // Awake.
            switch (go.name)
            {
                case "SliderSenX":
                case "SliderSenXBG":

                    SliderSenXBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    SliderSenXBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    SliderSenXBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2699);
                    introduceText.text = LanguageManager.GetString(2709);
                    break;
                case "SliderSenXRifle":
                case "SliderSenXRifleBG":
                    SliderSenXRifleBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    SliderSenXRifleBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    SliderSenXRifleBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2700);
                    introduceText.text = LanguageManager.GetString(2710);
                    break;
                case "SliderVolume":
                case "SliderVolumeBG":
                    SliderVolumeBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    SliderVolumeBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    SliderVolumeBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2701);
                    introduceText.text = LanguageManager.GetString(2711);
                    break;
                case "ToggleSightBG":
                case "ToggleSight1":
                case "ToggleSight2":
                case "ToggleSight3":
                    ToggleSightBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ToggleSightBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ToggleSightBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2712);
                    introduceText.text = LanguageManager.GetString(2713);
                    break;
                case "ButtonAimOn":
                case "ButtonAimOff":
                case "ButtonAimBG":
                    ButtonAimBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonAimBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonAimBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(38);
                    introduceText.text = LanguageManager.GetString(2714);
                    break;
                case "ButtonAutoAdsorbOn":
                case "ButtonAutoAdsorbOff":
                case "ButtonAutoAdsorbBG":
                    ButtonAutoAdsorbBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonAutoAdsorbBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonAutoAdsorbBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(39);
                    introduceText.text = LanguageManager.GetString(2715);
                    break;
                case "ButtonPrecisionOn":
                case "ButtonPrecisionOff":
                case "ButtonPrecisionBG":
                    ButtonPrecisionBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonPrecisionBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonPrecisionBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(36);
                    introduceText.text = LanguageManager.GetString(2716);
                    break;
                case "ButtonBecomeHeroOn":
                case "ButtonBecomeHeroOff":
                case "ButtonBecomeHeroBG":
                    ButtonBecomeHeroBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonBecomeHeroBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonBecomeHeroBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(204);
                    introduceText.text = LanguageManager.GetString(3467);
                    break;
                case "QualityBG":
                case "LowQuality":
                case "MiddleQuality":
                case "HighQuality":
                    QualityBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    QualityBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    QualityBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(3975);
                    introduceText.text = LanguageManager.GetString(3977);
                    // This entry's text contains literal backslash-n pairs; replacing them with
                    // real newlines makes the description break into lines.
                    introduceText.text = introduceText.text.Replace("\\n", "\n");
                    break;
                case "ButtonTacticalVoiceOn":
                case "ButtonTacticalVoiceOff":
                case "ButtonTacticalVoiceBG":
                    ButtonTacticalVoiceBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonTacticalVoiceBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonTacticalVoiceBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2703);
                    introduceText.text = LanguageManager.GetString(2718);
                    break;
                case "ButtonTacticalMapOn":
                case "ButtonTacticalMapOff":
                case "ButtonTacticalMapBG":
                    ButtonTacticalMapBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonTacticalMapBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonTacticalMapBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2704);
                    introduceText.text = LanguageManager.GetString(2753);
                    break;
            }
        }
        /// <summary>
        /// Hides highlight children 0 and 1 of all eleven game tab rows, so every row background
        /// must keep that child order.
        /// </summary>
        private void resetBGImage()
        {
            SliderSenXBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            SliderSenXBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            SliderSenXRifleBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            SliderSenXRifleBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            SliderVolumeBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            SliderVolumeBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            ToggleSightBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            ToggleSightBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            ButtonAimBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            ButtonAimBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            ButtonAutoAdsorbBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            ButtonAutoAdsorbBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            ButtonPrecisionBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            ButtonPrecisionBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            ButtonBecomeHeroBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            ButtonBecomeHeroBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            QualityBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            QualityBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            ButtonTacticalVoiceBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            ButtonTacticalVoiceBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

            ButtonTacticalMapBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
            ButtonTacticalMapBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;

        }

        /// <summary>
        /// Resets the child 2 title of each row to the default colour. A new row needs entries here
        /// and in resetBGImage, or its highlight would stay after another row is clicked.
        /// </summary>
        private void resetTextColor()
        {
            SliderSenXBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            SliderSenXRifleBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            SliderVolumeBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            ToggleSightBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            ButtonAimBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            ButtonAutoAdsorbBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            ButtonPrecisionBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            ButtonBecomeHeroBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            QualityBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            ButtonTacticalVoiceBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
            ButtonTacticalMapBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textDefaultColor;
        }
        #endregion
    }
}
