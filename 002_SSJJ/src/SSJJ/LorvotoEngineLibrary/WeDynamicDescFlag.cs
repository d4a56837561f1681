/*
 * Wraps an owned unmanaged object whose only public content is the nested Enum of description
 * flags. Creation and deletion follow the same owned-pointer pattern as the other wrappers.
 */
namespace SSJJ.WizzardEngineLibrary {
using System;
using System.Runtime.InteropServices;

public class WeDynamicDescFlag : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeDynamicDescFlag(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeDynamicDescFlag obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeDynamicDescFlag() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LorvotoEnginePINVOKE.delete_WeDynamicDescFlag(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeDynamicDescFlag() : this(LorvotoEnginePINVOKE.new_WeDynamicDescFlag(), true) {
  }

  /// <summary>
  /// Each member is a distinct single bit from 0x0001 to 0x0040, so members can be OR-ed together
  /// after casting. For example, DESC_POS with DESC_SCALE gives 0x0011.
  /// </summary>
  public enum Enum {
    DESC_POS  = 0x0001,
    DESC_GLOBAL_POS   = 0x0002,
    DESC_MATRIX   = 0x0004,
    DESC_BOUNDS = 0x0008,
    DESC_SCALE = 0x0010,
    DESC_CTR_LOCK = 0x0020,
    DESC_CTR_UNLOCK = 0x0040,
  }
}

}
