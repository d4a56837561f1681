/*
 * Wraps a native query-description record so managed code can read and write its fields, one
 * WizzardEnginePINVOKE call per property access; no field values are kept on the managed side. The
 * native address lives in swigCPtr. swigCMemOwn decides whether Dispose or the finalizer hands
 * that address to the native delete call. Pointer-valued fields come back as new non-owning
 * SWIGTYPE wrappers, so reading start twice yields two wrapper objects over one address.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
public class WeQueryDesc : IDisposable {
  /// <summary>
  /// HandleRef built with this keeps the wrapper reachable until each P/Invoke call returns, so the
  /// finalizer cannot run in the middle of a native call; Dispose replaces it with a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object; it is cleared before the delete
  /// call, so no later path repeats the delete.
  /// </summary>
  protected bool swigCMemOwn;

  internal WeQueryDesc(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeQueryDesc obj) {
    // A null wrapper maps to a zero handle, so passing null where a WeQueryDesc is expected sends
    // a null native pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeQueryDesc() {
    // Runs the same cleanup as an explicit Dispose, so an owned native object that was never
    // disposed is still handed to the delete call once the wrapper is collected.
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // After the first Dispose the handle is zero, so later calls skip straight to
      // SuppressFinalize.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.CSharp_delete_WeQueryDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int flag {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryDesc_flag_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_float start {
    set {
      // getCPtr of a null value yields a zero pointer, so assigning null sends a null address to
      // the native setter.
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_start_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryDesc_start_get(swigCPtr);
      // The wrapper is marked non-owning (false) and holds no reference to this object, so it does
      // not keep this WeQueryDesc alive or prevent its disposal.
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float end {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_end_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryDesc_end_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float min {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_min_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryDesc_min_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float max {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_max_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryDesc_max_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float bounds {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_bounds_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryDesc_bounds_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public int entityId {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_entityId_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryDesc_entityId_get(swigCPtr);
      return ret;
    } 
  }

  public uint fdInfo {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_fdInfo_set(swigCPtr, value);
    } 
    get {
      uint ret = WizzardEnginePINVOKE.CSharp_WeQueryDesc_fdInfo_get(swigCPtr);
      return ret;
    } 
  }

  public int selCond {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_selCond_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryDesc_selCond_get(swigCPtr);
      return ret;
    } 
  }

  public int nQueryId {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_nQueryId_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryDesc_nQueryId_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_int queryIds {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryDesc_queryIds_set(swigCPtr, SWIGTYPE_p_int.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryDesc_queryIds_get(swigCPtr);
      SWIGTYPE_p_int ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_int(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Creates a new native object and takes ownership, so Dispose or finalization deletes it.
  /// </summary>
  public WeQueryDesc() : this(WizzardEnginePINVOKE.CSharp_new_WeQueryDesc(), true) {
  }

}

}
