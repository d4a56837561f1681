using UnityEngine;

namespace SSJJ.Manager
{
    public partial class LobbyManager
    {
        /// <summary>The lobby state to return to after a battle started from a lobby panel.</summary>
        public LobbyState battleBack = LobbyState.Idle;
        /// <summary>What that panel needs to reopen as it was (null: nothing).</summary>
        public object BattleBackPara;
        /// <summary>The lobby state the lobby scene opened in.</summary>
        public LobbyState _OpenLobbySceneState = LobbyState.Idle;
        /// <summary>Non-zero while a battle inserted from a lobby panel is under way.</summary>
        public int SceneBattleFlag;
        /// <summary>Experience of the quick battle that is about to start.</summary>
        public int quickExp;
        /// <summary>The report of the last single battle, for the report panel.</summary>
        public object reportModel;
        /// <summary>Head icons of the props panel, by prop index.</summary>
        public Sprite[] propsHeadSprites = new Sprite[4];

        /// <summary>True while an inserted battle is under way (another one may not start).</summary>
        public bool InsertSceneStatus()
        {
            return SceneBattleFlag != 0;
        }
    }
}
