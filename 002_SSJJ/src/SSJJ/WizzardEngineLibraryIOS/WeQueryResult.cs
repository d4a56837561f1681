/*
 * Exposes a native query-result record field by field: every getter and setter calls
 * WizzardEnginePINVOKE directly with swigCPtr, and nothing is cached on the managed side. Only an
 * instance created by the public constructor, or given cMemoryOwn true, deletes its record on
 * Dispose or finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
public class WeQueryResult : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// With cMemoryOwn false the record belongs to someone else, and this wrapper never deletes it.
  /// </summary>
  internal WeQueryResult(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeQueryResult obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeQueryResult() {
    Dispose();
  }

  public virtual void Dispose() {
    // lock(this) makes concurrent Dispose calls on one instance run one at a time, so the
    // ownership check and the delete happen once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.CSharp_delete_WeQueryResult(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int flag {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryResult_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryResult_flag_get(swigCPtr);
      return ret;
    } 
  }

  public float fraction {
    set {
      // The float is passed by value, and no range check is made here.
      WizzardEnginePINVOKE.CSharp_WeQueryResult_fraction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.CSharp_WeQueryResult_fraction_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_float end {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryResult_end_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryResult_end_get(swigCPtr);
      // A zero native pointer yields null instead of a wrapper, so callers of end and hitNormal
      // must check for null.
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float hitNormal {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryResult_hitNormal_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeQueryResult_hitNormal_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public int surfaceFlag {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryResult_surfaceFlag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryResult_surfaceFlag_get(swigCPtr);
      return ret;
    } 
  }

  public int contents {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryResult_contents_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryResult_contents_get(swigCPtr);
      return ret;
    } 
  }

  public int eid {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryResult_eid_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryResult_eid_get(swigCPtr);
      return ret;
    } 
  }

  public int sid {
    set {
      WizzardEnginePINVOKE.CSharp_WeQueryResult_sid_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeQueryResult_sid_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Allocates a new native record that this wrapper owns.
  /// </summary>
  public WeQueryResult() : this(WizzardEnginePINVOKE.CSharp_new_WeQueryResult(), true) {
  }

}

}
