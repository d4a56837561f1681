/*
 * Drives the in-battle settings panel by binding sliders, toggles and paired on/off buttons to
 * static BattleConfig values and redrawing the controls from those values. Awake finds every
 * control by name and gives it two kinds of handler. A value handler writes BattleConfig (and, for
 * volume, the two SoundManager audio sources), while CommonClick highlights the touched row and
 * fills the title and description texts. init copies BattleConfig back into the controls, and it
 * runs on every OnEnable, after the reset button and after the refreshBattleConfig event reloads
 * the config. Saving copies the slider values, calls BattleConfig.SaveMusic, gives control back to
 * the player and raises a hide event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Event;
using SSJJ;
using SSJJ.Utility;
using SSJJ.Data;
using SSJJ.Render.FX;
using Action = System.Action;
using SSJJ.Manager;
using SSJJ.Sound;

namespace SSJJ.Battle{
    public class SettingUI : MonoBehaviour
    {
        public string AssetPath = "Scenes/scene_battle_asset";
        /// <summary>
        /// Both sources are taken from SoundManager in Awake, and the volume slider writes the same
        /// value into each of them.
        /// </summary>
        AudioSource audio;
        AudioSource BrocastAudio;
        /// <summary>
        /// RGB components given as 0–255 values divided by 255 to fit Unity's 0–1 Color range; for
        /// example 150/255 is about 0.588. The default color is used for unselected row labels and
        /// the changed color for the selected row.
        /// </summary>
        private Color textDefaultColor = new Color(150f/ 255f, 185f/ 255f, 224f/ 255f);
        private Color textChangedColor = new Color(231f/ 255f, 227f/ 255f, 109f/ 255f);
        /// <summary>
        /// These labels are looked up once, when the component instance is created, and are not
        /// fetched again on later refreshes. Open and Close label the on/off pairs, while Automatic
        /// and Manual label the BecomeHero pair.
        /// </summary>
        private String Open = LanguageManager.GetString(40);
        private String Close = LanguageManager.GetString(41);
        private String Manual = LanguageManager.GetString(3466);
        private String Automatic = LanguageManager.GetString(291);
        /// <summary>
        /// OnColor marks the label of the active side of a button pair and OffColor marks the
        /// inactive side.
        /// </summary>
        private Color OnColor = GameObjectExt.ConvetFromHtml(default(Color), "#81FF7EFF");
        private Color OffColor = GameObjectExt.ConvetFromHtml(default(Color), "#6E706EFF");
        /// <summary>
        /// The public control fields are overwritten in Awake by name lookups, so any value
        /// assigned in the inspector is replaced.
        /// </summary>
        public Button ButtonSave;
        public Button ButtonReset;
        public Animator ScoreSettingAnimator;
        public Slider SliderSenX;
        public Text TextSenX;
        public Image SliderSenXBG;
        public Slider SliderSenXRifle;
        public Text TextSenXRifle;
        public Image SliderSenXRifleBG;
        public Slider SliderVolume;
        public Text TextVolume;
        public Image SliderVolumeBG;
        public Image ToggleSightBG;
        public Toggle ToggleSight1;
        public Toggle ToggleSight2;
        public Toggle ToggleSight3;
        private Text TitleText;
        private Text introduceText;
        private Image introduceBg1;
        private Image introduceBg2;

        public Button buttonAimOn;
        public Button buttonAimOff;
        public Image ButtonAimBG;

        public Button buttonAutoAdsorbOn;
        public Button buttonAutoAdsorbOff;
        public Image ButtonAutoAdsorbBG;

        public Button buttonPrecisionOn;
        public Button buttonPrecisionOff;
        public Image ButtonPrecisionBG;

        public Button ButtonBecomeHeroOn;
        public Button ButtonBecomeHeroOff;
        public Image ButtonBecomeHeroBG;

        public Toggle LowQuality;
        public Toggle MiddleQuality;
        public Toggle HighQuality;
        public Image QualityBG;

        public Button ButtonTacticalVoiceOn;
        public Button ButtonTacticalVoiceOff;
        public Image ButtonTacticalVoiceBG;

        public Button ButtonTacticalMapOn;
        public Button ButtonTacticalMapOff;
        public Image ButtonTacticalMapBG;

        public void Awake()
        {
            // Each row follows the same pattern. Find the control with its value handler, then
            // attach CommonClick so that touching the control or its background row selects that
            // row in the description area.
            SliderSenX = UIUtility.FindSlider("SliderSenX", onSenXChanged);
            // Sliders and the sight row react on pointer down rather than click, so the row is
            // highlighted as soon as dragging starts.
            UGUIEventListener.Get(SliderSenX.gameObject).onDown = CommonClick;
            TextSenX = UIUtility.FindText("TextSenX");
            SliderSenXBG = UIUtility.FindImage("SliderSenXBG");
            UGUIEventListener.Get(SliderSenXBG.gameObject).onDown = CommonClick;

            SliderSenXRifle = UIUtility.FindSlider("SliderSenXRifle", onSenXRifleChanged);
            UGUIEventListener.Get(SliderSenXRifle.gameObject).onDown = CommonClick;
            TextSenXRifle = UIUtility.FindText("TextSenXRifle");
            SliderSenXRifleBG = UIUtility.FindImage("SliderSenXRifleBG");
            UGUIEventListener.Get(SliderSenXRifleBG.gameObject).onDown = CommonClick;

            SliderVolume = UIUtility.FindSlider("SliderVolume", onSliderVolumeChanged);
            UGUIEventListener.Get(SliderVolume.gameObject).onDown = CommonClick;
            TextVolume = UIUtility.FindText("TextVolume");
            SliderVolumeBG = UIUtility.FindImage("SliderVolumeBG");
            UGUIEventListener.Get(SliderVolumeBG.gameObject).onDown = CommonClick;
            ToggleSightBG = UIUtility.FindImage("ToggleSightBG");
            UGUIEventListener.Get(ToggleSightBG.gameObject).onDown = CommonClick;

            // The sight toggles only write when switched on. Switching one off does nothing, so
            // the toggle being switched on decides the aim type.
            ToggleSight1 = UIUtility.FindToggle("ToggleSight1", (b) =>
            {
                if (b)
                {
                    BattleConfig.AimType = AimType.SmallCross;
                }
            });
            UGUIEventListener.Get(ToggleSight1.gameObject).onDown = CommonClick;
            ToggleSight2 = UIUtility.FindToggle("ToggleSight2", (b) =>
            {
                if (b)
                {
                    BattleConfig.AimType = AimType.Circle;
                }
            });
            UGUIEventListener.Get(ToggleSight2.gameObject).onDown = CommonClick;
            ToggleSight3 = UIUtility.FindToggle("ToggleSight3", (b) =>
            {
                if (b)
                {
                    BattleConfig.AimType = AimType.Cross;
                }
            });
            UGUIEventListener.Get(ToggleSight3.gameObject).onDown = CommonClick;
            TitleText = UIUtility.FindText("TitleText");
            introduceText = UIUtility.FindText("introduceText");

            // For the button pairs, the value handler is registered through FindButton and
            // CommonClick through UGUIEventListener's onClick, so one press both flips the setting
            // and selects the row.
            buttonAimOn = UIUtility.FindButton("ButtonAimOn", onButtonAimOn);
            UGUIEventListener.Get(buttonAimOn.gameObject).onClick = CommonClick;
            buttonAimOff = UIUtility.FindButton("ButtonAimOff", onButtonAimOff);
            UGUIEventListener.Get(buttonAimOff.gameObject).onClick = CommonClick;
            ButtonAimBG = UIUtility.FindImage("ButtonAimBG");
            UGUIEventListener.Get(ButtonAimBG.gameObject).onClick = CommonClick;

            buttonAutoAdsorbOn = UIUtility.FindButton("ButtonAutoAdsorbOn", onButtonAutoAdsorbOn);
            UGUIEventListener.Get(buttonAutoAdsorbOn.gameObject).onClick = CommonClick;
            buttonAutoAdsorbOff = UIUtility.FindButton("ButtonAutoAdsorbOff", onButtonAutoAdsorbOff);
            UGUIEventListener.Get(buttonAutoAdsorbOff.gameObject).onClick = CommonClick;
            ButtonAutoAdsorbBG = UIUtility.FindImage("ButtonAutoAdsorbBG");
            UGUIEventListener.Get(ButtonAutoAdsorbBG.gameObject).onClick = CommonClick;

            buttonPrecisionOn = UIUtility.FindButton("ButtonPrecisionOn", onButtonPrecisionOn);
            UGUIEventListener.Get(buttonPrecisionOn.gameObject).onClick = CommonClick;
            buttonPrecisionOff = UIUtility.FindButton("ButtonPrecisionOff", onButtonPrecisionOff);
            UGUIEventListener.Get(buttonPrecisionOff.gameObject).onClick = CommonClick;
            ButtonPrecisionBG = UIUtility.FindImage("ButtonPrecisionBG");
            UGUIEventListener.Get(ButtonPrecisionBG.gameObject).onClick = CommonClick;

            ButtonBecomeHeroOn = UIUtility.FindButton("ButtonBecomeHeroOn", onButtonBecomeHeroOn);
            UGUIEventListener.Get(ButtonBecomeHeroOn.gameObject).onClick = CommonClick;
            ButtonBecomeHeroOff = UIUtility.FindButton("ButtonBecomeHeroOff", onButtonBecomeHeroOff);
            UGUIEventListener.Get(ButtonBecomeHeroOff.gameObject).onClick = CommonClick;
            ButtonBecomeHeroBG = UIUtility.FindImage("ButtonBecomeHeroBG");
            UGUIEventListener.Get(ButtonBecomeHeroBG.gameObject).onClick = CommonClick;

            // Quality levels are numbered 1 to 3 for low, middle and high. Only a toggle turning
            // on requests a change, and ChooseQuality checks it before it is applied.
            LowQuality = UIUtility.FindToggle("LowQuality", (b) =>
            {
                if (b)
                {
                    ChooseQuality(1);
                }
            });
            MiddleQuality = UIUtility.FindToggle("MiddleQuality", (b) =>
            {
                if (b)
                {
                    ChooseQuality(2);
                }
            });
            HighQuality = UIUtility.FindToggle("HighQuality", (b) =>
            {
                if (b)
                {
                    ChooseQuality(3);
                }
            });
            // The toggles are set to match the current quality level, so at most one is on. A
            // level outside 1–3 leaves all three off.
            LowQuality.isOn = QualityManager.CurrentLevel == 1;
            MiddleQuality.isOn = QualityManager.CurrentLevel == 2;
            HighQuality.isOn = QualityManager.CurrentLevel == 3;
            UGUIEventListener.Get(LowQuality.gameObject).onClick = CommonClick;
            UGUIEventListener.Get(MiddleQuality.gameObject).onClick = CommonClick;
            UGUIEventListener.Get(HighQuality.gameObject).onClick = CommonClick;
            QualityBG = UIUtility.FindImage("QualityBG");
            UGUIEventListener.Get(QualityBG.gameObject).onClick = CommonClick;

            ButtonTacticalVoiceOn = UIUtility.FindButton("ButtonTacticalVoiceOn", onButtonTacticalVoiceOn);
            UGUIEventListener.Get(ButtonTacticalVoiceOn.gameObject).onClick = CommonClick;
            ButtonTacticalVoiceOff = UIUtility.FindButton("ButtonTacticalVoiceOff", onButtonTacticalVoiceOff);
            UGUIEventListener.Get(ButtonTacticalVoiceOff.gameObject).onClick = CommonClick;
            ButtonTacticalVoiceBG = UIUtility.FindImage("ButtonTacticalVoiceBG");
            UGUIEventListener.Get(ButtonTacticalVoiceBG.gameObject).onClick = CommonClick;

            ButtonTacticalMapOn = UIUtility.FindButton("ButtonTacticalMapOn", onButtonTacticalMapOn);
            UGUIEventListener.Get(ButtonTacticalMapOn.gameObject).onClick = CommonClick;
            ButtonTacticalMapOff = UIUtility.FindButton("ButtonTacticalMapOff", onButtonTacticalMapOff);
            UGUIEventListener.Get(ButtonTacticalMapOff.gameObject).onClick = CommonClick;
            ButtonTacticalMapBG = UIUtility.FindImage("ButtonTacticalMapBG");
            UGUIEventListener.Get(ButtonTacticalMapBG.gameObject).onClick = CommonClick;

            introduceBg1 = UIUtility.FindImage("introduceBg1");
            introduceBg2 = UIUtility.FindImage("introduceBg2");
            // The reset and save buttons get only their own handlers and no CommonClick, so
            // pressing them leaves the row highlight unchanged.
            ButtonReset = UIUtility.FindButton("GameSettingDefaultButton", onResetButton);
            ButtonSave = UIUtility.FindButton("GameSettingSaveButton", onSaveButton);
            // The Animator is only looked up when an object with this name exists in the scene,
            // and otherwise ScoreSettingAnimator stays as it was.
            var settingGo = GameObject.Find("ScoreSettingUI");
            if(settingGo){
                ScoreSettingAnimator = settingGo.GetComponent<Animator>();
            }
            // These references are captured once here, so the volume handler writes to whatever
            // sources SoundManager held at Awake time.
            audio = SoundManager.audioSource;
            BrocastAudio = SoundManager.BrocastAudio;
        }

        /// <summary>
        /// Applies a requested quality level, or puts the toggles back to the current level when
        /// QualityManager rejects the request.
        /// </summary>
        private void ChooseQuality(int quality)
        {
            if (QualityManager.CanSetQuality(quality))
            {
                QualityManager.SetQuality(quality);
            }
            else
            {
                // When the request is rejected, the toggles are resynced to the level still in
                // force. For example, on a device at level 2 that asks for 3, MiddleQuality is
                // turned back on and HighQuality off.
                LowQuality.isOn = QualityManager.CurrentLevel == 1;
                MiddleQuality.isOn = QualityManager.CurrentLevel == 2;
                HighQuality.isOn = QualityManager.CurrentLevel == 3;
                // The popup appears only when the rejected level is higher than the current one.
                // Rejections of a lower level put the toggles back without a message.
                if (QualityManager.CurrentLevel < quality)
                {
                    CommonManager.Instance.popWordY("您的设备不支持此游戏画质", -100);
                }
            }
        }

        /// <summary>
        /// The On and Off buttons of each pair share one handler that flips the flag. Pressing
        /// either button of a pair inverts the setting, whichever side is already active.
        /// </summary>
        private void onButtonAutoAdsorbOn()
        {
            onButtonAutoAdsorbOff();
        }

        private void onButtonAutoAdsorbOff()
        {
            // The flag is flipped first, and the labels and button backgrounds are then redrawn
            // from its new value. When false, the Off label gets OnColor and the Off button's
            // Image is enabled.
            BattleConfig.AutoAdsorb = !BattleConfig.AutoAdsorb;
            if (BattleConfig.AutoAdsorb == false)
            {
                SetText(buttonAutoAdsorbOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonAutoAdsorbOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(buttonAutoAdsorbOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonAutoAdsorbOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            // SwitchButton shows the background Image of the active side only. The two calls pass
            // opposite values so that exactly one side of the pair is lit.
            SwitchButton(buttonAutoAdsorbOn, BattleConfig.AutoAdsorb);
            SwitchButton(buttonAutoAdsorbOff, !BattleConfig.AutoAdsorb);
        }

        private void onButtonPrecisionOn()
        {
            onButtonPrecisionOff();
        }

        private void onButtonPrecisionOff()
        {
            BattleConfig.IsPrecision = !BattleConfig.IsPrecision;
            if (BattleConfig.IsPrecision == false)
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

        private void onButtonBecomeHeroOn()
        {
            onButtonBecomeHeroOff();
        }

        private void onButtonBecomeHeroOff()
        {
            BattleConfig.BecomeHero = !BattleConfig.BecomeHero;
            if (BattleConfig.BecomeHero == false)
            {
                // Here the On button carries the Automatic label and the Off button the Manual
                // label. The color scheme matches the other pairs: BecomeHero true lights
                // Automatic and false lights Manual.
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

        private void onButtonAimOn()
        {
            onButtonAimOff();
        }

        private void onButtonAimOff()
        {
            // Besides redrawing the pair, turning ButtonFollowMode off raises SetFireBtnDef with
            // true as its last argument. Turning it on raises no event.
            BattleConfig.ButtonFollowMode = !BattleConfig.ButtonFollowMode;
            if (BattleConfig.ButtonFollowMode == false)
            {
                EventManager.Instance.RaiseEvent("SetFireBtnDef", null, null, true);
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

        private void onButtonSkyBoxOn()
        {
            onButtonSkyBoxOff();
        }

        private void onButtonSkyBoxOff()
        {
        }

        private void onButtonTacticalVoiceOn()
        {
            onButtonTacticalVoiceOff();
        }

        private void onButtonTacticalVoiceOff()
        {
            BattleConfig.TacticalVoiceOn = !BattleConfig.TacticalVoiceOn;
            if (BattleConfig.TacticalVoiceOn == false)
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

        private void onButtonTacticalMapOn()
        {
            onButtonTacticalMapOff();
        }

        private void onButtonTacticalMapOff()
        {
            BattleConfig.TacticalMapOn = !BattleConfig.TacticalMapOn;
            if (BattleConfig.TacticalMapOn == false)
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

        private void onSenXChanged(float v)
        {
            BattleConfig.SensitivityX = v;
            // The label shows the sensitivity times 20, cut to an integer: a value of 0.37 gives
            // 7.4, which is displayed as "7".
            TextSenX.text = ((int)(20 * BattleConfig.SensitivityX)).ToString();
        }

        private void onSenXRifleChanged(float v)
        {
            BattleConfig.SensitivityXRifle = v;
            TextSenXRifle.text = ((int)(20 * BattleConfig.SensitivityXRifle)).ToString();
        }

        private void onSliderVolumeChanged(float v)
        {
            BattleConfig.MusicOn = v;
            // The label shows the volume as a whole percentage: 0.555 gives 55.5, which is
            // displayed as "55".
            TextVolume.text = ((int)(100 * BattleConfig.MusicOn)).ToString();
            // The slider value goes straight to both audio sources, so the volume change is heard
            // while dragging, before saving.
            audio.volume = v;
            BrocastAudio.volume = v;
        }

        public void OnEnable()
        {   
            // init runs before the event registration so that the controls show the current config
            // as soon as the panel is enabled. The registration made here is undone in OnDisable.
            init();
            EventBehavior.GenEvent(this);
        }

        public void OnDisable()
        {
            // Clears what GenEvent registered in OnEnable. The two calls must stay paired, so that
            // a disabled panel is not registered while it is off.
            EventBehavior.ClearEvent(this);
        }

        [GenEventable("CloseDebug")]
        public void CloseDebug(object args)
        {

        }

        //刷新设置后再刷新ui状态栏
        [GenEventable("refreshBattleConfig")]
        public void refreshBattleConfig(object args)
        {
            // Reloads the config before redrawing, so the controls show the stored values rather
            // than edits made in this panel that were never saved.
            BattleConfig.Load();
            init();
        }

        private void init()
        {
            // Writing slider values here can run the slider handlers, which write the same values
            // back into BattleConfig. The labels are set again below in any case.
            SliderSenX.value = BattleConfig.SensitivityX;
            SliderSenXRifle.value = BattleConfig.SensitivityXRifle;
            SliderVolume.value = BattleConfig.MusicOn;
            TextSenX.text = ((int)(20 * BattleConfig.SensitivityX)).ToString();
            TextSenXRifle.text = ((int)(20 * BattleConfig.SensitivityXRifle)).ToString();
            TextVolume.text = ((int)(100 * BattleConfig.MusicOn)).ToString();
            // The switch has no default branch, so an aim type outside these three leaves the
            // sight toggles as they were.
            switch (BattleConfig.AimType)
            {
                case AimType.SmallCross: ToggleSight1.isOn = true;
                    break;
                case AimType.Circle: ToggleSight2.isOn = true;
                break;
                case AimType.Cross: ToggleSight3.isOn = true;
                break;
            }
            // Each pair is redrawn with the same rule as its click handler, but without flipping
            // the flag: the Image of the active side is shown and its label gets OnColor.
            SwitchButton(buttonAimOn, BattleConfig.ButtonFollowMode);
            SwitchButton(buttonAimOff, !BattleConfig.ButtonFollowMode);
            if (BattleConfig.ButtonFollowMode == true)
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
            if (BattleConfig.AutoAdsorb == false)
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
            if (BattleConfig.IsPrecision == false)
            {
                SetText(buttonPrecisionOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(buttonPrecisionOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(buttonPrecisionOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(buttonPrecisionOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }
            SwitchButton(ButtonBecomeHeroOn, BattleConfig.BecomeHero);
            SwitchButton(ButtonBecomeHeroOff, !BattleConfig.BecomeHero);
            if (BattleConfig.BecomeHero == false)
            {
                SetText(ButtonBecomeHeroOn.transform.GetChild(0).GetComponentInChildren<Text>(), Automatic, OffColor);
                SetText(ButtonBecomeHeroOff.transform.GetChild(0).GetComponentInChildren<Text>(), Manual, OnColor);
            }
            else
            {
                SetText(ButtonBecomeHeroOn.transform.GetChild(0).GetComponentInChildren<Text>(), Automatic, OnColor);
                SetText(ButtonBecomeHeroOff.transform.GetChild(0).GetComponentInChildren<Text>(), Manual, OffColor);
            }

            SwitchButton(ButtonTacticalVoiceOn, BattleConfig.TacticalVoiceOn);
            SwitchButton(ButtonTacticalVoiceOff, !BattleConfig.TacticalVoiceOn);
            if (BattleConfig.TacticalVoiceOn == false)
            {
                SetText(ButtonTacticalVoiceOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OffColor);
                SetText(ButtonTacticalVoiceOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OnColor);
            }
            else
            {
                SetText(ButtonTacticalVoiceOn.transform.GetChild(0).GetComponentInChildren<Text>(), Open, OnColor);
                SetText(ButtonTacticalVoiceOff.transform.GetChild(0).GetComponentInChildren<Text>(), Close, OffColor);
            }

            SwitchButton(ButtonTacticalMapOn, BattleConfig.TacticalMapOn);
            SwitchButton(ButtonTacticalMapOff, !BattleConfig.TacticalMapOn);
            if (BattleConfig.TacticalMapOn == false)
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

        public void onResetButton()
        {
            // BattleConfig.Reset restores its defaults, and init then pushes them into every
            // control. Nothing is saved until the save button is pressed.
            BattleConfig.Reset();
            init();
        }

        public void onSaveButton()
        {
            // The slider values are copied into BattleConfig again even though the change handlers
            // have already written them, so the saved state matches what the sliders show.
            BattleConfig.SensitivityX = SliderSenX.value;
            BattleConfig.SensitivityXRifle = SliderSenXRifle.value;
            BattleConfig.MusicOn = SliderVolume.value;
            BattleConfig.SaveMusic();
            // Closing the panel gives input control back to the player. On PC the cursor is made
            // visible again before the hide event is raised.
            ControlManager.Instance.ControlEnabled = true;
            if (PlatformManager.IsPC)
                Cursor.visible = true;
            EventDispatcher.TriggerEvent("ScoreSettingUI_Hide");
        }

        private void SwitchButton(Button btn, bool isEnable)
        {
            // Only the button's own Image component is toggled. The GameObject stays active, so
            // the button still receives clicks when its background is hidden.
            btn.GetComponent<Image>().enabled = isEnable;
        }

        private void SetText(Text text, string str, Color color)
        {
            // Changes both the string and the color of the label. The callers find the label as
            // the first Text under each button's first child.
            text.text = str;
            text.color = color;
        }

        private void CommonClick(GameObject go)
        {
            // Both description backgrounds are shown on any row click and are never hidden again
            // in this class.
            introduceBg1.enabled = true;
            introduceBg2.enabled = true;
            // Every row's highlight and label color is cleared first, so that after the switch
            // only the clicked row is marked.
            resetBGImage();
            resetTextColor();

            // The branch is chosen by the clicked GameObject's name, so the names here must match
            // those used in Awake. A name with no case leaves every row unhighlighted and the
            // title and description unchanged.
            switch(go.name){
                case "SliderSenX":case "SliderSenXBG":
                    // Each row background is expected to have Images as children 0 and 1 and a
                    // Text as child 2. Enabling the two Images and recoloring the Text marks the
                    // row as selected.
                    SliderSenXBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    SliderSenXBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    SliderSenXBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2699);
                    introduceText.text = LanguageManager.GetString(2709);
                    break;
                case "SliderSenXRifle":case "SliderSenXRifleBG":
                    SliderSenXRifleBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    SliderSenXRifleBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    SliderSenXRifleBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2700);
                    introduceText.text = LanguageManager.GetString(2710);
                    break;
                case "SliderVolume":case "SliderVolumeBG":
                    SliderVolumeBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    SliderVolumeBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    SliderVolumeBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2701);
                    introduceText.text = LanguageManager.GetString(2711);
                    break;
                case "ToggleSightBG":case "ToggleSight1":case "ToggleSight2":case "ToggleSight3":
                    ToggleSightBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ToggleSightBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ToggleSightBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2712);
                    introduceText.text = LanguageManager.GetString(2713);
                    break;
                case "ButtonAimOn":case "ButtonAimOff":case "ButtonAimBG":
                    ButtonAimBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonAimBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonAimBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(38);
                    introduceText.text = LanguageManager.GetString(2714);
                    break;
                case "ButtonAutoAdsorbOn":case "ButtonAutoAdsorbOff":case "ButtonAutoAdsorbBG":
                    ButtonAutoAdsorbBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonAutoAdsorbBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonAutoAdsorbBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(39);
                    introduceText.text = LanguageManager.GetString(2715);
                    break;
                case "ButtonPrecisionOn":case "ButtonPrecisionOff":case "ButtonPrecisionBG":
                    ButtonPrecisionBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonPrecisionBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonPrecisionBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(36);
                    introduceText.text = LanguageManager.GetString(2716);
                    break;
                case "ButtonBecomeHeroOn":case "ButtonBecomeHeroOff":case "ButtonBecomeHeroBG":
                    ButtonBecomeHeroBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonBecomeHeroBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonBecomeHeroBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(204);
                    introduceText.text = LanguageManager.GetString(3467);
                    break;
                case "ButtonTacticalVoiceOn": case "ButtonTacticalVoiceOff": case "ButtonTacticalVoiceBG":
                    ButtonTacticalVoiceBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonTacticalVoiceBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonTacticalVoiceBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2703);
                    introduceText.text = LanguageManager.GetString(2756);
                    // Localized strings may hold a literal backslash-n pair, and this turns each
                    // pair into a real line break before display.
                    introduceText.text = introduceText.text.Replace("\\n", "\n");
                    break;
                case "ButtonTacticalMapOn": case "ButtonTacticalMapOff": case "ButtonTacticalMapBG":
                    ButtonTacticalMapBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    ButtonTacticalMapBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    ButtonTacticalMapBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(2704);
                    introduceText.text = LanguageManager.GetString(2757);
                    introduceText.text = introduceText.text.Replace("\\n", "\n");
                    break;
                case "QualityBG": case "LowQuality": case "MiddleQuality": case "HighQuality":
                    QualityBG.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    QualityBG.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
                    QualityBG.gameObject.transform.GetChild(2).GetComponent<Text>().color = textChangedColor;
                    TitleText.text = LanguageManager.GetString(3975);
                    introduceText.text = LanguageManager.GetString(3977);
                    introduceText.text = introduceText.text.Replace("\\n", "\n");
                    break;
            }
        }

        private void resetBGImage()
        {
            // Hides the two highlight Images on every row, child 0 and child 1, across all eleven
            // row backgrounds. A new row added to CommonClick must also be added here, or its
            // highlight will stay on.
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

        private void resetTextColor()
        {
            // Puts every row's child-2 label back to the default color. It is kept in step with
            // resetBGImage, so that a new row must be added to both.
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
    }//class
}
