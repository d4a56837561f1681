/*
 * Wraps a native query description behind an IntPtr handle. It carries a flag, start and end
 * points, min and max corners, bounds, an entity id, fdInfo, a selection condition and a counted
 * list of query ids. Every property getter and setter is one WizzardEnginePINVOKE call with the
 * held handle, so values live only on the native side. Pointer-typed getters return non-owning
 * wrappers. The owned handle from the public constructor is handed to delete_WeQueryDesc once,
 * from Dispose or the finalizer.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeQueryDesc : IDisposable {
  /// <summary>
  /// HandleRef makes the garbage collector keep this wrapper alive until a native call that uses
  /// the pointer returns.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Set by the constructor that receives the pointer. Dispose calls the native delete only while
  /// this is true, and clears it first.
  /// </summary>
  protected bool swigCMemOwn;

  internal WeQueryDesc(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeQueryDesc obj) {
    // A null wrapper maps to a zero handle, so setters given null pass a zero pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeQueryDesc() {
    Dispose();
  }

  public virtual void Dispose() {
    // A second Dispose finds a zero handle and skips the delete. SuppressFinalize then stops the
    // finalizer from calling Dispose again.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeQueryDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// A plain int. Nothing here checks it against WeQueryType or WeHitFlag values.
  /// </summary>
  public int flag {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryDesc_flag_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_float start {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_start_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryDesc_start_get(swigCPtr);
      // cMemoryOwn is false, so disposing the returned wrapper leaves the native float data in
      // place. A zero pointer yields null.
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float end {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_end_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryDesc_end_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// min and max are separate float pointers. The wrapper does not relate them to each other or to
  /// bounds.
  /// </summary>
  public SWIGTYPE_p_float min {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_min_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryDesc_min_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float max {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_max_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryDesc_max_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float bounds {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_bounds_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryDesc_bounds_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public int entityId {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_entityId_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryDesc_entityId_get(swigCPtr);
      return ret;
    } 
  }

  public uint fdInfo {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_fdInfo_set(swigCPtr, value);
    } 
    get {
      uint ret = WizzardEnginePINVOKE.WeQueryDesc_fdInfo_get(swigCPtr);
      return ret;
    } 
  }

  public int selCond {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_selCond_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryDesc_selCond_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// nQueryId and queryIds are set independently. Nothing here keeps the count matching the data
  /// behind the pointer.
  /// </summary>
  public int nQueryId {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_nQueryId_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryDesc_nQueryId_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_int queryIds {
    set {
      WizzardEnginePINVOKE.WeQueryDesc_queryIds_set(swigCPtr, SWIGTYPE_p_int.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryDesc_queryIds_get(swigCPtr);
      // The non-owning int wrapper is null when the stored pointer is zero.
      SWIGTYPE_p_int ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_int(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The handle from new_WeQueryDesc is owned and is deleted on Dispose or finalization.
  /// </summary>
  public WeQueryDesc() : this(WizzardEnginePINVOKE.new_WeQueryDesc(), true) {
  }

}

}
