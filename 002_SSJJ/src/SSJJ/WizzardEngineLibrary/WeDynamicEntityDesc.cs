/*
 * Wraps a native entity description, held as an IntPtr handle, so C# code can read and write its
 * id, position pointer, height, forward and side extents and jump height. Each property forwards
 * to a paired _get or _set call on WizzardEnginePINVOKE with the held handle, so the wrapper
 * caches no values of its own. The public constructor takes a fresh handle and owns it. Dispose or
 * the finalizer hands an owned handle to delete_WeDynamicEntityDesc at most once and then zeroes
 * it.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeDynamicEntityDesc : IDisposable {
  /// <summary>
  /// HandleRef ties the pointer to this wrapper, so the garbage collector keeps the wrapper alive
  /// until a native call that receives it returns.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper is responsible for deleting the pointer. Dispose clears it before
  /// the delete call.
  /// </summary>
  protected bool swigCMemOwn;

  internal WeDynamicEntityDesc(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeDynamicEntityDesc obj) {
    // A null wrapper maps to a zero handle, which is how an absent object is passed on.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeDynamicEntityDesc() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zero handle means Dispose already ran or nothing was held, so a repeated call does
      // nothing here.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeDynamicEntityDesc(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int id {
    set {
      WizzardEnginePINVOKE.WeDynamicEntityDesc_id_set(swigCPtr, value);
    } 
    get {
      int ret = WizzardEnginePINVOKE.WeDynamicEntityDesc_id_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_float pos {
    set {
      WizzardEnginePINVOKE.WeDynamicEntityDesc_pos_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = WizzardEnginePINVOKE.WeDynamicEntityDesc_pos_get(swigCPtr);
      // The returned wrapper does not own the pointer (cMemoryOwn false), so disposing it never
      // deletes the floats. A zero pointer gives null.
      SWIGTYPE_p_float ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
      return ret;
    } 
  }

  public float height {
    set {
      WizzardEnginePINVOKE.WeDynamicEntityDesc_height_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeDynamicEntityDesc_height_get(swigCPtr);
      return ret;
    } 
  }

  public float forwardExtent {
    set {
      WizzardEnginePINVOKE.WeDynamicEntityDesc_forwardExtent_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeDynamicEntityDesc_forwardExtent_get(swigCPtr);
      return ret;
    } 
  }

  public float sideExtent {
    set {
      WizzardEnginePINVOKE.WeDynamicEntityDesc_sideExtent_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeDynamicEntityDesc_sideExtent_get(swigCPtr);
      return ret;
    } 
  }

  public float jumpHeight {
    set {
      WizzardEnginePINVOKE.WeDynamicEntityDesc_jumpHeight_set(swigCPtr, value);
    } 
    get {
      float ret = WizzardEnginePINVOKE.WeDynamicEntityDesc_jumpHeight_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The pointer from new_WeDynamicEntityDesc is owned, so it is deleted when this object is
  /// disposed or finalized.
  /// </summary>
  public WeDynamicEntityDesc() : this(WizzardEnginePINVOKE.new_WeDynamicEntityDesc(), true) {
  }

}

}
