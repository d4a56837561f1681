/*
 * Settings screen for field of view, the moving hand and the auto-attack side. Start hides it.
 * Each time it is enabled, it copies the current values from SettingManager and ControlManager
 * into the slider and toggles. The change handlers write user edits back to those managers.
 */
using UnityEngine;
using UnityEngine.UI;

using SSJJ.Data;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Entity;
using SSJJ.Server;
using SSJJ.Control;

namespace SSJJ.UI.Battle
{
    public class SettingPanel : MonoBehaviour
    {
        public Slider FovSlider;

        public Text FovValueText;

        public Toggle LeftHandMoveToggle;
        public Toggle RightHandMoveToggle;

        public Toggle LeftAutoAttackToggle;
        public Toggle RightAutoAttackToggle;
        public Toggle BothAutoAttackToggle;

        public void Start()
        {

            gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            onEnable();
        }

        /// <summary>
        /// The move setting selects the right-hand toggle for any value other than LeftHandMove.
        /// The attack setting selects the both-sides toggle for any value other than the left and
        /// right modes.
        /// </summary>
        public void onEnable()
        {

            FovSlider.value = SettingManager.Instance.Fov;

            //控制-移动
            if (ControlManager.Instance.Setting.MoveHand == MoveHandEnum.LeftHandMove)
                LeftHandMoveToggle.isOn = true;
            else
                RightHandMoveToggle.isOn = true;

            //控制-攻击
            if (ControlManager.Instance.Setting.AutoAttackMode == AutoAttackEnum.LeftAutoAttack)
                LeftAutoAttackToggle.isOn = true;
            else if (ControlManager.Instance.Setting.AutoAttackMode == AutoAttackEnum.RightAutoAttack)
                RightAutoAttackToggle.isOn = true;
            else
                BothAutoAttackToggle.isOn = true;
        }

        /// <summary>
        /// Writes the new value to SettingManager and shows it unformatted in FovValueText.
        /// </summary>
        public void OnFovChanged(float value)
        {
            SettingManager.Instance.ChangeFov(value);
            FovValueText.text = value.ToString();
        }
        
        public void OnBackButtonClicked()
        {
            gameObject.SetActive(false);
        }

        public void OnExitButtonClicked()
        {
            // Application.Quit closes a built player and has no effect in the editor.
            Application.Quit();
        }

        /// <summary>
        /// Each toggle handler acts only when isOn is true, so switching a toggle off writes
        /// nothing and only the toggle switched on changes the setting.
        /// </summary>
        public void OnLeftHandMoveToggleChanged(bool isOn)
        {
            if (isOn)
                ControlManager.Instance.Setting.ChangeMoveHand(MoveHandEnum.LeftHandMove);
        }

        public void OnRightHandMoveToggleChanged(bool isOn)
        {
            if (isOn)
                ControlManager.Instance.Setting.ChangeMoveHand(MoveHandEnum.RightHandMove);
        }

        public void OnLeftAutoAttackToggleChanged(bool isOn)
        {
           if(!isOn)
               return;

           ControlManager.Instance.Setting.ChangeAutoAttackMode(AutoAttackEnum.LeftAutoAttack);
        }

        public void OnRightAutoAttackToggleChanged(bool isOn)
        {
            if(!isOn)
               return;

           ControlManager.Instance.Setting.ChangeAutoAttackMode(AutoAttackEnum.RightAutoAttack);
        }

        public void OnBothAutoAttackToggleChanged(bool isOn)
        {
            if(!isOn)
               return;

           ControlManager.Instance.Setting.ChangeAutoAttackMode(AutoAttackEnum.BothAutoAttack);
        }

    }
}
