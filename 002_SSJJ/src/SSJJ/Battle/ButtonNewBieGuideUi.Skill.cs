using Loader;
using UnityEngine;

namespace SSJJ.Battle
{
    /// <summary>
    /// The skill button and skill joystick that the guide's skill step shows, looked up by name.
    /// </summary>
    public partial class ButtonNewBieGuideUi
    {
        private GameObject buttonSkillQ;
        private GameObject joystickSkill;

        public GameObject ButtonSkillQ
        {
            get
            {
                if (buttonSkillQ == null)
                    buttonSkillQ = ObjectUtility.FindObject("ButtonSkillQ");
                return buttonSkillQ;
            }
        }

        public GameObject JoystickSKill
        {
            get
            {
                if (joystickSkill == null)
                    joystickSkill = ObjectUtility.FindObject("JoystickSkill");
                return joystickSkill;
            }
        }
    }
}
