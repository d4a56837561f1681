/*
 * Wraps a native scene description behind an IntPtr handle. It exposes a flag, gravity, scene and
 * body friction and restitution values, a mesh format, and two length-plus-pointer byte buffers
 * for the raw mesh and extra mesh data. Each property is one WizzardEnginePINVOKE get or set with
 * the held handle, and meshFormat converts to and from int at that call. The public constructor
 * owns its handle, which Dispose or the finalizer hands to delete_WeSceneDesc once. MAX_FILE_LEN
 * is read from the native side once, when the type is initialized.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeSceneDesc : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable for the duration of every native call that uses the
  /// pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Dispose calls the native delete only while this is true, and sets it false first.
  /// </summary>
  protected bool swigCMemOwn;

  internal WeSceneDesc(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeSceneDesc obj) {
    // A null wrapper becomes a zero handle.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeSceneDesc() {
    Dispose();
  }

  public virtual void Dispose() {
    // After the first run the handle is zero, so later calls neither delete nor touch the pointer
    // again.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeSceneDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// A plain int. A combination of WeSceneFlag bits fits in it, but nothing here checks the value.
  /// </summary>
  public int flag {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeSceneDesc_flag_get(swigCPtr);
      return ret;
    } 
  }

  public float gravity {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_gravity_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeSceneDesc_gravity_get(swigCPtr);
      return ret;
    } 
  }

  public float staticFriction {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_staticFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeSceneDesc_staticFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float dynamicFriction {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_dynamicFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeSceneDesc_dynamicFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float restitution {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_restitution_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeSceneDesc_restitution_get(swigCPtr);
      return ret;
    } 
  }

  public float bodyStaticFriction {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_bodyStaticFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeSceneDesc_bodyStaticFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float bodyDynamicFriction {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_bodyDynamicFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeSceneDesc_bodyDynamicFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float bodyRestitution {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_bodyRestitution_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeSceneDesc_bodyRestitution_get(swigCPtr);
      return ret;
    } 
  }

  public WeMeshFormat.Enum meshFormat {
    set {
      // The enum crosses as its int value, so BSP is stored as 1 and UNITY_TRI as 4.
      WizzardEnginePINVOKE.WeSceneDesc_meshFormat_set(swigCPtr, (int)value);
    } 
    get {
      // The native int is cast without validation. A stored 0 or 5 comes back as an unnamed
      // WeMeshFormat value.
      WeMeshFormat.Enum ret = (WeMeshFormat.Enum)WizzardEnginePINVOKE.WeSceneDesc_meshFormat_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// rawMeshLen and rawMesh are set separately. The wrapper does not tie the length to the buffer
  /// behind the pointer.
  /// </summary>
  public int rawMeshLen {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_rawMeshLen_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeSceneDesc_rawMeshLen_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_unsigned_char rawMesh {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_rawMesh_set(swigCPtr, SWIGTYPE_p_unsigned_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSceneDesc_rawMesh_get(swigCPtr);
      // Non-owning byte wrapper, null for a zero pointer. Disposing it does not delete the mesh
      // bytes.
      SWIGTYPE_p_unsigned_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// extraDataLen and extraMeshData are independent accessors, so keeping the length in step with
  /// the buffer is up to the caller.
  /// </summary>
  public int extraDataLen {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_extraDataLen_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeSceneDesc_extraDataLen_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_unsigned_char extraMeshData {
    set {
      WizzardEnginePINVOKE.WeSceneDesc_extraMeshData_set(swigCPtr, SWIGTYPE_p_unsigned_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSceneDesc_extraMeshData_get(swigCPtr);
      // Like rawMesh, this getter returns null for a zero pointer and otherwise a wrapper that
      // does not own the bytes.
      SWIGTYPE_p_unsigned_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The handle from new_WeSceneDesc is owned and is deleted on Dispose or finalization.
  /// </summary>
  public WeSceneDesc() : this(WizzardEnginePINVOKE.new_WeSceneDesc(), true) {
  }

  /// <summary>
  /// Fetched once from the native getter during type initialization. Later reads return that cached
  /// value.
  /// </summary>
  public static readonly int MAX_FILE_LEN = WizzardEnginePINVOKE.WeSceneDesc_MAX_FILE_LEN_get();
}

}
