/*
 * Wraps a native query-flag object in a managed handle and defines the bit layout for scene query
 * flags. The constructor pairs a native pointer with an ownership bit, and Dispose, whether called
 * directly or from the finalizer, deletes the native object only while that bit is set.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeSceneQueryFlag : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeSceneQueryFlag(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeSceneQueryFlag obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeSceneQueryFlag() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          // Ownership is cleared before the delete call, so a second Dispose or the finalizer will
          // not delete the same native object again.
          WizzardEnginePINVOKE.delete_WeSceneQueryFlag(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeSceneQueryFlag() : this(WizzardEnginePINVOKE.new_WeSceneQueryFlag(), true) {
  }

  public enum Enum {
    QUERY_DEFAULT = 0x00000000,
    QUERY_WORLD  = 1,
    QUERY_SHAPE  = 2,
    QUERY_MULTI_SHAPES = 3,
    QUERY_BOX_BOX = 4,
    /// <summary>
    /// The low byte holds the query type values 0 to 4. Each flag from bit 8 upward sits outside
    /// this mask, so a type and any set of flags can be OR-ed together without overlapping.
    /// </summary>
    QUERY_TYPE_MASK = 0xff,

    QUERY_OVERLAP_RECOVERY = 1 << 8,

    QUERY_ANY_HIT = 1 << 9,
    
    QUERY_NO_BLOCK = 1 << 10,

    QUERY_CACHED = 1 << 11,

    QUERY_NO_END = 1 << 12,
    QUERY_NO_MTDTEST = 1 << 13,

    /// <summary>
    /// This is the OR of bits 9 to 13: 0x200 | 0x400 | 0x800 | 0x1000 | 0x2000 = 0x3E00. Its type
    /// byte is zero.
    /// </summary>
    QUERY_GROUND = QUERY_ANY_HIT | QUERY_NO_BLOCK | QUERY_CACHED | QUERY_NO_END | QUERY_NO_MTDTEST,
  }
}

}
