/*
 * Battle rules are checked on plain objects, without loading a scene: the PVE state machine,
 * driven with a state that logs its calls; the pool, given callbacks that count creations and
 * destructions; the spawn-count string extension; the guide prompt table; the effect loader; the
 * reload key's press state; and a new weapon's ammo. Only the key test touches a shared singleton,
 * ControlManager, and it clears its binding state when it ends.
 */
using System.Collections.Generic;
using SSJJ.Battle;
using SSJJ.Pve;
using Xunit;

namespace Tests.Battle
{
    /// <summary>
    /// Rules of the battle part that its own code applies: the PVE monsters' state machine and pool,
    /// the spawn-count strings of the monster rules, and the guide's prompt table.
    /// </summary>
    public class BattleRulesTests
    {
        /// <summary>
        /// The Log list records the order in which the state machine calls Enter, Execute and Exit.
        /// </summary>
        class Owner { public List<string> Log = new List<string>(); }

        class LoggingState : BaseState<Owner>
        {
            readonly string name;
            public LoggingState(string name) { this.name = name; }
            public override void Enter(Owner o) { o.Log.Add("enter " + name); }
            public override void Execute(Owner o) { o.Log.Add("execute " + name); }
            public override void Exit(Owner o) { o.Log.Add("exit " + name); }
        }

        [Fact]
        public void StateMachineExitsTheOldStateBeforeEnteringTheNewOne()
        {
            var owner = new Owner();
            var machine = new StateMachine<Owner>(owner);
            var idle = new LoggingState("idle");
            machine.SetCurrentState(idle);
            machine.SMUpdate();
            machine.ChangeState(new LoggingState("chase"));
            machine.SMUpdate();

            // The expected log fixes three rules: SetCurrentState enters the state, each SMUpdate
            // executes only the current state, and ChangeState exits the old state before it
            // enters the new one.
            Assert.Equal(new[] { "enter idle", "execute idle", "exit idle", "enter chase", "execute chase" }, owner.Log);
            // The machine gives each state it runs the owner as its Target.
            Assert.Same(owner, idle.Target);
        }

        [Fact]
        public void PoolHandsBackAReturnedMonsterInsteadOfMakingANewOne()
        {
            int made = 0, destroyed = 0;
            // The two callbacks count creations and destructions; the last two arguments are
            // passed as null.
            var pool = UniversalPool<object>.Create(() => { made++; return new object(); }, o => destroyed++, null, null);
            object first = pool.Get();
            pool.Return(first);
            object second = pool.Get();
            pool.Get();
            pool.Destroy();

            Assert.Same(first, second);
            // The first Get creates an object (1), Return keeps it, and the second Get hands it
            // back. The third Get creates another (2), and Destroy destroys both, although neither
            // is in the pool when it runs.
            Assert.Equal(2, made);
            Assert.Equal(2, destroyed);
        }

        [Fact]
        public void SpawnCountIsANumberOrAnInclusiveRangeAndEmptyMeansNone()
        {
            Assert.Equal(3, "3".GetRandomInt());
            // An empty string gives 0 spawns rather than an error.
            Assert.Equal(0, "".GetRandomInt());
            // Fifty draws only check that every result falls within 2 to 4; they do not prove that
            // both ends are reached.
            for (int i = 0; i < 50; i++)
                Assert.InRange("2-4".GetRandomInt(), 2, 4);
        }

        [Fact]
        public void GuidePromptTableSkipsBadLinesAndGivesEmptyTextsForUnknownKeys()
        {
            var table = new NewBieGuideManager.NewBieDataTable();
            // The text mixes \r\n and \n line ends. The middle line has no | fields and must be
            // skipped without breaking the lines after it.
            table.Load("9|Title|Content|voice_1\r\nnot a line\n55|T2|C2|voice_2");

            Assert.Equal(new[] { "Title", "Content", "voice_1" }, table[9]);
            Assert.Equal("C2", table[55][1]);
            // A key that is not in the table gives three empty strings instead of throwing.
            Assert.Equal(new[] { "", "", "" }, table[7]);
        }

        [Fact]
        public void EffectLoaderReadsTheEffectsOfAFileThatOpensWithAnXmlDeclaration()
        {
            var info = SSJJ.Render.EffectLoader.Load("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<effects><effect><effectdata effect_name=\"fx_fire\" position=\"1 2 3\"/></effect></effects>");

            Assert.Equal(new[] { "fx_fire" }, info.EffectNames);
            // The space-separated position attribute "1 2 3" becomes the Vector3 (1, 2, 3).
            Assert.Equal(new[] { new UnityEngine.Vector3(1, 2, 3) }, info.EffectPositions);
        }

        [Fact]
        public void ReloadKeyPressedAgainAfterItsReleaseIsANewPress()
        {
            var control = SSJJ.Manager.ControlManager.Instance;
            SSJJ.Control.KeyBinding reload = null;
            // The first binding on KeyCode R is used; if there is none, reload stays null.
            foreach (var binding in control.KeyBindings)
                if (binding.KeyCode == UnityEngine.KeyCode.R) { reload = binding; break; }
            var cmd = new SSJJ.Model.UserCmd();

            control.OnKeyDown(UnityEngine.KeyCode.R, cmd);
            // The state is 2 after a key down and 0 after the key up, and a later down gives 2
            // again, so a press after a release counts as new.
            Assert.Equal(2, control.KeyState(reload));
            control.OnKeyUp(UnityEngine.KeyCode.R, cmd);
            Assert.Equal(0, control.KeyState(reload));
            control.OnKeyDown(UnityEngine.KeyCode.R, cmd);
            Assert.Equal(2, control.KeyState(reload));
            // This resets the singleton so R is not left pressed for later tests; it runs only if
            // every assert above passed.
            control.CleanBindingState();
        }

        [Fact]
        public void NewGoldDualUziStartsWithAFullClipAndAFullReserve()
        {
            var uzi = SSJJ.Model.Weapon.WeaponConstant.CreateWeaponFromName("double_uzi_g");

            // A weapon made from its name starts with both its clip and its reserve at their
            // maximums.
            Assert.Equal(uzi.MaxClip, uzi.Clip);
            Assert.Equal(uzi.MaxCarryClip, uzi.CarryClip);
        }
    }
}
