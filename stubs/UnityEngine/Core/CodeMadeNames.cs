// Stand-in for the engine's knowledge of the scenes (part of GameObject.Find): since the scenes are not shipped,
// Find makes an object a scene would hold on first look-up - but not one the game's code makes itself. The
// names the code gives its own objects (`new GameObject("X")`, `obj.name = "X"` with a literal) are read once
// from the game assemblies' IL; GameObject.Find of such a name answers null until the code has made it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class CodeMadeNames
    {
        static readonly HashSet<string> names = new HashSet<string>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static int assemblyCount;

        public static bool Contains(string name)
        {
            lock (names)
            {
                var all = AppDomain.CurrentDomain.GetAssemblies();
                if (all.Length != assemblyCount)
                {
                    assemblyCount = all.Length;
                    foreach (var a in all) if (!scanned.Contains(a)) { scanned.Add(a); if (IsGameAssembly(a)) Scan(a); }
                }
                return names.Contains(name);
            }
        }

        static bool IsGameAssembly(Assembly a)
        {
            if (a.IsDynamic || a == typeof(GameObject).Assembly) return false;
            var n = a.GetName().Name;
            if (n == "Player") return false;
            foreach (var r in a.GetReferencedAssemblies()) if (r.Name == "UnityEngine") return true;
            return false;
        }

        static void Scan(Assembly a)
        {
            Type[] types;
            try { types = a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var t in types)
            {
                if (t == null) continue;
                MethodBase[] methods;
                try { methods = ConcatMembers(t.GetMethods(all), t.GetConstructors(all)); }
                catch { continue; }
                foreach (var m in methods)
                {
                    byte[] il;
                    try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch { continue; }
                    if (il == null) continue;
                    for (int i = 0; i + 10 <= il.Length; i++)
                    {
                        // ldstr <string token> followed at once by newobj/call/callvirt <method token>
                        if (il[i] != 0x72 || il[i + 4] != 0x70) continue;
                        byte op = il[i + 5];
                        if (op != 0x73 && op != 0x28 && op != 0x6F) continue;
                        try
                        {
                            var callee = m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 6),
                                t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null);
                            bool makes = op == 0x73 && callee.DeclaringType == typeof(GameObject) && callee.GetParameters().Length == 1
                                || op != 0x73 && callee.Name == "set_name" && typeof(Object).IsAssignableFrom(callee.DeclaringType);
                            if (makes) names.Add(m.Module.ResolveString(BitConverter.ToInt32(il, i + 1)));
                        }
                        catch { }
                    }
                }
            }
        }

        static MethodBase[] ConcatMembers(MethodInfo[] a, ConstructorInfo[] b)
        {
            var r = new MethodBase[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }
    }
}
