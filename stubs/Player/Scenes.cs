// Stand-in for the scenes of the Unity project (not shipped): a scene loaded by name is built as the object
// holding its script. Loader: an object "Splash" with a RawImage and an object with Loader.LoaderScene. Every
// other scene: an object with Loader.ScriptLoader whose ScriptName is the scene's script from the table below
// (Unity sets the serialized ScriptName before Awake, so the object is built inactive and then activated).
// The scripts make the rest: objects they look up by name are made on first look-up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    static class Scenes
    {
        /// <summary>Scene name → script (type name in Assembly-CSharp); a scene with several scripts lists them with ';',
        /// each as OBJECT=SCRIPT where the code looks its object up by a name of its own (OBJECT=SCRIPT,SCRIPT: one object, two scripts).
        /// Start also holds the channel SDK's ChannelScript (ChannelManager.CurrentScript), kept for every later scene.</summary>
        static readonly Dictionary<string, string> Scripts = new Dictionary<string, string>
        {
            { "Start", "Start.StartScene;ChannelScript=SSJJ.Channel.ChannelScript,DontDestoryOnLoad" },
            { "Login", "SSJJ.Login.LoginScene" },
            { "Loading", "SSJJ.Loading.LoadingScene" },
            { "NewBieLoading", "SSJJ.Loading.NewBieLoadingScene" },
            { "Lobby", "SSJJ.Lobby.LobbyScene" },
            { "Battle", "SSJJ.Battle.BattleScene" },
            { "Map", "SSJJ.Map.MapScene" },
            { "PveScene", "PveScene=SSJJ.Pve.PveScene;PveManager=SSJJ.Pve.PveManager;PlayerMgr=SSJJ.Pve.PlayerMgr;WeaponMgr=SSJJ.Pve.WeaponMgr;TrainingUIMgr=SSJJ.Pve.TrainingUIMgr;MyPlayer=SSJJ.Pve.PveCharacterController" },
            { "NewBieScen2", "NewBieScene=SSJJ.Battle.NewBieScene3;NewBieController=SSJJ.Battle.NewBieController3" },
        };

        /// <summary>The build list (build index = position): Loader first, as the first scene Unity opens.</summary>
        public static readonly string[] Names = { "Loader", "Start", "Login", "Loading", "NewBieLoading", "Lobby", "Battle", "Map", "PveScene", "NewBieScen2" };

        public static void Build(string name, LoadSceneMode mode)
        {
            if (name == "Loader")
            {
                Program.Log("scene Loader");
                var splash = new GameObject("Splash");
                splash.AddComponent<UnityEngine.UI.RawImage>();
                AddScript(new GameObject("Loader"), "Loader.LoaderScene, Loader");
                return;
            }
            if (!Scripts.TryGetValue(name, out var script))
            {
                Program.Log("scene " + name + " (" + mode + "): no script, left empty");
                return;
            }
            Program.Log("scene " + name + " (" + mode + "), script " + script);
            var loaderType = Type.GetType("Loader.ScriptLoader, Loader");
            if (loaderType == null) { Program.Log("Loader.ScriptLoader not found: scene " + name + " stays empty"); return; }
            foreach (var entry in script.Split(';'))
            {
                var parts = entry.Split('=');
                var typeNames = parts[parts.Length - 1].Split(',');
                var go = new GameObject(parts.Length > 1 ? parts[0] : typeNames[0].Substring(typeNames[0].LastIndexOf('.') + 1));
                go.SetActive(false);
                foreach (var typeName in typeNames) loaderType.GetField("ScriptName").SetValue(go.AddComponent(loaderType), typeName);
                go.SetActive(true);
            }
        }

        static void AddScript(GameObject go, string typeName)
        {
            var t = Type.GetType(typeName);
            if (t == null) { Program.Log(typeName + " not found"); return; }
            go.AddComponent(t);
        }
    }
}
