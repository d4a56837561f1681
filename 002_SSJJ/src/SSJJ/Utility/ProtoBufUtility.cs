/*
 * Turns objects into protobuf bytes and back through a serializer class found by reflection at run
 * time. The static constructor runs once and picks the serializer and data assemblies. It then
 * creates one serializer instance and looks up its Serialize and Deserialize methods, and every
 * public method invokes those cached MethodInfo objects. GetSSJJDataType maps a short type name to
 * a type from the data assembly, and the string-based Deserialize uses it.
 */
using System;
using System.Collections.Generic;
using SSJJ.Data;
using System.IO;
using SSJJ.Util;
using System.Reflection;

namespace SSJJ.Utility
{
    public class ProtoBufUtility
    {
		static object dynamicSerializer;
		static MethodInfo serializeMethod;
		static MethodInfo deserializeMethod;
        public static Assembly SSJJData;
        static Dictionary<string, Type> dataTypePool = new Dictionary<string, Type>();

        static ProtoBufUtility()
        {
			Assembly assembly = null;
			assembly = Loader.AssemblyManager.GetAssembly("SSJJ.Serializer");
            // An assembly from AssemblyManager is kept only when its real name is
            // SSJJ.Serializer3; otherwise the loaded AppDomain assemblies are searched for that
            // name below.
            if (assembly != null && assembly.GetName().Name != "SSJJ.Serializer3")
                assembly = null;

            SSJJData = Loader.AssemblyManager.GetAssembly("SSJJ.Data");
            // On editor, PC and iOS, a loaded SSJJ.Data3 assembly replaces the one from
            // AssemblyManager; elsewhere, or if none is loaded, the AssemblyManager one stays.
            if (Loader.PlatformManager.IsEditor || Loader.PlatformManager.IsPC || Loader.PlatformManager.IsIOS)
            {
                foreach (var curAssembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (curAssembly.GetName().Name == "SSJJ.Data3")
                    {
                        SSJJData = curAssembly;
                        break;
                    }
                        
                }
            }
            

			if (assembly == null)
				foreach(var curAssembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if(curAssembly.GetName().Name == "SSJJ.Serializer3")
					{
						assembly = curAssembly;
						break;
					}
				}

			if (assembly == null)
			{
				UnityEngine.Debug.LogError("assembly SSJJ.Serializer can not be found");
				// Returning here leaves the serializer instance and both MethodInfo fields unset.
				return;
			}

			Type serializerType = null;
			try
			{
                serializerType = assembly.GetType("SSJJ.Data.ProtobufSerializer");
            }
			catch(Exception e)
			{
				UnityEngine.Debug.Log("load class SSJJ.Data.ProtobufSerializer error " + e.Message);
			}

			var cons = serializerType.GetConstructor(new Type[] { });
			dynamicSerializer = cons.Invoke(null);
			// The lookups match exact parameter lists, (Stream, object) and (Stream, object,
			// Type); any other signature yields null and only an error log.
			serializeMethod = serializerType.GetMethod("Serialize", new Type[]{typeof(Stream), typeof(object)});
			deserializeMethod = serializerType.GetMethod("Deserialize", new Type[]{typeof(Stream), typeof(object), typeof(Type)});

			if (serializeMethod == null)
				UnityEngine.Debug.LogError("method Serialize can not be found");
			if (deserializeMethod == null) 
				UnityEngine.Debug.LogError("method Deserialize can not be found");

        }

		public static byte[] Serialize(object obj)
		{
            MemoryStream stream = new MemoryStream();

            serializeMethod.Invoke(dynamicSerializer, new object[] { stream, obj });

            // Rewinding first matters: Read would otherwise start at the end and copy nothing.
            stream.Position = 0;
            var data = new byte[stream.Length];
            stream.Read(data, 0, (int)stream.Length);
            stream.Close();

            return data;
		}

        public static T Deserialize<T>(byte[] data)
        {   
			T result;
            using (new MemoryStream(data))
            {
				result = (T)deserializeMethod.Invoke(dynamicSerializer, new object[] {new MemoryStream(data), null, typeof(T) });

            }
			return result;
        }
		public static object Deserialize(byte[] data, string typestring)
		{   
			Type type = GetSSJJDataType(typestring);
			object result = null;
			using(new MemoryStream(data))
			{
				result = deserializeMethod.Invoke(dynamicSerializer, new object[] {new MemoryStream(data), null, type});
			}
			return result;
		}
        public static Type GetSSJJDataType(string type)
        {
            if (SSJJData != null)
            {
                // Results are cached by short name, null included when the type is missing, so a
                // name X is looked up as SSJJ.Data.X only once.
                if (!dataTypePool.ContainsKey(type))
                {
                    dataTypePool.Add(type,SSJJData.GetType("SSJJ.Data." + type));
                }
                return dataTypePool[type];
            }
            return null;
        }
    }
}
