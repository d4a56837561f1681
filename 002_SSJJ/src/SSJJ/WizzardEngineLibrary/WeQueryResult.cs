/*
 * Wraps a native query result behind an IntPtr handle and exposes a flag, a float fraction, end
 * and hitNormal float pointers, surfaceFlag, contents, and eid and sid ids. Each getter and setter
 * passes the held handle to a matching WizzardEnginePINVOKE call, so reads always come from the
 * native object and nothing is cached. Pointer getters return non-owning wrappers. An owned handle
 * from the public constructor goes to delete_WeQueryResult at most once.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeQueryResult : IDisposable {
  /// <summary>
  /// HandleRef stops the garbage collector from collecting this wrapper while a native call still
  /// uses its pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Only an owning wrapper triggers the native delete. Pointer getters on other types create
  /// wrappers with this false.
  /// </summary>
  protected bool swigCMemOwn;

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
    // Ownership is cleared and the handle zeroed inside the lock, so repeated or concurrent calls
    // delete at most once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeQueryResult(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int flag {
    set {
      WizzardEnginePINVOKE.WeQueryResult_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryResult_flag_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Read and written as a raw float. No range is enforced here.
  /// </summary>
  public float fraction {
    set {
      WizzardEnginePINVOKE.WeQueryResult_fraction_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeQueryResult_fraction_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_float end {
    set {
      WizzardEnginePINVOKE.WeQueryResult_end_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryResult_end_get(swigCPtr);
      // A zero pointer gives null. Otherwise the wrapper is non-owning, so disposing it never
      // deletes the end-point data.
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float hitNormal {
    set {
      WizzardEnginePINVOKE.WeQueryResult_hitNormal_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeQueryResult_hitNormal_get(swigCPtr);
      // Same non-owning rule as end: disposing the returned wrapper leaves the normal data alone.
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public int surfaceFlag {
    set {
      WizzardEnginePINVOKE.WeQueryResult_surfaceFlag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryResult_surfaceFlag_get(swigCPtr);
      return ret;
    } 
  }

  public int contents {
    set {
      WizzardEnginePINVOKE.WeQueryResult_contents_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryResult_contents_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// eid and sid are plain ints with separate native accessors. They mirror the eid and sid fields
  /// of WeDynamicShapeDesc by name only.
  /// </summary>
  public int eid {
    set {
      WizzardEnginePINVOKE.WeQueryResult_eid_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryResult_eid_get(swigCPtr);
      return ret;
    } 
  }

  public int sid {
    set {
      WizzardEnginePINVOKE.WeQueryResult_sid_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeQueryResult_sid_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Owned handle, deleted when this result is disposed or finalized.
  /// </summary>
  public WeQueryResult() : this(WizzardEnginePINVOKE.new_WeQueryResult(), true) {
  }

}

}
