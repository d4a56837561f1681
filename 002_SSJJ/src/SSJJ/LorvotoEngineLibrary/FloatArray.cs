/*
 * Wraps a float array held behind an unmanaged pointer. The public constructor allocates the array
 * through LorvotoEnginePINVOKE and owns it. getitem and setitem pass the index straight through,
 * with no bounds check on this side. cast exposes the raw pointer, and frompointer wraps an
 * existing pointer without taking ownership.
 */
namespace SSJJ.WizzardEngineLibrary {
using System;
using System.Runtime.InteropServices;

public class FloatArray : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal FloatArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(FloatArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FloatArray() {
    Dispose();
  }

  /// <summary>
  /// Frees the array only when this wrapper owns it. Clearing swigCMemOwn and zeroing the handle
  /// turn a second call into a no-op apart from suppressing finalization.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LorvotoEnginePINVOKE.delete_FloatArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public FloatArray(int nelements) : this(LorvotoEnginePINVOKE.new_FloatArray(nelements), true) {
  }

  public float getitem(int index) {
    float ret = LorvotoEnginePINVOKE.FloatArray_getitem(swigCPtr, index);
    return ret;
  }

  public void setitem(int index, float value) {
    LorvotoEnginePINVOKE.FloatArray_setitem(swigCPtr, index, value);
  }

  public SWIGTYPE_p_float cast() {
    IntPtr cPtr = LorvotoEnginePINVOKE.FloatArray_cast(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
  }

  /// <summary>
  /// The wrapper made here never frees the array, so its lifetime stays with whoever allocated it.
  /// </summary>
  public static FloatArray frompointer(SWIGTYPE_p_float t) {
    IntPtr cPtr = LorvotoEnginePINVOKE.FloatArray_frompointer(SWIGTYPE_p_float.getCPtr(t));
    return (cPtr == IntPtr.Zero) ? null : new FloatArray(cPtr, false);
  }

}

}
