/*
 * Encodes a query flag as a type number in the low byte plus option bits above it, with one
 * composite of several option bits.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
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
          WizzardEnginePINVOKE.CSharp_delete_WeSceneQueryFlag(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum Enum {
    QUERY_DEFAULT = 0,
    QUERY_WORLD = 1,
    QUERY_SHAPE = 2,
    QUERY_MULTI_SHAPES = 3,
    QUERY_BOX_BOX = 4,
    /// <summary>
    /// Mask for the low byte: flag &amp; 0xFF recovers the type, e.g. (QUERY_SHAPE | QUERY_ANY_HIT)
    /// = 0x202, and 0x202 &amp; 0xFF = 2, which is QUERY_SHAPE.
    /// </summary>
    QUERY_TYPE_MASK = 0xFF,
    /// <summary>
    /// Option bits start at 0x100 and stay clear of QUERY_TYPE_MASK, so they can be OR-ed with any
    /// type value without changing it.
    /// </summary>
    QUERY_OVERLAP_RECOVERY = 0x100,
    QUERY_ANY_HIT = 0x200,
    QUERY_NO_BLOCK = 0x400,
    QUERY_CACHED = 0x0800,
    QUERY_NO_END = 0x1000,
    QUERY_NO_MTDTEST = 0x2000,
    /// <summary>
    /// Composite value: 0x3E00 = 0x200 | 0x400 | 0x800 | 0x1000 | 0x2000, i.e. ANY_HIT, NO_BLOCK,
    /// CACHED, NO_END and NO_MTDTEST set together.
    /// </summary>
    QUERY_GROUND = 0x3E00
  }

  public WeSceneQueryFlag() : this(WizzardEnginePINVOKE.CSharp_new_WeSceneQueryFlag(), true) {
  }

}

}
