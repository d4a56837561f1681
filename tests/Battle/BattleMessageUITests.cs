/*
 * Three battle UI components are driven directly, by calling their message handlers or running
 * engine frames, and their results are read from scene objects found by name or from a private
 * field read by reflection. Two tests change shared static state (the local player's entity and
 * the tactical voice setting) and put it back in finally blocks, so later tests see the values
 * they started with.
 */
using SSJJ.Battle;
using SSJJ.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Battle
{
    /// <summary>
    /// Battle messages as the server's enums (SSJJ.Data3) name them, handled by the battle UIs.
    /// </summary>
    public class BattleMessageUITests
    {
        [Fact]
        public void PhaseStartOfGroupKingOfGunShowsTheFinishedPhasesScores()
        {
            var ui = new GameObject("GroupGunkingUI").AddComponent<GroupGunkingUI>();
            // PHASESTART carries the finished phase's kill counts and the level it moves to.
            ui.GroupKingOfGunMessage(new GroupKingOfGunMessageData
            {
                Type = GroupKingOfGunMessageType.PHASESTART, Lv = 2, WinTeam = 1, Team1KillNum = 5, Team2KillNum = 3
            });

            Assert.True(GameObject.Find("ScoreMessagePanel").activeSelf);
            // The left side is team 2, the right side team 1; stage 1's points (scoresArray[1]) are shown.
            Assert.Equal("3", GameObject.Find("leftScore").GetComponent<Text>().text);
            // Team1KillNum 5 lands on the right, and Team2KillNum 3 went to the left above.
            Assert.Equal("5", GameObject.Find("rightScore").GetComponent<Text>().text);
            // The Score text shows the message's Lv, 2, not a kill count.
            Assert.Equal("2", GameObject.Find("Score").GetComponent<Text>().text);
            // The handler also copies Lv into the battle manager's singleton.
            Assert.Equal(2, SSJJ.Manager.BattleGameManager.Instance.GroupGunkingCurrentLv);
        }

        [Fact]
        public void BombDroppedOrPickedUpBeforeTheLocalPlayerExistsIsHandled()
        {
            var go = new GameObject("Blast_UI");
            go.SetActive(false); // not woken: only the message handler runs
            var ui = go.AddComponent<Blast_UI>();
            var saved = SSJJ.Manager.MyPlayerManager.Instance.MyEntity;
            SSJJ.Manager.MyPlayerManager.Instance.MyEntity = null; // no snapshot has brought it yet
            try
            {
                // No assertion follows, so the test passes only if neither handler throws while
                // MyEntity is null.
                ui.C4Message(new C4MessageData { Type = C4MessageType.FALLING, PlayerName = "Alpha" });
                ui.C4Message(new C4MessageData { Type = C4MessageType.PICKUP, PlayerName = "Alpha" });
            }
            finally
            {
                // The entity is restored before the object is destroyed, so the singleton is put
                // back even if a handler threw.
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity = saved;
                Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void TacticalVoiceTurnedOffInTheSettingsKeepsTheCalloutButtonHidden()
        {
            bool saved = BattleConfig.TacticalVoiceOn;
            BattleConfig.TacticalVoiceOn = false;
            var panel = new GameObject("TacticsSoundUI");
            // The Canvas is added before TacticsSoundUI, so it is already on the object when the
            // UI component is added.
            panel.AddComponent<Canvas>();
            var ui = panel.AddComponent<TacticsSoundUI>();
            try
            {
                // the battle's frames after Awake leave the setting's choice as it is
                for (int i = 0; i < 3; i++) EngineLoop.Frame(0.02f);
                // The button field is non-public; if it is renamed, GetField returns null and this
                // line throws instead of failing the assert.
                var button = (Image)typeof(TacticsSoundUI).GetField("TacticsSoundButton",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui);
                Assert.False(button.gameObject.activeSelf);
            }
            finally
            {
                // The setting is static, so it is restored for later tests.
                BattleConfig.TacticalVoiceOn = saved;
                Object.DestroyImmediate(ui.gameObject);
            }
        }
    }
}
