/*
 * Defines two selection-condition bits, 1 and 2, as Enum members of an owning native wrapper.
 * Because the bits are distinct, both can be set at once (1 | 2 = 3), and each is tested with &.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
public class WeShapeQueryResultSelectCond : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeShapeQueryResultSelectCond(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeShapeQueryResultSelectCond obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeShapeQueryResultSelectCond() {
    Dispose();
  }

  /// <summary>
  /// A repeated call finds a zero handle and does nothing but SuppressFinalize.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.CSharp_delete_WeShapeQueryResultSelectCond(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum Enum {
    SELCOND_STARTSOLID_FALSE = 1,
    SELCOND_CONDS_OR = 1 << 1
  }

  /// <summary>
  /// Creates a native object owned by this wrapper.
  /// </summary>
  public WeShapeQueryResultSelectCond() : this(WizzardEnginePINVOKE.CSharp_new_WeShapeQueryResultSelectCond(), true) {
  }

}

}
