/*
 * Pairs an owning wrapper for a native object with an Enum of query kinds. The values are
 * sequential (0, 1, 2) rather than bits, so combining them gives no distinct result: QUERY_SWEEP |
 * QUERY_OVERLAP is 3, which names no member.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
public class WeQueryType : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeQueryType(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeQueryType obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeQueryType() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.CSharp_delete_WeQueryType(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum Enum {
    QUERY_RAYCAST = 0,
    QUERY_SWEEP = 1,
    QUERY_OVERLAP = 2
  }

  /// <summary>
  /// The class exposes no properties, only Enum and disposal.
  /// </summary>
  public WeQueryType() : this(WizzardEnginePINVOKE.CSharp_new_WeQueryType(), true) {
  }

}

}
