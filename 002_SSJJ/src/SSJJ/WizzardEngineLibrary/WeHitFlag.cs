/*
 * Holds the named trace-result bits TRACE_NONE through TRACE_SOLVE_INITOVERLAP in a nested enum.
 * The class itself also wraps an owned native handle with the same dispose pattern as the other
 * wrappers.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeHitFlag : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeHitFlag(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeHitFlag obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeHitFlag() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeHitFlag(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeHitFlag() : this(WizzardEnginePINVOKE.new_WeHitFlag(), true) {
  }

  /// <summary>
  /// Except for 0 and 3, the values are single bits: 1, 2, 4 and 8.
  /// </summary>
  public enum Enum {
    TRACE_NONE = 0,
    TRACE_START_SOLID = 1,
    TRACE_END_SOLID = 2,
    /// <summary>
    /// 3 equals TRACE_START_SOLID | TRACE_END_SOLID (1 | 2), so a value with both of those bits set
    /// compares equal to this member.
    /// </summary>
    TRACE_ALL_SOLID = 3,
    TRACE_OVERLAP = 4,
    TRACE_SOLVE_INITOVERLAP = 8
  }

}

}
