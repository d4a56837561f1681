using UnityEngine;

namespace SSJJ.Battle
{
    /// <summary>
    /// The step state of the second newbie guide scene, which its trigger points (NewBieStandPoint)
    /// and its scene (NewBieScene) drive: reaching stand point 2 starts step 101, turning round at
    /// stand point 3 during step 102 starts step 103, the boss's death starts step 104. The trigger
    /// points also report whether the player stands in stand point 3 or touches the wall, and turn
    /// checks read the player's body.
    /// </summary>
    public class NewBieController2 : MonoBehaviour
    {
        public static NewBieController2 Instance;

        public int Step = 0;
        public bool InStandPoint3 = false;
        public bool InWall = false;
        public Transform body;

        void Awake()
        {
            Instance = this;
            body = Loader.ObjectUtility.FindObject("Body").transform;
        }

        void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        public void Step101()
        {
            Step = 101;
        }

        public void Step103()
        {
            Step = 103;
        }

        public void Step104()
        {
            Step = 104;
        }
    }
}
