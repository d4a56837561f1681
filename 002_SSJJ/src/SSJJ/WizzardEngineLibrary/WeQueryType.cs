/*
 * Names the query kinds raycast, sweep and overlap in a nested enum. The class also wraps an owned
 * native handle that is disposed like the other wrappers.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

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
          WizzardEnginePINVOKE.delete_WeQueryType(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeQueryType() : this(WizzardEnginePINVOKE.new_WeQueryType(), true) {
  }

  /// <summary>
  /// Consecutive values 0 to 2 rather than bits, so each value names exactly one kind. Casting any
  /// other int gives an unnamed member instead of an error.
  /// </summary>
  public enum Enum {
    QUERY_RAYCAST = 0,
    QUERY_SWEEP = 1,
    QUERY_OVERLAP = 2
  }

}

}
