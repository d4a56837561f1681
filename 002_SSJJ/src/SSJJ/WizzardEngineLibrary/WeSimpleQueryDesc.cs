/*
 * Exposes the fields of a native simple-query descriptor as properties that read and write native
 * memory directly, with no managed copy. The scalar flag passes through as an int. Each vector or
 * matrix field is handed over as a raw float pointer wrapper. The public constructor allocates and
 * owns the native descriptor, and Dispose deletes it once, while wrappers built through the
 * internal constructor with cMemoryOwn false only drop the pointer.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeSimpleQueryDesc : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Wrappers built here with cMemoryOwn false point at native memory that something else owns, so
  /// disposing them never deletes it.
  /// </summary>
  internal WeSimpleQueryDesc(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null descriptor yields a zero handle rather than throwing, so native calls receive a null
  /// pointer.
  /// </summary>
  internal static HandleRef getCPtr(WeSimpleQueryDesc obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeSimpleQueryDesc() {
    Dispose();
  }

  /// <summary>
  /// Under the lock, ownership is cleared before the delete and the handle is zeroed after it. A
  /// repeated Dispose, or the finalizer after an explicit Dispose, therefore finds a zero handle
  /// and deletes nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeSimpleQueryDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Every get and set crosses into native code, so a value set here is visible to any native code
  /// that reads the same descriptor.
  /// </summary>
  public int flag { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_flag_set(swigCPtr, value);
    }

    get {
      int ret = WizzardEnginePINVOKE.WeSimpleQueryDesc_flag_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The setter passes along the pointer held by the given wrapper, or zero when value is null. The
  /// getter builds a fresh non-owning wrapper on every call, so two reads return different objects
  /// for the same address, and a zero pointer comes back as null.
  /// </summary>
  public SWIGTYPE_p_float start { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_start_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_start_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float end { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_end_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_end_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float min0 { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_min0_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_min0_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float max0 { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_max0_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_max0_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float bounds0 { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_bounds0_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_bounds0_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float min1 { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_min1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_min1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float max1 { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_max1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_max1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Same pointer handling as the other float fields. The wrapper gives no element count, so the
  /// caller must know how many floats lie behind the pointer.
  /// </summary>
  public SWIGTYPE_p_float matrix { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_matrix_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_matrix_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float pos1 { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_pos1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_pos1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public SWIGTYPE_p_float bounds1 { 
    set {
      WizzardEnginePINVOKE.WeSimpleQueryDesc_bounds1_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    }

    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeSimpleQueryDesc_bounds1_get(swigCPtr);
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The native descriptor is allocated here and owned by this wrapper, so Dispose or the finalizer
  /// deletes it.
  /// </summary>
  public WeSimpleQueryDesc() : this(WizzardEnginePINVOKE.new_WeSimpleQueryDesc(), true) {
  }

}

}
