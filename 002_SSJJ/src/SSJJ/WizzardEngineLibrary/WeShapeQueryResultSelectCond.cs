/*
 * Holds a native select-condition object behind a HandleRef and exposes its two option values as
 * an enum. The public constructor creates and owns a new native instance, and Dispose releases it
 * once under a lock, after which the handle is zero.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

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

  public virtual void Dispose() {
    lock(this) {
      // A zero handle means the object is already disposed, so only GC.SuppressFinalize runs. A
      // wrapper built with cMemoryOwn false just drops its pointer and never calls the native
      // delete.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeShapeQueryResultSelectCond(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeShapeQueryResultSelectCond() : this(WizzardEnginePINVOKE.new_WeShapeQueryResultSelectCond(), true) {
  }

  public enum Enum {
    SELCOND_STARTSOLID_FALSE = 1,
    SELCOND_CONDS_OR = 2,
  }
}

}
