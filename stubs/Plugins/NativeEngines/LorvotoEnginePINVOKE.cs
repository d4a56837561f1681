// Stand-in for the native engine library behind the SWIG layer (LorvotoEnginePINVOKE): its entry points,
// answered by the managed NativeEngine of this folder. Written from the calls of SSJJ/LorvotoEngineLibrary.
namespace SSJJ.WizzardEngineLibrary {
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Every entry point here is an ordinary static method answered by the managed NativeEngine,
  /// while SWIG's generated PINVOKE class declares them as extern methods imported from the native
  /// library with DllImport, so no native library is loaded and no call crosses into unmanaged
  /// code.
  /// </summary>
  class LorvotoEnginePINVOKE {
    public static IntPtr FloatArray_cast(HandleRef jarg1) {
      return jarg1.Handle;
    }

    public static IntPtr FloatArray_frompointer(HandleRef jarg1) {
      return jarg1.Handle;
    }

    public static float FloatArray_getitem(HandleRef jarg1, int jarg2) {
      return NativeEngine.GetFloat(jarg1, jarg2);
    }

    public static void FloatArray_setitem(HandleRef jarg1, int jarg2, float jarg3) {
      NativeEngine.Set(jarg1, jarg2, jarg3);
    }

    public static IntPtr IntArray_cast(HandleRef jarg1) {
      return jarg1.Handle;
    }

    public static IntPtr IntArray_frompointer(HandleRef jarg1) {
      return jarg1.Handle;
    }

    public static int IntArray_getitem(HandleRef jarg1, int jarg2) {
      return NativeEngine.GetInt(jarg1, jarg2);
    }

    public static void IntArray_setitem(HandleRef jarg1, int jarg2, int jarg3) {
      NativeEngine.Set(jarg1, jarg2, jarg3);
    }

    public static IntPtr UnsignedCharArray_cast(HandleRef jarg1) {
      return jarg1.Handle;
    }

    public static IntPtr UnsignedCharArray_frompointer(HandleRef jarg1) {
      return jarg1.Handle;
    }

    public static byte UnsignedCharArray_getitem(HandleRef jarg1, int jarg2) {
      return NativeEngine.GetByte(jarg1, jarg2);
    }

    public static void UnsignedCharArray_setitem(HandleRef jarg1, int jarg2, byte jarg3) {
      NativeEngine.Set(jarg1, jarg2, jarg3);
    }

    public static IntPtr WeConfig_defaultMaterialInfo_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("defaultMaterialInfo");
    }

    public static void WeConfig_defaultMaterialInfo_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("defaultMaterialInfo", jarg2, 3);
    }

    public static int WeConfig_maxBodyNum_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("maxBodyNum");
    }

    public static void WeConfig_maxBodyNum_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["maxBodyNum"] = jarg2;
    }

    public static float WeConfig_maxPenetrationDepth_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("maxPenetrationDepth");
    }

    public static void WeConfig_maxPenetrationDepth_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["maxPenetrationDepth"] = jarg2;
    }

    public static int WeConfig_maxShapesPerBody_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("maxShapesPerBody");
    }

    public static void WeConfig_maxShapesPerBody_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["maxShapesPerBody"] = jarg2;
    }

    public static float WeConfig_sceneContactOffset_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("sceneContactOffset");
    }

    public static void WeConfig_sceneContactOffset_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["sceneContactOffset"] = jarg2;
    }

    public static float WeConfig_surfaceInflation_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("surfaceInflation");
    }

    public static void WeConfig_surfaceInflation_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["surfaceInflation"] = jarg2;
    }

    public static int WeConfig_worldEntityId_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("worldEntityId");
    }

    public static void WeConfig_worldEntityId_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["worldEntityId"] = jarg2;
    }

    public static void delete_FloatArray(HandleRef jarg1) {
      NativeEngine.FreeArray(jarg1);
    }

    public static void delete_IntArray(HandleRef jarg1) {
      NativeEngine.FreeArray(jarg1);
    }

    public static void delete_UnsignedCharArray(HandleRef jarg1) {
      NativeEngine.FreeArray(jarg1);
    }

    public static void delete_WeActorType(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeConfig(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeDynamicDescFlag(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static IntPtr new_FloatArray(int jarg1) {
      return NativeEngine.NewArray(jarg1 * 4);
    }

    public static IntPtr new_IntArray(int jarg1) {
      return NativeEngine.NewArray(jarg1 * 4);
    }

    public static IntPtr new_UnsignedCharArray(int jarg1) {
      return NativeEngine.NewArray(jarg1 * 1);
    }

    public static IntPtr new_WeActorType() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeConfig() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeDynamicDescFlag() {
      return NativeEngine.NewStruct();
    }
  }
}
