/*
 * Runs a screen where the player edits the on-screen battle controls: fifteen scene objects
 * represent the controls, and two sliders change the opacity and the scale of whichever one is
 * selected. A selection arrives by event as an object name. CommonClick then dims every control to
 * half its stored alpha, draws the selected one at full alpha and loads its values into the
 * sliders. From there the slider handlers write each edit straight into the static BattleConfig
 * fields. Saving copies each object's anchored position and scale into BattleConfig, calls
 * BattleConfig.Save and closes the screen, while the default button resets BattleConfig and
 * reapplies it to every object. The selected name held in CurrentSettingButton is the one piece of
 * state that ties the event handlers, the sliders and the three name switches together.
 */
using UnityEngine;
using SSJJ.Manager;
using UnityEngine.UI;
using UnityEngine.Events;
using Loader;
using SSJJ.Utility;
using SSJJ.Battle;
using DG.Tweening;
using SSJJ.Event;

namespace SSJJ.Battle
{
    /// <summary>
    /// Lifecycle: Awake looks up every reference and wires the listeners, OnEnable lays the objects
    /// out from BattleConfig each time the screen is shown, and OnDestroy removes the EventBehavior
    /// registration. Unity runs Awake before the first OnEnable on the same component, so every
    /// lookup is in place when OnEnable first reads the fields.
    /// </summary>
    public class BattleSetingButtonUI : MonoBehaviour
    {
        public BattleScene Scene;
        /// <summary>
        /// Name of the selected setting object, matched against the case labels in
        /// onButtonAlphaChanged, onButtonSizeChanged and CommonClick. When it is null (as
        /// resetButtonsAlpha sets it) or holds any other name, no case matches, so moving a slider
        /// then only updates that slider's label.
        /// </summary>
        private string CurrentSettingButton;
        /// <summary>
        /// The fifteen editable controls. Awake reassigns each one by a name lookup, so any
        /// reference set in the inspector is replaced. Every method here uses these fields
        /// directly, so each lookup has to succeed.
        /// </summary>
        public GameObject FireButtonSetting1;
        public GameObject FireButtonSetting2;
        public GameObject SwitchButtonSetting;
        public GameObject SwitchBagSetting;
        public GameObject ReloadButtonSetting;
        public GameObject JumpButtonSetting;
        public GameObject DuckButtonSetting;
        public GameObject BayonetButtonSetting;
        public GameObject ButtonBombSetting;
        public GameObject ManualKnifeAttackSetting;
        public GameObject SelectWeaponsSetting;
        public GameObject OneSizeButtonSetting;
        public GameObject CloseFireButtonSetting;
        public GameObject HeroButtonSetting;
        public GameObject JoystickSetting;

        /// <summary>
        /// Opacity slider: its value becomes the selected control's alpha and is shown in AphalText
        /// as a whole percentage.
        /// </summary>
        public Slider SliderButtonAphal;
        public Text AphalText;

        /// <summary>
        /// Scale slider: its value becomes the selected control's uniform x and y scale and is
        /// shown in SizeText through the offset formula in onButtonSizeChanged.
        /// </summary>
        public Slider SliderButtonSize;
        public Text SizeText;

        /// <summary>
        /// Found and wired by UIUtility.FindButton in Awake: Default runs onDefaultButton and Save
        /// runs onSaveButton.
        /// </summary>
        public Button ButtonSettingDefaultButton;
        public Button ButtonSettingSaveButton;

        /// <summary>
        /// Order of setup: each slider is found first, then its label, then its listener. The
        /// handlers write to the labels, so each listener is added only after its label field is
        /// set.
        /// </summary>
        public void Awake()
        {
			SliderButtonAphal = ObjectUtility.FindComponentInChild<Slider>(transform, "SliderButtonAphal");
            // The label is searched for under its own slider's transform, not under this
            // component, so the slider lookup on the line above must come first.
            AphalText = ObjectUtility.FindComponentInChild<Text>(SliderButtonAphal.gameObject.transform, "AphalText");
            SliderButtonAphal.onValueChanged.AddListener(this.onButtonAlphaChanged);
            SliderButtonSize = ObjectUtility.FindComponentInChild<Slider>(transform, "SliderButtonSize");
            SizeText = ObjectUtility.FindComponentInChild<Text>(SliderButtonSize.gameObject.transform, "SizeText");
            SliderButtonSize.onValueChanged.AddListener(this.onButtonSizeChanged);
            // Unlike the slider lookups, these calls are not scoped to this transform. The same
            // names are also the case labels in the three switches below, so a renamed object has
            // to be renamed in both places.
            FireButtonSetting1 = ObjectUtility.FindObject("FireButtonSetting1");
            FireButtonSetting2 = ObjectUtility.FindObject("FireButtonSetting2");
            SwitchButtonSetting = ObjectUtility.FindObject("SwitchButtonSetting");
            SwitchBagSetting = ObjectUtility.FindObject("SwitchBagSetting");
            ReloadButtonSetting = ObjectUtility.FindObject("ReloadButtonSetting");
            JumpButtonSetting = ObjectUtility.FindObject("JumpButtonSetting");
            DuckButtonSetting = ObjectUtility.FindObject("DuckButtonSetting");
            BayonetButtonSetting = ObjectUtility.FindObject("BayonetButtonSetting");
            ButtonBombSetting = ObjectUtility.FindObject("ButtonBombSetting");
            ManualKnifeAttackSetting = ObjectUtility.FindObject("ManualKnifeAttackSetting");
            SelectWeaponsSetting = ObjectUtility.FindObject("SelectWeaponsSetting");
            OneSizeButtonSetting = ObjectUtility.FindObject("OneSizeButtonSetting");
            CloseFireButtonSetting = ObjectUtility.FindObject("CloseFireButtonSetting");
            HeroButtonSetting = ObjectUtility.FindObject("HeroButtonSetting");
            JoystickSetting = ObjectUtility.FindObject("JoystickSetting");
            ButtonSettingDefaultButton = UIUtility.FindButton("ButtonSettingDefaultButton", onDefaultButton);
            ButtonSettingSaveButton = UIUtility.FindButton("ButtonSettingSaveButton", onSaveButton);
            // SetNewBieButtonSetting runs one second later through Invoke, not here. GenEvent
            // registers this component with EventBehavior, and OnDestroy undoes that with
            // ClearEvent.
            Invoke("SetNewBieButtonSetting", 1);
            EventBehavior.GenEvent(this);
        }

        /// <summary>
        /// When NewBieScene.instance exists, hides the reload and jump objects. Within this class,
        /// only SetButtonsActive shows them again, and only the default button calls that.
        /// </summary>
        private void SetNewBieButtonSetting()
        {
            if (NewBieScene.instance != null)
            {
                ReloadButtonSetting.SetActive(false);
                JumpButtonSetting.SetActive(false);
            }
        }
        /// <summary>
        /// Runs each time the screen is shown: positions and scales are applied first, then every
        /// control is dimmed to half its stored alpha, so none looks selected on opening.
        /// CurrentSettingButton is not cleared here, so the sliders still act on the last selected
        /// control until a new selection arrives.
        /// </summary>
        public void OnEnable()
        {
            updateButtonPositions();
            initButtonsAlpha();
        }
        /// <summary>
        /// Removes the registration that GenEvent made in Awake.
        /// </summary>
        public void OnDestroy()
        {
            EventBehavior.ClearEvent(this);
        }
        /// <summary>
        /// Selection event handler: args is turned into the object name with ToString and stored
        /// before CommonClick runs. This order matters because CommonClick sets the slider values,
        /// and the slider handlers read CurrentSettingButton to decide which control to update.
        /// </summary>
        [GenEventable("currentSelectButton")]
        public void currentSelectButton(object args)
        {
            CurrentSettingButton = args.ToString();
            CommonClick(CurrentSettingButton);
        }
        /// <summary>
        /// Event handler that moves only the scale slider. args must be a string array with at
        /// least two items; item 1 is parsed with float.Parse under the current culture and item 0
        /// is not read. For { "a", "0.5" } the slider becomes 0.5, and when that differs from its
        /// current value, Unity fires onButtonSizeChanged for the selected control.
        /// </summary>
        [GenEventable("currentSelectButtonscale")]
        public void currentSelectButtonscale(object args)
        {
            var v = args as string[];
            SliderButtonSize.value = float.Parse(v[1]);
        }
        /// <summary>
        /// Saves before closing, so anything reacting to the events raised in HideScoreSettingUI
        /// reads BattleConfig after Save has run.
        /// </summary>
        private void onSaveButton()
        {
            onNewSaveButton();
            HideScoreSettingUI();
        }

        /// <summary>
        /// Copies each object's RectTransform.anchoredPosition into BattleConfig, and for most
        /// objects its localScale.x as well. Only x is read because every scale set in this class
        /// uses one value for both x and y. Alphas are not copied here because onButtonAlphaChanged
        /// already writes them into BattleConfig as the slider moves. Save runs last so it persists
        /// all the fields set above.
        /// </summary>
        private void onNewSaveButton()
        {
            // anchoredPosition is read here, the same property updateButtonAnchorPositions writes,
            // so a saved layout comes back unchanged through the anchored path when HasNewData is
            // true.
            BattleConfig.ButtonFirePosition.x = FireButtonSetting1.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonFirePosition.y = FireButtonSetting1.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonFireScale = FireButtonSetting1.transform.localScale.x;

            BattleConfig.ButtonFirePrecisePosition.x = FireButtonSetting2.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonFirePrecisePosition.y = FireButtonSetting2.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonFirePreciseScale = FireButtonSetting2.transform.localScale.x;

            BattleConfig.ButtonSwitchPosition.x = SwitchButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonSwitchPosition.y = SwitchButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonSwitchScale = SwitchButtonSetting.transform.localScale.x;

            BattleConfig.ButtonSwitchBagPos.x = SwitchBagSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonSwitchBagPos.y = SwitchBagSetting.GetComponent<RectTransform>().anchoredPosition.y;

            BattleConfig.ButtonReloadPosition.x = ReloadButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonReloadPosition.y = ReloadButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonReloadScale = ReloadButtonSetting.transform.localScale.x;

            BattleConfig.ButtonJumpPosition.x = JumpButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonJumpPosition.y = JumpButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonJumpScale = JumpButtonSetting.transform.localScale.x;

            BattleConfig.ButtonDuckPosition.x = DuckButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonDuckPosition.y = DuckButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonDuckScale = DuckButtonSetting.transform.localScale.x;

            BattleConfig.ButtonBayonetPosition.x = BayonetButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonBayonetPosition.y = BayonetButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonBayonetScale = BayonetButtonSetting.transform.localScale.x;

            BattleConfig.ButtonBombPosition.x = ButtonBombSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonBombPosition.y = ButtonBombSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonBombScale = ButtonBombSetting.transform.localScale.x;

            BattleConfig.ButtonManualKnifeAttackPosition.x = ManualKnifeAttackSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonManualKnifeAttackPosition.y = ManualKnifeAttackSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonManualKnifeAttackScale = ManualKnifeAttackSetting.transform.localScale.x;

            BattleConfig.ButtonSelectWeaponsPosition.x = SelectWeaponsSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonSelectWeaponsPosition.y = SelectWeaponsSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonSelectWeaponsScale = SelectWeaponsSetting.transform.localScale.x;

            BattleConfig.ButtonOneSizePosition.x = OneSizeButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonOneSizePosition.y = OneSizeButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonOneSizeScale = OneSizeButtonSetting.transform.localScale.x;

            BattleConfig.ButtonCloseFirePosition.x = CloseFireButtonSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.ButtonCloseFirePosition.y = CloseFireButtonSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.ButtonCloseFireScale = CloseFireButtonSetting.transform.localScale.x;

            BattleConfig.HeroButtonPosition.x = HeroButtonSetting.transform.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.HeroButtonPosition.y = HeroButtonSetting.transform.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.HeroButtonScale = HeroButtonSetting.transform.localScale.x;

            BattleConfig.JoystickPosition.x = JoystickSetting.GetComponent<RectTransform>().anchoredPosition.x;
            BattleConfig.JoystickPosition.y = JoystickSetting.GetComponent<RectTransform>().anchoredPosition.y;
            BattleConfig.JoystickScale = JoystickSetting.transform.localScale.x;

            BattleConfig.Save();
        }
        /// <summary>
        /// Closes the screen: hands input back through ControlManager, shows the cursor again on
        /// PC, raises ButtonEvent_UpdateButtonPosition through EventManager and then fires
        /// ScoreSettingUI_Hide through EventDispatcher. It does not save by itself. A caller that
        /// skips onNewSaveButton therefore leaves the slider edits only in the in-memory
        /// BattleConfig fields, and drag positions are not copied at all.
        /// </summary>
        public void HideScoreSettingUI()
        {
            ControlManager.Instance.ControlEnabled = true;
            if (PlatformManager.IsPC)
                Cursor.visible = true;
            EventManager.Instance.RaiseEvent("ButtonEvent_UpdateButtonPosition", null, null, true);
            EventDispatcher.TriggerEvent("ScoreSettingUI_Hide");
        }
        /// <summary>
        /// Lays out every object from BattleConfig. When HasNewData is true, positions go through
        /// RectTransform.anchoredPosition and the method returns early; otherwise the stored values
        /// are written to transform.localPosition. Both paths apply the same uniform scales.
        /// </summary>
        private void updateButtonPositions()
        {
            if (BattleConfig.HasNewData())
            {
                updateButtonAnchorPositions();
                return;
            }
            // localPosition is measured from the parent's pivot, while anchoredPosition is
            // measured from the object's anchors. The same stored numbers therefore place an
            // object in the same spot only when its anchor sits on the parent's pivot.
            FireButtonSetting1.transform.localPosition = BattleConfig.ButtonFirePosition;
            FireButtonSetting2.transform.localPosition = BattleConfig.ButtonFirePrecisePosition;
            // One stored float drives both x and y, with z fixed at 1; onNewSaveButton later reads
            // back only x.
            FireButtonSetting1.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1f);
            FireButtonSetting2.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1f);

            SwitchButtonSetting.transform.localPosition = BattleConfig.ButtonSwitchPosition;
            SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1f);

            SwitchBagSetting.transform.localPosition = BattleConfig.ButtonSwitchBagPos;
            SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1f);

            ReloadButtonSetting.transform.localPosition = BattleConfig.ButtonReloadPosition;
            ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1f);

            JumpButtonSetting.transform.localPosition = BattleConfig.ButtonJumpPosition;
            JumpButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale, BattleConfig.ButtonJumpScale, 1f);

            DuckButtonSetting.transform.localPosition = BattleConfig.ButtonDuckPosition;
            DuckButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1f);

            BayonetButtonSetting.transform.localPosition = BattleConfig.ButtonBayonetPosition;
            BayonetButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1f);

            ButtonBombSetting.transform.localPosition = BattleConfig.ButtonBombPosition;
            ButtonBombSetting.transform.localScale = new Vector3(BattleConfig.ButtonBombScale, BattleConfig.ButtonBombScale, 1f);

            ManualKnifeAttackSetting.transform.localPosition = BattleConfig.ButtonManualKnifeAttackPosition;
            ManualKnifeAttackSetting.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale, BattleConfig.ButtonManualKnifeAttackScale, 1f);

            SelectWeaponsSetting.transform.localPosition = BattleConfig.ButtonSelectWeaponsPosition;
            SelectWeaponsSetting.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale, BattleConfig.ButtonSelectWeaponsScale, 1f);

            OneSizeButtonSetting.transform.localPosition = BattleConfig.ButtonOneSizePosition;
            OneSizeButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1f);

            CloseFireButtonSetting.transform.localPosition = BattleConfig.ButtonCloseFirePosition;
            CloseFireButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale, BattleConfig.ButtonCloseFireScale, 1f);

            HeroButtonSetting.transform.localPosition = BattleConfig.HeroButtonPosition;
            HeroButtonSetting.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1f);

            JoystickSetting.transform.localPosition = BattleConfig.JoystickPosition;
            JoystickSetting.transform.localScale = new Vector3(BattleConfig.JoystickScale, BattleConfig.JoystickScale, 1f);
        }

        /// <summary>
        /// The anchored layout, used whenever BattleConfig reports new data. onDefaultButton also
        /// reaches it through updateButtonPositions after ResetButtonPosition, so the reset values
        /// take this path whenever HasNewData is true at that moment.
        /// </summary>
        private void updateButtonAnchorPositions()
        {
            FireButtonSetting1.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePosition;
            FireButtonSetting2.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonFirePrecisePosition;
            FireButtonSetting1.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1f);
            FireButtonSetting2.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1f);

            SwitchButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSwitchPosition;
            SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1f);

            SwitchBagSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSwitchBagPos;
            SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1f);

            ReloadButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonReloadPosition;
            ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1f);

            JumpButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonJumpPosition;
            JumpButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale, BattleConfig.ButtonJumpScale, 1f);

            DuckButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonDuckPosition;
            DuckButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1f);

            BayonetButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBayonetPosition;
            BayonetButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1f);

            ButtonBombSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonBombPosition;
            ButtonBombSetting.transform.localScale = new Vector3(BattleConfig.ButtonBombScale, BattleConfig.ButtonBombScale, 1f);

            ManualKnifeAttackSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonManualKnifeAttackPosition;
            ManualKnifeAttackSetting.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale, BattleConfig.ButtonManualKnifeAttackScale, 1f);

            SelectWeaponsSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonSelectWeaponsPosition;
            SelectWeaponsSetting.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale, BattleConfig.ButtonSelectWeaponsScale, 1f);

            OneSizeButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonOneSizePosition;
            OneSizeButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1f);

            CloseFireButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.ButtonCloseFirePosition;
            CloseFireButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale, BattleConfig.ButtonCloseFireScale, 1f);

            HeroButtonSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.HeroButtonPosition;
            HeroButtonSetting.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1f);

            JoystickSetting.GetComponent<RectTransform>().anchoredPosition = BattleConfig.JoystickPosition;
            JoystickSetting.transform.localScale = new Vector3(BattleConfig.JoystickScale, BattleConfig.JoystickScale, 1f);

        }

        /// <summary>
        /// Returns the screen to its unselected look after a reset. CurrentSettingButton is cleared
        /// first. The two slider assignments that follow fire their handlers, and with no name to
        /// match, those handlers only refresh the labels instead of copying the fire-button values
        /// onto the last selected control.
        /// </summary>
        private void resetButtonsAlpha()
        {
            CurrentSettingButton = null;
            SliderButtonAphal.value = BattleConfig.ButtonFireAlpha;
            SliderButtonSize.value = BattleConfig.ButtonFireScale;

            // Every control is drawn at half its stored alpha, as in initButtonsAlpha; a stored
            // alpha of 0.8, for example, is shown as 0.4.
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
            JoystickSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.JoystickAlpha * 0.5f);
            // A direct call, not a slider change: with no selection it only sets AphalText to 100,
            // since (int)(1f * 100) is 100, while the slider itself keeps the fire alpha set
            // above.
            onButtonAlphaChanged(1f);
        }

        /// <summary>
        /// Dims every control to half its stored alpha, which marks all of them as unselected.
        /// CommonClick calls this first and then redraws only the chosen control at full alpha. The
        /// stored alphas are only read, never changed.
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
            JoystickSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.JoystickAlpha * 0.5f);
        }

        /// <summary>
        /// The order matters. SetButtonsActive first shows anything that SetButtonsWhetherActive or
        /// SetNewBieButtonSetting switched off. ResetButtonPosition then changes BattleConfig,
        /// updateButtonPositions lays the objects out from it, and resetButtonsAlpha clears the
        /// selection and redraws the alphas. Nothing is saved here; the reset values persist only
        /// if Save is pressed afterwards.
        /// </summary>
        private void onDefaultButton()
        {
            SetButtonsActive();
            BattleConfig.ResetButtonPosition();
            updateButtonPositions();
            resetButtonsAlpha();
        }

        /// <summary>
        /// Alpha slider handler. The label is the value times 100, truncated, so 0.456 shows 45.
        /// The selected control is drawn at the full value rather than half, because it is the
        /// selected one, and the value goes straight into its BattleConfig alpha field.
        /// </summary>
        private void onButtonAlphaChanged(float v)
        {
            AphalText.text = ((int)(v * 100)).ToString();
            switch (CurrentSettingButton)
            {
                case "FireButtonSetting1":
                    FireButtonSetting1.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    // This is the stored alpha that initButtonsAlpha later halves: 0.6 here is
                    // drawn as 0.3 once another control is chosen, and a value of exactly 0 makes
                    // SetButtonsWhetherActive switch the object off on the next selection.
                    BattleConfig.ButtonFireAlpha = v;
                    break;
                case "FireButtonSetting2":
                    FireButtonSetting2.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonFirePreciseAlpha = v;
                    break;
                // The switch, bag and reload cases also reapply their stored scale; the other
                // cases change only colour and stored alpha.
                case "SwitchButtonSetting":
                    SwitchButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonSwitchAlpha = v;
                    SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1f);
                    break;
                case "SwitchBagSetting":
                    SwitchBagSetting.GetComponent<Image>().color = new Color(1f, 1f, 1f, v);
                    BattleConfig.ButtonSwitchBagAlpha = v;
                    SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1f);
                    break;
                case "ReloadButtonSetting":
                    ReloadButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.ButtonReloadAlpha = v;
                    ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1f);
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
                    JoystickSetting.GetComponent<Image>().color = new Color(1, 1, 1, v);
                    BattleConfig.JoystickAlpha = v;
                    break;
            }
        }

        private void onButtonSizeChanged(float v)
        {
            // Scale label: the value times 25, truncated, minus 6. For v = 0.5 that is 12 - 6 = 6,
            // and for v = 1 it is 25 - 6 = 19.
            SizeText.text = ((int)(v * 25) - 6).ToString();
            // At exactly 0.25 the formula gives (int)6.25 - 6 = 0, so the label is replaced by 1.
            // The value 0.25f is exact in binary floating point, so the equality holds only when
            // the slider holds exactly that value.
            if (v == 0.25f)
                SizeText.text = ((int)(1f)).ToString();
            // Applies v to both x and y of the selected control, keeps z at 1, and stores v in
            // that control's BattleConfig scale field. A null or unknown name matches no case, so
            // only the label changes.
            switch (CurrentSettingButton)
            {
                case "FireButtonSetting1":
                    // The scale takes effect at once on the object and in BattleConfig;
                    // onNewSaveButton reads it back from localScale.x when saving.
                    FireButtonSetting1.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonFireScale = v;
                    break;
                case "FireButtonSetting2":
                    FireButtonSetting2.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonFirePreciseScale = v;
                    break;
                case "SwitchButtonSetting":
                    SwitchButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonSwitchScale = v;
                    break;
                case "SwitchBagSetting":
                    SwitchBagSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonSwitchBagScale = v;
                    break;
                case "ReloadButtonSetting":
                    ReloadButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonReloadScale = v;
                    break;
                case "JumpButtonSetting":
                    JumpButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonJumpScale = v;
                    break;
                case "DuckButtonSetting":
                    DuckButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonDuckScale = v;
                    break;
                case "BayonetButtonSetting":
                    BayonetButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonBayonetScale = v;
                    break;
                case "ButtonBombSetting":
                    ButtonBombSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonBombScale = v;
                    break;
                case "ManualKnifeAttackSetting":
                    ManualKnifeAttackSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonManualKnifeAttackScale = v;
                    break;
                case "SelectWeaponsSetting":
                    SelectWeaponsSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonSelectWeaponsScale = v;
                    break;
                case "OneSizeButtonSetting":
                    OneSizeButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonOneSizeScale = v;
                    break;
                case "CloseFireButtonSetting":
                    CloseFireButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.ButtonCloseFireScale = v;
                    break;
                case "HeroButtonSetting":
                    HeroButtonSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.HeroButtonScale = v;
                    break;
                case "JoystickSetting":
                    JoystickSetting.transform.localScale = new Vector3(v, v, 1f);
                    BattleConfig.JoystickScale = v;
                    break;
            }
        }

        /// <summary>
        /// Applies a selection. All controls are dimmed first, then the chosen one is drawn at its
        /// full stored alpha and scale and its values are loaded into the two sliders. Those
        /// assignments run the slider handlers, which write the same values back into BattleConfig
        /// for the same control, because CurrentSettingButton already holds this name. An unknown
        /// name falls to default and leaves every control dimmed.
        /// </summary>
        private void CommonClick(string go)
        {
            initButtonsAlpha();
            switch (go)
            {
                case "FireButtonSetting1":
                    FireButtonSetting1.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFireAlpha);
                    // In every case the alpha slider is set before the scale slider. Unity fires
                    // each slider's handler only when the new value differs from its current one.
                    SliderButtonAphal.value = BattleConfig.ButtonFireAlpha;
                    FireButtonSetting1.transform.localScale = new Vector3(BattleConfig.ButtonFireScale, BattleConfig.ButtonFireScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonFireScale;
                    break;
                case "FireButtonSetting2":
                    FireButtonSetting2.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonFirePreciseAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonFirePreciseAlpha;
                    FireButtonSetting2.transform.localScale = new Vector3(BattleConfig.ButtonFirePreciseScale, BattleConfig.ButtonFirePreciseScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonFirePreciseScale;
                    break;
                case "SwitchButtonSetting":
                    SwitchButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonSwitchAlpha;
                    SwitchButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchScale, BattleConfig.ButtonSwitchScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonSwitchScale;
                    break;
                case "SwitchBagSetting":
                    SwitchBagSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSwitchBagAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonSwitchBagAlpha;
                    SwitchBagSetting.transform.localScale = new Vector3(BattleConfig.ButtonSwitchBagScale, BattleConfig.ButtonSwitchBagScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonSwitchBagScale;
                    break;
                case "ReloadButtonSetting":
                    ReloadButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonReloadAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonReloadAlpha;
                    ReloadButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonReloadScale, BattleConfig.ButtonReloadScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonReloadScale;
                    break;
                case "JumpButtonSetting":
                    JumpButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonJumpAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonJumpAlpha;
                    JumpButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonJumpScale, BattleConfig.ButtonJumpScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonJumpScale;
                    break;
                case "DuckButtonSetting":
                    DuckButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonDuckAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonDuckAlpha;
                    DuckButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonDuckScale, BattleConfig.ButtonDuckScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonDuckScale;
                    break;
                case "BayonetButtonSetting":
                    BayonetButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBayonetAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonBayonetAlpha;
                    BayonetButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonBayonetScale, BattleConfig.ButtonBayonetScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonBayonetScale;
                    break;
                case "ButtonBombSetting":
                    ButtonBombSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonBombAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonBombAlpha;
                    ButtonBombSetting.transform.localScale = new Vector3(BattleConfig.ButtonBombScale, BattleConfig.ButtonBombScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonBombScale;
                    break;
                case "ManualKnifeAttackSetting":
                    ManualKnifeAttackSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonManualKnifeAttackAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonManualKnifeAttackAlpha;
                    ManualKnifeAttackSetting.transform.localScale = new Vector3(BattleConfig.ButtonManualKnifeAttackScale, BattleConfig.ButtonManualKnifeAttackScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonManualKnifeAttackScale;
                    break;
                case "SelectWeaponsSetting":
                    SelectWeaponsSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonSelectWeaponsAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonSelectWeaponsAlpha;
                    SelectWeaponsSetting.transform.localScale = new Vector3(BattleConfig.ButtonSelectWeaponsScale, BattleConfig.ButtonSelectWeaponsScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonSelectWeaponsScale;
                    break;
                case "OneSizeButtonSetting":
                    OneSizeButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonOneSizeAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonOneSizeAlpha;
                    OneSizeButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonOneSizeScale, BattleConfig.ButtonOneSizeScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonOneSizeScale;
                    break;
                case "CloseFireButtonSetting":
                    CloseFireButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.ButtonCloseFireAlpha);
                    SliderButtonAphal.value = BattleConfig.ButtonCloseFireAlpha;
                    CloseFireButtonSetting.transform.localScale = new Vector3(BattleConfig.ButtonCloseFireScale, BattleConfig.ButtonCloseFireScale, 1f);
                    SliderButtonSize.value = BattleConfig.ButtonCloseFireScale;
                    break;
                case "HeroButtonSetting":
                    HeroButtonSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.HeroButtonAlpha);
                    SliderButtonAphal.value = BattleConfig.HeroButtonAlpha;
                    HeroButtonSetting.transform.localScale = new Vector3(BattleConfig.HeroButtonScale, BattleConfig.HeroButtonScale, 1f);
                    SliderButtonSize.value = BattleConfig.HeroButtonScale;
                    break;

                case "JoystickSetting":
                    JoystickSetting.GetComponent<Image>().color = new Color(1, 1, 1, BattleConfig.JoystickAlpha);
                    SliderButtonAphal.value = BattleConfig.JoystickAlpha;
                    JoystickSetting.transform.localScale = new Vector3(BattleConfig.JoystickScale, BattleConfig.JoystickScale, 1f);
                    SliderButtonSize.value = BattleConfig.JoystickScale;
                    break;
                default:
                    break;
            }
            // Runs last, so a control whose stored alpha is exactly 0 is switched off even if it
            // was just selected.
            SetButtonsWhetherActive();
        }

        /// <summary>
        /// Switches off each object whose stored alpha is exactly 0.
        /// GetComponent&lt;Image&gt;().gameObject is the object the Image sits on, so this matches
        /// the joystick's direct SetActive below. Nothing here switches an object back on; only
        /// SetButtonsActive does that.
        /// </summary>
        private void SetButtonsWhetherActive()
        {
            // This is an exact comparison with 0, so an alpha of 0.001 still keeps the object
            // active.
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
            // The joystick is switched off through its own object; the effect is the same as the
            // Image path used for the other controls.
            if (BattleConfig.JoystickAlpha == 0)
                JoystickSetting.SetActive(false);
        }

        /// <summary>
        /// Switches all fifteen objects back on, undoing both SetButtonsWhetherActive and the
        /// reload and jump hiding done by SetNewBieButtonSetting. onDefaultButton calls it before
        /// resetting BattleConfig.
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
            JoystickSetting.SetActive(true);
        }
    }
}
