/*
 * Wraps a native simple-query record whose fields are float data reached by address: start and
 * end, two numbered groups (min0, max0, bounds0 and min1, max1, bounds1), plus matrix and pos1.
 * Each access is one WizzardEnginePINVOKE call on swigCPtr. Pointer getters wrap the returned
 * address without taking ownership, and setters pass only an address, never a managed array.
 * Disposal follows swigCMemOwn, which the public constructor sets to true.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
public class WeSimpleQueryDesc : IDisposable {
  /// <summary>
  /// Dispose resets this to a zero handle; after that, every property call passes a zero handle to
  /// native code.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeSimpleQueryDesc(IntPtr cPtr, bool cMemoryOwn) {
    // Ownership is fixed at construction, and nothing else in this class sets it to true.
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeSimpleQueryDesc obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeSimpleQueryDesc() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.CSharp_delete_WeSimpleQueryDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int flag {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_flag_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_flag_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_float start {
    set {
      // The wrapper's address is passed, not its contents; null becomes a zero address.
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_start_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_start_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      // Each read creates a new non-owning wrapper, so two reads of start give distinct objects
      // over the same address, and reference equality between them is false.
      return ret;
    } 
  }

  public SWIGTYPE_p_float end {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_end_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_end_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float min0 {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_min0_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_min0_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float max0 {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_max0_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_max0_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float bounds0 {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_bounds0_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_bounds0_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float min1 {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_min1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_min1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float max1 {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_max1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_max1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float matrix {
    set {
      // matrix is exposed as a single float pointer; this wrapper does not know how many elements
      // it has.
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_matrix_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_matrix_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float pos1 {
    set {
      // pos1 has no pos0 counterpart here; it is handed over by address like the other fields.
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_pos1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_pos1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float bounds1 {
    set {
      WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_bounds1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.CSharp_WeSimpleQueryDesc_bounds1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Creates and owns a new native record. An instance made through the internal constructor with
  /// false leaves its record alone on Dispose.
  /// </summary>
  public WeSimpleQueryDesc() : this(WizzardEnginePINVOKE.CSharp_new_WeSimpleQueryDesc(), true) {
  }

}

}
