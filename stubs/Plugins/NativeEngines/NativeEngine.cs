// Stand-in for the native collision engine that the SWIG layer (WizzardEnginePINVOKE, LorvotoEnginePINVOKE)
// calls: a plain managed engine. The SWIG structs live in a handle table, the SWIG arrays and the struct
// array fields are real unmanaged memory (the callers read them back with Marshal.Copy). Scenes keep the
// positions of their entities; controlled (CCT) entities move by the displacement asked, with no collision;
// queries never hit anything (fraction 1, end = the asked end).
namespace SSJJ.WizzardEngineLibrary {
  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;

  class NativeStruct {
    readonly Dictionary<string, object> values = new Dictionary<string, object>();
    readonly Dictionary<string, IntPtr> owned = new Dictionary<string, IntPtr>();

    public object this[string field] {
      get { object v; return values.TryGetValue(field, out v) ? v : null; }
      set { values[field] = value; }
    }

    public T Get<T>(string field) {
      object v = this[field];
      return v == null ? default(T) : (T)v;
    }

    // An array field (float pos[3], float matrix[16], ...): memory of its own, zeroed at first use.
    public IntPtr Pointer(string field) {
      object v = this[field];
      if (v is IntPtr && (IntPtr)v != IntPtr.Zero) return (IntPtr)v;
      IntPtr p;
      if (!owned.TryGetValue(field, out p)) {
        p = NativeEngine.Alloc(16 * sizeof(float));
        owned[field] = p;
      }
      return p;
    }

    // Setting an array field copies the values, as a C array member does.
    public void CopyFloats(string field, HandleRef src, int count) {
      if (src.Handle == IntPtr.Zero) return;
      NativeEngine.Copy(Pointer(field), src.Handle, count * sizeof(float));
    }

    public IEnumerable<KeyValuePair<string, object>> Values { get { return values; } }

    public void Free() {
      foreach (IntPtr p in owned.Values) Marshal.FreeHGlobal(p);
      owned.Clear();
    }
  }

  class NativeScene {
    public readonly Dictionary<int, float[]> controlled = new Dictionary<int, float[]>();
    public readonly Dictionary<int, float[]> dynamic = new Dictionary<int, float[]>();
    public readonly Dictionary<int, IntPtr> resources = new Dictionary<int, IntPtr>();
  }

  static class NativeEngine {
    public const int WE_UNINIT_ID = -1;
    public const int MAX_FILE_LEN = 256;
    const int RESOURCE_INTS = 128;

    static bool opened;
    static readonly NativeStruct config = new NativeStruct();

    public static IntPtr Alloc(int bytes) {
      IntPtr p = Marshal.AllocHGlobal(Math.Max(bytes, 1));
      Marshal.Copy(new byte[Math.Max(bytes, 1)], 0, p, Math.Max(bytes, 1));
      return p;
    }

    public static void Copy(IntPtr dst, IntPtr src, int bytes) {
      if (dst == IntPtr.Zero || src == IntPtr.Zero || bytes <= 0) return;
      byte[] tmp = new byte[bytes];
      Marshal.Copy(src, tmp, 0, bytes);
      Marshal.Copy(tmp, 0, dst, bytes);
    }

    static float[] ReadFloats(HandleRef p, int n) {
      float[] v = new float[n];
      if (p.Handle != IntPtr.Zero) Marshal.Copy(p.Handle, v, 0, n);
      return v;
    }

    static void WriteFloats(HandleRef p, float[] v) {
      if (p.Handle != IntPtr.Zero) Marshal.Copy(v, 0, p.Handle, v.Length);
    }

    // SWIG arrays (FloatArray, IntArray, UnsignedCharArray): the handle is the memory itself.
    public static IntPtr NewArray(int bytes) { return Alloc(bytes); }
    public static void FreeArray(HandleRef p) { if (p.Handle != IntPtr.Zero) Marshal.FreeHGlobal(p.Handle); }
    public static float GetFloat(HandleRef p, int i) { return BitConverter.Int32BitsToSingle(Marshal.ReadInt32(p.Handle, i * 4)); }
    public static int GetInt(HandleRef p, int i) { return Marshal.ReadInt32(p.Handle, i * 4); }
    public static byte GetByte(HandleRef p, int i) { return Marshal.ReadByte(p.Handle, i); }
    public static void Set(HandleRef p, int i, float v) { Marshal.WriteInt32(p.Handle, i * 4, BitConverter.SingleToInt32Bits(v)); }
    public static void Set(HandleRef p, int i, int v) { Marshal.WriteInt32(p.Handle, i * 4, v); }
    public static void Set(HandleRef p, int i, byte v) { Marshal.WriteByte(p.Handle, i, v); }

    // SWIG structs (WeConfig, WeSceneDesc, WeQueryDesc, ...): managed objects behind a handle.
    public static IntPtr NewStruct() { return GCHandle.ToIntPtr(GCHandle.Alloc(new NativeStruct())); }
    public static NativeStruct Struct(HandleRef p) { return (NativeStruct)GCHandle.FromIntPtr(p.Handle).Target; }
    public static void FreeStruct(HandleRef p) {
      if (p.Handle == IntPtr.Zero) return;
      GCHandle h = GCHandle.FromIntPtr(p.Handle);
      ((NativeStruct)h.Target).Free();
      h.Free();
    }

    static NativeScene Scene(HandleRef p) { return (NativeScene)GCHandle.FromIntPtr(p.Handle).Target; }

    public static void weOpenEngine() { opened = true; }
    public static void weCloseEngine() { opened = false; }

    public static void weGetConfig(HandleRef cfg) {
      NativeStruct s = Struct(cfg);
      foreach (KeyValuePair<string, object> kv in config.Values) s[kv.Key] = kv.Value;
    }

    public static void weSetConfig(HandleRef cfg) {
      foreach (KeyValuePair<string, object> kv in Struct(cfg).Values) config[kv.Key] = kv.Value;
    }

    // A scene is only made by an opened engine; otherwise the caller gets null.
    public static IntPtr weCreateScene(HandleRef desc) {
      if (!opened) return IntPtr.Zero;
      return GCHandle.ToIntPtr(GCHandle.Alloc(new NativeScene()));
    }

    public static void weFreeScene(HandleRef scene) {
      if (scene.Handle == IntPtr.Zero) return;
      GCHandle h = GCHandle.FromIntPtr(scene.Handle);
      foreach (IntPtr p in ((NativeScene)h.Target).resources.Values) Marshal.FreeHGlobal(p);
      h.Free();
    }

    public static bool weGetError(HandleRef scene) { return scene.Handle == IntPtr.Zero; }
    public static int weGetLastErrorCode() { return 0; }
    public static int weGetPerfInfo(HandleRef scene, HandleRef info, int n) { return 0; }
    public static void weClearPerInfo(HandleRef scene) { }

    // A scene resource is a buffer of ints the scene keeps (the query id list).
    public static IntPtr weGetResource(HandleRef scene, int id) {
      if (scene.Handle == IntPtr.Zero) return IntPtr.Zero;
      NativeScene s = Scene(scene);
      IntPtr p;
      if (!s.resources.TryGetValue(id, out p)) {
        p = Alloc(RESOURCE_INTS * 4);
        s.resources[id] = p;
      }
      return p;
    }

    public static IntPtr weVoidPtr2IntPtr(HandleRef p) { return p.Handle; }
    public static void weCopyFFF(HandleRef dst, HandleRef src) { Copy(dst.Handle, src.Handle, 3 * 4); }
    public static void weCopyFn(HandleRef dst, HandleRef src, int n) { Copy(dst.Handle, src.Handle, n * 4); }
    public static void weCopyIn(HandleRef dst, HandleRef src, int n) { Copy(dst.Handle, src.Handle, n * 4); }

    // Nothing in the scene is solid: the trace runs to its end.
    static bool Query(HandleRef desc, HandleRef result) {
      NativeStruct q = Struct(desc);
      NativeStruct r = Struct(result);
      r["flag"] = 0;
      r["fraction"] = 1.0f;
      r["eid"] = WE_UNINIT_ID;
      r["sid"] = WE_UNINIT_ID;
      r["surfaceFlag"] = 0;
      r["contents"] = 0;
      Copy(r.Pointer("end"), q.Pointer("end"), 3 * 4);
      Marshal.Copy(new float[3], 0, r.Pointer("hitNormal"), 3);
      return false;
    }

    public static bool weQuery(HandleRef scene, int type, HandleRef desc, HandleRef result) { return Query(desc, result); }
    public static bool weSimpleQuery(HandleRef scene, int type, HandleRef desc, HandleRef result) { return Query(desc, result); }

    public static int wePointInsideWaterConvex(HandleRef scene, HandleRef point) { return 0; }
    public static bool weGetWaterSurfaceOrgFromPoint(HandleRef scene, HandleRef point, HandleRef surfacePoint) { return false; }

    public static bool weAddEntity(HandleRef scene, int actorType, HandleRef desc) {
      NativeStruct d = Struct(desc);
      float[] pos = ReadFloats(new HandleRef(null, d.Pointer("pos")), 3);
      if (actorType == (int)WeActorType.Enum.Controlled) Scene(scene).controlled[d.Get<int>("id")] = pos;
      else Scene(scene).dynamic[d.Get<int>("id")] = pos;
      return true;
    }

    public static void weRemoveEntity(HandleRef scene, int id) {
      Scene(scene).controlled.Remove(id);
      Scene(scene).dynamic.Remove(id);
    }

    public static bool weSetDynamicEntityShapeContentFlag(HandleRef scene, int eid, int sid, int content) { return Scene(scene).dynamic.ContainsKey(eid); }
    public static bool weSetDynamicEntityAllShapesContentFlag(HandleRef scene, int eid, int content) { return Scene(scene).dynamic.ContainsKey(eid); }
    public static bool weAddShapeToDyanamicEntity(HandleRef scene, HandleRef shapeDesc) { return true; }
    public static void weRemoveShapeFromDynamicEntity(HandleRef scene, int eid, int sid) { }
    public static void weRemoveShapesFromDynamicEntity(HandleRef scene, int eid, uint flag) { }
    public static bool weSetDynamicEntityShape(HandleRef scene, HandleRef shapeDesc) { return true; }

    public static bool weMoveDynamicEntity(HandleRef scene, int id, HandleRef pos) {
      if (!Scene(scene).dynamic.ContainsKey(id)) return false;
      Scene(scene).dynamic[id] = ReadFloats(pos, 3);
      return true;
    }

    public static bool weUpdateDynamicEntity(HandleRef scene, int id, HandleRef pos, HandleRef shapeDesc) {
      return weMoveDynamicEntity(scene, id, pos);
    }

    public static bool weGetDynamicEntityPos(HandleRef scene, int id, HandleRef pos) {
      float[] p;
      if (!Scene(scene).dynamic.TryGetValue(id, out p)) return false;
      WriteFloats(pos, p);
      return true;
    }

    public static void weResizeCCTActor(HandleRef scene, int id, float size) { }
    public static void weResizeCCTActorHeight(HandleRef scene, int id, float height) { }
    public static void weResizeCCTActorExtents(HandleRef scene, int id, float side, float forward) { }

    public static bool weGetCCTPosition(HandleRef scene, int id, HandleRef pos) {
      float[] p;
      if (!Scene(scene).controlled.TryGetValue(id, out p)) return false;
      WriteFloats(pos, p);
      return true;
    }

    public static void weSetCCTPosition(HandleRef scene, int id, HandleRef pos) {
      Scene(scene).controlled[id] = ReadFloats(pos, 3);
    }

    // The controller moves the whole displacement (nothing blocks it) and reports where it ends.
    public static bool weCCTMoveDynamicEntity(HandleRef scene, int id, HandleRef disp, float frameTime, int mask, HandleRef filters, int filterCount, HandleRef outPos) {
      float[] p;
      if (!Scene(scene).controlled.TryGetValue(id, out p)) return false;
      float[] d = ReadFloats(disp, 3);
      for (int i = 0; i < 3; i++) p[i] += d[i];
      WriteFloats(outPos, p);
      return true;
    }
  }
}
