using System.Collections;

namespace SSJJ.Battle
{
    /// <summary>
    /// Holds the health table of the guide's opening fight (the same Hashtable the guide controller
    /// keeps writing), for the start-of-game flow to read.
    /// </summary>
    public class StartGameFlowController
    {
        private static readonly StartGameFlowController instance = new StartGameFlowController();

        public static StartGameFlowController Instance
        {
            get { return instance; }
        }

        public Hashtable StartGameHashtable { get; private set; }

        public void SetStartGameHashtable(Hashtable table)
        {
            StartGameHashtable = table;
        }
    }
}
