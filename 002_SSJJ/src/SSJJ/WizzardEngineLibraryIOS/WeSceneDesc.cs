/*
 * Wraps a native scene-description record: float constants, a mesh format and two byte buffers
 * with their lengths. Each one is read and written through a WizzardEnginePINVOKE call on
 * swigCPtr. meshFormat crosses the boundary as an int and is cast back to WeMeshFormat.Enum.
 * MAX_FILE_LEN is fetched from native code once, by the type initializer, and is not refreshed.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
public class WeSceneDesc : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeSceneDesc(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeSceneDesc obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeSceneDesc() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.CSharp_delete_WeSceneDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // SuppressFinalize also runs when the handle was already zero, so a disposed wrapper never
      // reaches the finalizer.
      GC.SuppressFinalize(this);
    }
  }

  public int flag {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_flag_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Float setters like this one pass the value straight through; nothing here checks its sign or
  /// range.
  /// </summary>
  public float gravity {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_gravity_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_gravity_get(swigCPtr);
      return ret;
    } 
  }

  public float staticFriction {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_staticFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_staticFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float dynamicFriction {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_dynamicFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_dynamicFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float restitution {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_restitution_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_restitution_get(swigCPtr);
      return ret;
    } 
  }

  public float bodyStaticFriction {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_bodyStaticFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_bodyStaticFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float bodyDynamicFriction {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_bodyDynamicFriction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_bodyDynamicFriction_get(swigCPtr);
      return ret;
    } 
  }

  public float bodyRestitution {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_bodyRestitution_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_bodyRestitution_get(swigCPtr);
      return ret;
    } 
  }

  public WeMeshFormat.Enum meshFormat {
    set {
      // The enum is cast to int for the native side, and an undefined value is passed along
      // unchanged.
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_meshFormat_set(swigCPtr, (int)value);
    } 
    get {
      // The cast back is unchecked, so an int with no named member still comes back as a
      // WeMeshFormat.Enum.
      WeMeshFormat.Enum ret = (WeMeshFormat.Enum)WizzardEnginePINVOKE.CSharp_WeSceneDesc_meshFormat_get(swigCPtr);
      return ret;
    } 
  }

  public int rawMeshLen {
    set {
      // This setter is a separate native call from rawMesh, and nothing here ties the length to
      // the buffer.
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_rawMeshLen_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_rawMeshLen_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_unsigned_char rawMesh {
    set {
      // Only the buffer's address is passed; a null wrapper becomes a zero address.
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_rawMesh_set(swigCPtr, SWIGTYPE_p_unsigned_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSceneDesc_rawMesh_get(swigCPtr);
      // The wrapper is non-owning, so disposing it never deletes the buffer; a zero address comes
      // back as null.
      SWIGTYPE_p_unsigned_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(cPtr, false);
      return ret;
    } 
  }

  public int extraDataLen {
    set {
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_extraDataLen_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeSceneDesc_extraDataLen_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_unsigned_char extraMeshData {
    set {
      // Same address-only handoff as rawMesh; extraDataLen is set through its own separate call.
      WizzardEnginePINVOKE.CSharp_WeSceneDesc_extraMeshData_set(swigCPtr, SWIGTYPE_p_unsigned_char.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSceneDesc_extraMeshData_get(swigCPtr);
      SWIGTYPE_p_unsigned_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(cPtr, false);
      return ret;
    } 
  }

  public WeSceneDesc() : this(WizzardEnginePINVOKE.CSharp_new_WeSceneDesc(), true) {
  }

  /// <summary>
  /// Evaluated once by the type initializer, so it costs a single native call and cannot change
  /// afterwards.
  /// </summary>
  public static readonly int MAX_FILE_LEN = WizzardEnginePINVOKE.CSharp_WeSceneDesc_MAX_FILE_LEN_get();
}

}
