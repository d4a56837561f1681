/*
 * Wraps an unmanaged array of unsigned char elements, exposed as byte. The public constructor
 * allocates nelements items and owns them. getitem and setitem forward each index unchecked. cast
 * and frompointer convert to and from the non-owning SWIGTYPE_p_unsigned_char handle.
 */
namespace SSJJ.WizzardEngineLibrary {
using System;
using System.Runtime.InteropServices;

public class UnsignedCharArray : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal UnsignedCharArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UnsignedCharArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UnsignedCharArray() {
    Dispose();
  }

  /// <summary>
  /// The delete runs only for an owning wrapper with a non-zero handle. Zeroing the handle
  /// afterwards makes any later call, including the finalizer's, do nothing but suppress
  /// finalization.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LorvotoEnginePINVOKE.delete_UnsignedCharArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public UnsignedCharArray(int nelements) : this(LorvotoEnginePINVOKE.new_UnsignedCharArray(nelements), true) {
  }

  public byte getitem(int index) {
    byte ret = LorvotoEnginePINVOKE.UnsignedCharArray_getitem(swigCPtr, index);
    return ret;
  }

  public void setitem(int index, byte value) {
    LorvotoEnginePINVOKE.UnsignedCharArray_setitem(swigCPtr, index, value);
  }

  public SWIGTYPE_p_unsigned_char cast() {
    IntPtr cPtr = LorvotoEnginePINVOKE.UnsignedCharArray_cast(swigCPtr);
    return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(cPtr, false);
  }

  /// <summary>
  /// A zero pointer yields null; any other pointer is wrapped without ownership, so disposing the
  /// result leaves the array alive.
  /// </summary>
  public static UnsignedCharArray frompointer(SWIGTYPE_p_unsigned_char t) {
    IntPtr cPtr = LorvotoEnginePINVOKE.UnsignedCharArray_frompointer(SWIGTYPE_p_unsigned_char.getCPtr(t));
    return (cPtr == IntPtr.Zero) ? null : new UnsignedCharArray(cPtr, false);
  }

}

}
