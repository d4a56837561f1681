/*
 * Holds an Enum of two resource pool identifiers next to the usual owning wrapper for a native
 * object, which has no readable fields here. The values 0 and 1 are plain indices, not bit flags.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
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
          // Reached only for an owning wrapper whose handle is not zero.
          WizzardEnginePINVOKE.CSharp_delete_WeResourceID(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum Enum {
    R_POOL_BODYID = 0,
    R_POOL_PTRSHAPE = 1
  }

  public WeResourceID() : this(WizzardEnginePINVOKE.CSharp_new_WeResourceID(), true) {
  }

}

}
