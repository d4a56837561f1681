/*
 * Wraps a native shape description behind an IntPtr handle and exposes its flag, eid, sid, fdInfo
 * and three float-pointer fields: pos, bounds and matrix. Each property getter and setter is a
 * single WizzardEnginePINVOKE call with the held handle. Pointer-typed getters hand back
 * non-owning wrappers, while the owned handle made by the public constructor is passed to
 * delete_WeDynamicShapeDesc once, from Dispose or the finalizer.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeDynamicShapeDesc : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable for the length of each native call that receives the
  /// pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Ownership flag. Only when it is true does Dispose call the native delete, and it is set false
  /// first.
  /// </summary>
  protected bool swigCMemOwn;

  internal WeDynamicShapeDesc(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeDynamicShapeDesc obj) {
    // A null wrapper becomes a zero handle rather than throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeDynamicShapeDesc() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock means concurrent Dispose calls cannot both see a live owned handle. After the first
    // call, the handle is zero and later calls skip straight to SuppressFinalize.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeDynamicShapeDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int flag {
    set {
      WizzardEnginePINVOKE.WeDynamicShapeDesc_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeDynamicShapeDesc_flag_get(swigCPtr);
      return ret;
    } 
  }

  public int eid {
    set {
      WizzardEnginePINVOKE.WeDynamicShapeDesc_eid_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeDynamicShapeDesc_eid_get(swigCPtr);
      return ret;
    } 
  }

  public int sid {
    set {
      WizzardEnginePINVOKE.WeDynamicShapeDesc_sid_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeDynamicShapeDesc_sid_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Stored as uint, unlike the int ids beside it. The value passes through unchanged.
  /// </summary>
  public uint fdInfo {
    set {
      WizzardEnginePINVOKE.WeDynamicShapeDesc_fdInfo_set(swigCPtr, value);
    } 
    get {
      uint ret = WizzardEnginePINVOKE.WeDynamicShapeDesc_fdInfo_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_float pos {
    set {
      // A null value reaches the native setter as a zero pointer through getCPtr.
      WizzardEnginePINVOKE.WeDynamicShapeDesc_pos_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeDynamicShapeDesc_pos_get(swigCPtr);
      // Wrapped as non-owning, so the caller may dispose the result without deleting the float
      // data it points to. A zero pointer yields null.
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float bounds {
    set {
      WizzardEnginePINVOKE.WeDynamicShapeDesc_bounds_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeDynamicShapeDesc_bounds_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float matrix {
    set {
      WizzardEnginePINVOKE.WeDynamicShapeDesc_matrix_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeDynamicShapeDesc_matrix_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// This handle is owned, so it is deleted on Dispose.
  /// </summary>
  public WeDynamicShapeDesc() : this(WizzardEnginePINVOKE.new_WeDynamicShapeDesc(), true) {
  }

}

}
