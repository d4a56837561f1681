/*
 * Single shared instance holding the current step as a plain integer. StepNow reads and writes it
 * with no range check, and it starts at 0.
 */
namespace SSJJ.Manager
{
    public class GuideManager
    {
        private GuideManager()
        {
        }

        private static GuideManager instance = new GuideManager();
        public static GuideManager Instance
        {
            get
            {
                return instance;
            }
        }

        private int step;
        public int StepNow
        {
            get
            {
                return step;
            }
            set
            {
                step = value;
            }
        }
    }
}
