/*
 * Wraps an int array behind an unmanaged pointer, with the same ownership rules as the other array
 * wrappers. Only instances made by the public constructor free the memory. Element access forwards
 * the index unchecked, and cast and frompointer move between this wrapper and the raw
 * SWIGTYPE_p_int handle.
 */
namespace SSJJ.WizzardEngineLibrary {
using System;
using System.Runtime.InteropServices;

public class IntArray : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IntArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IntArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IntArray() {
    Dispose();
  }

  /// <summary>
  /// Deletes the array at most once. The ownership flag is cleared before the delete call, and the
  /// handle is reset to zero afterwards, so a repeat or finalizer call skips both steps.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LorvotoEnginePINVOKE.delete_IntArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public IntArray(int nelements) : this(LorvotoEnginePINVOKE.new_IntArray(nelements), true) {
  }

  public int getitem(int index) {
    int ret = LorvotoEnginePINVOKE.IntArray_getitem(swigCPtr, index);
    return ret;
  }

  public void setitem(int index, int value) {
    LorvotoEnginePINVOKE.IntArray_setitem(swigCPtr, index, value);
  }

  public SWIGTYPE_p_int cast() {
    IntPtr cPtr = LorvotoEnginePINVOKE.IntArray_cast(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_int(cPtr, false);
  }

  /// <summary>
  /// Returns null for a zero pointer; otherwise the result does not own the memory it wraps.
  /// </summary>
  public static IntArray frompointer(SWIGTYPE_p_int t) {
    IntPtr cPtr = LorvotoEnginePINVOKE.IntArray_frompointer(SWIGTYPE_p_int.getCPtr(t));
    return (cPtr == IntPtr.Zero) ? null : new IntArray(cPtr, false);
  }
}

}
