/*
 * A component that, on Awake, looks up a type by name in a chosen assembly and adds it to its own
 * GameObject. On Android the assembly comes from AssemblyManager, Start or SSJJ by
 * UseStartAssembly; elsewhere Assembly-CSharp is found among the app domain's loaded assemblies.
 * The three assembly properties cache their first non-null lookup.
 */
using System;
using System.Reflection;
using Loader;
using UnityEngine;

namespace Loader
{
    public class ScriptLoader : MonoBehaviour
    {
        public string ScriptName;
        public bool UseStartAssembly = false;

        private static Assembly defaultCSharpAssembly;
        /// <summary>
        /// A null result is not cached, so each read retries the lookup until it succeeds.
        /// </summary>
        public static Assembly DefaultCSharpAssembly { get { if (defaultCSharpAssembly == null) defaultCSharpAssembly = GetAssembly("Assembly-CSharp"); return defaultCSharpAssembly; } }

        private static Assembly startAssembly;
        public static Assembly StartAssembly { get { if (startAssembly == null) startAssembly = GetAssembly("Start"); return startAssembly; } }

        private static Assembly ssjjAssembly;
        public static Assembly SSJJAssembly { get { if (ssjjAssembly == null) ssjjAssembly = GetAssembly("SSJJ"); return ssjjAssembly; } }

        public static Assembly GetAssembly(string name) {
            if (PlatformManager.IsAndroid) {
                var assembly = AssemblyManager.GetAssembly(name);
                return assembly;
            } else {
                var assemblys = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var assembly in assemblys) {
                    if (assembly.GetName().Name == name) return assembly;
                }
                return null;
            }
        }

        public void Awake() {
            Assembly assembly = null;
            if (PlatformManager.IsAndroid)
                assembly = UseStartAssembly ? StartAssembly : SSJJAssembly;
            else
            {
                Debug.Log("Use default assembly");
                assembly = DefaultCSharpAssembly;
            }

            // Without ScriptName the type name comes from the scene index and object name, e.g.
            // object Hud in scene 3 gives SSJJ.3.Hud.
            var defaultName = "SSJJ." + Application.loadedLevel + "." + this.gameObject.name;
            var name = !string.IsNullOrEmpty(ScriptName) ? ScriptName : defaultName;

            Debug.Log("using assembly : " + assembly.FullName + " for " + name);

            // GetType needs the namespace-qualified name and returns null when absent, which the
            // check below logs before giving up.
            var type = assembly.GetType(name);
            if (type == null) {
                Debug.LogError("script " + name + " can not be found in assembly");
                return;
            }

            this.gameObject.AddComponent(type);
        }
    }
}
