// Stand-in for the battle panel prefabs' own scripts (the prefabs are art and are not shipped): each panel the
// Battle scene puts under its "UIPool" (ButtonUI, DeathMatchUI, BattleSceneUI_MechWarrior, ...) carries, in the
// game's bundle, the game's script of the panel's name. The placeholder prefab is blank, so a panel under UIPool
// gets that script (the battle UI panel too, which leaves UIPool for the root at once; the Assembly-CSharp MonoBehaviour of the same class name, SSJJ.Battle first; the mode panels
// whose script is named otherwise by the table below) before the next frame's updates, once.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class BattlePanelScripts
    {
        static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();
        static readonly HashSet<GameObject> done = new HashSet<GameObject>();
        /// <summary>Mode panels whose script has another name than the panel.</summary>
        static readonly Dictionary<string, string> named = new Dictionary<string, string>
        {
            { "BioUI", "BattleSceneUI_BIO" }, { "BlastUI", "Blast_UI" }, { "FinalBioUI", "BattleSceneUI_FinalBio" },
            { "Gunking_UI", "GunkingUI" }, { "MechWarriorUI", "BattleSceneUI_MechWarrior" }, { "PVE_UI", "PVEUI" },
            { "RobChickenUI", "BattleSceneUI_RobChicken" }, { "BladeStrongholdUI", "BattleSceneUI_BladeStronghold" },
            { "BattleUI", "BattleSceneUI" }, { "BountyExplodeUI", "BattleSceneUI_BountyExplode" },
        };

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            EngineLoop.BeforeUpdate += Attach;
        }

        static void Attach()
        {
            foreach (var pool in GameObject.SceneObjects())
            {
                // the battle UI panel leaves UIPool for the scene's root as soon as it is made
                bool moved = pool.name == "BattleUI" && pool.standIn && pool.transform.parentRaw == null;
                if ((pool.name != "UIPool" && !moved) || pool.destroyed || pool.transform.parentRaw != null) continue;
                foreach (Transform panel in moved ? new[] { pool.transform } : (System.Collections.IEnumerable)pool.transform)
                {
                    var go = panel.gameObject;
                    if (!go.standIn || done.Contains(go)) continue;
                    done.Add(go);
                    var type = Script(go.name);
                    if (type == null) continue;
                    bool has = false;
                    foreach (var c in go.components) if (type.IsInstanceOfType(c)) has = true;
                    if (!has) go.AddComponent(type);
                }
            }
            done.RemoveWhere(g => g.destroyed);
        }

        static Type Script(string panel)
        {
            Type found;
            if (scripts.TryGetValue(panel, out found)) return found;
            string name;
            if (!named.TryGetValue(panel, out name)) name = panel;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.GetName().Name != "Assembly-CSharp") continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                    if (t != null && t.Name == name && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t)
                        && (found == null || t.Namespace == "SSJJ.Battle"))
                        found = t;
            }
            scripts[panel] = found;
            return found;
        }
    }
}
