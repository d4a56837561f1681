using Loader;
using UnityEngine;

namespace SSJJ.Battle
{
    /// <summary>
    /// Guide hints that the controller adds at run time: ShowSkillGuide shows the hint that points
    /// at the skill button (the "GuideSkill" object).
    /// </summary>
    public class NewBieUIController : MonoBehaviour
    {
        public void ShowSkillGuide()
        {
            GameObject guide = ObjectUtility.FindObject("GuideSkill");
            if (guide != null)
                guide.SetActive(true);
        }
    }
}
