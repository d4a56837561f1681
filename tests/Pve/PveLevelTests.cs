using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Loader;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Event;
using SSJJ.Login;
using SSJJ.Pve;
using SSJJ.Util;
using UnityEngine;
using Xunit;

namespace Tests.Pve
{
    /// <summary>
    /// Job: a PVE level started from the game data (StreamingAssets/GameData: tpl_pve_level, tpl_pve_map,
    /// tpl_pve_monster, pveMonsterRule.json) as PveLoader and PveManager start it: the level's map, its monster
    /// bundles (PveResourceList, which the Loading scene loads), the monster generator, and "StartPVE".
    /// </summary>
    public class PveLevelTests
    {
        /// <summary>The data is read from the repo's StreamingAssets, also when the tests run from an artifacts folder.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseTheReposStreamingAssets()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("SSJJ_ROOT")))
                System.Environment.SetEnvironmentVariable("SSJJ_ROOT", RepoRoot());
        }

        static string RepoRoot([System.Runtime.CompilerServices.CallerFilePath] string here = null)
        {
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(here), "..", ".."));
        }

        [Fact]
        public void StartingLevelOneSpawnsItsStartMonstersAtTheMapsPoints()
        {
            PveManager.level = 1;
            LoginManager.SceneID = tpl_pve_level.datamapWithLevelId[PveManager.level].MapId;
            var bundles = PveResourceList.GetPveSceneBundleList(LoginManager.SceneID);
            Assert.Contains("Characters/character_petrified", bundles);
            Run(FileManager.LoadStreamAssetsListFile());
            foreach (var b in bundles)
                if (b.StartsWith("Characters/character_petrified") || b.StartsWith("Characters/character_boss01"))
                    Load(b);

            var spawned = new List<KeyValuePair<tpl_pve_monster, GameObject>>();
            System.Action<tpl_pve_monster, GameObject> onSpawn = (m, go) => spawned.Add(new KeyValuePair<tpl_pve_monster, GameObject>(m, go));
            EventDispatcher.AddEventListener("GenNewMonster", onSpawn);
            try
            {
                var gener = new MonsterGener(PveManager.level);
                EventDispatcher.TriggerEvent("StartPVE");

                // "0:1|1:1|-1:1": one at point 0, one at point 1, one at a free point.
                Assert.Equal(3, spawned.Count);
                // Every 5 s the refresh spawns by the band of the live count: none live (no PveManager took
                // them) is below 3, so "3:1-2" adds one or two.
                for (int i = 0; i < 260; i++) EngineLoop.Frame(0.02f);
                EventDispatcher.TriggerEvent("EndPVEGame");
                Assert.InRange(spawned.Count, 4, 5);
                Assert.Equal("petrified", spawned[0].Key.CodeName);
                Assert.Equal(new Vector3(-600, 0, 400), spawned[0].Value.transform.position);
                Assert.Equal(new Vector3(600, 0, 400), spawned[1].Value.transform.position);
                Assert.Equal(45, gener.pveLevelData.LimitTime);
            }
            finally
            {
                EventDispatcher.RemoveEventListener("GenNewMonster", onSpawn);
            }
        }

        /// <summary>The battle result names the room's mode from the game mode table: a PVE race type (1001) has no
        /// parent mode and takes the PVE name; a mode under a parent takes its own name.</summary>
        [Fact]
        public void TheResultNamesAPveBattleByThePveNameAndAModeUnderAParentByItsOwn()
        {
            Run(FileManager.LoadStreamAssetsListFile());
            Load("Scenes/scene_lobby_data");
            var modes = SSJJ.Manager.LobbyManager.Instance.gameModelProxy;
            if (modes.Count == 0) SSJJ.Model.GameModeProxy.Instance.parseXML(modes);

            Assert.Equal(SSJJ.Model.GameModeProxy.Instance.getPveName(1001), SSJJ.Manager.LobbyManager.Instance.refreshSubGameMode(1001, 0));
            Assert.NotEqual("PVE模式名称异常", SSJJ.Manager.LobbyManager.Instance.refreshSubGameMode(1001, 0));
            Assert.Equal("团队死斗", SSJJ.Manager.LobbyManager.Instance.refreshSubGameMode(12, 0));
        }

        static void Load(string bundle)
        {
            Run(AssetManager.LoadBundle(bundle));
            Assert.True(AssetManager.IsBundleLoaded(bundle), bundle);
        }

        /// <summary>Runs a coroutine of the program on the frame loop until it ends.</summary>
        static void Run(IEnumerator routine)
        {
            bool done = false;
            MonoSingleton<CoroutineTaskManager>.Instance.StartCoroutine(Then(routine, () => done = true));
            var w = Stopwatch.StartNew();
            while (!done && w.ElapsedMilliseconds < 5000) EngineLoop.Frame(0.02f);
        }

        static IEnumerator Then(IEnumerator routine, System.Action after)
        {
            yield return MonoSingleton<CoroutineTaskManager>.Instance.StartCoroutine(routine);
            after();
        }
    }
}
