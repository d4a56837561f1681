/*
 * Names two resource pools, R_POOL_BODYID and R_POOL_PTRSHAPE, in a nested enum. The class also
 * wraps an owned native handle that is released through the same Dispose pattern.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeResourceID : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeResourceID(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeResourceID obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeResourceID() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeResourceID(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeResourceID() : this(WizzardEnginePINVOKE.new_WeResourceID(), true) {
  }

  /// <summary>
  /// R_POOL_BODYID is 0, so it is also the default value of this enum type.
  /// </summary>
  public enum Enum {
    R_POOL_BODYID = 0,
    R_POOL_PTRSHAPE = 1
  }

}

}
