/*
 * Lists scene creation options as single-bit Enum values, so they combine with |. For example,
 * SCENE_MULTI_THREAD | SCENE_SUPPORT_GPU_PHYSX is 1 + 4 = 5, and a single option is tested with
 * (value & bit) != 0. The class itself is an owning wrapper with no fields.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {
public class WeSceneFlag : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeSceneFlag(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeSceneFlag obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeSceneFlag() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.CSharp_delete_WeSceneFlag(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum Enum {
    SCENE_MULTI_THREAD = 1,
    SCENE_NO_THREAD = 1 << 1,
    SCENE_SUPPORT_GPU_PHYSX = 1 << 2,
    SCENE_RENDER_ENABLE_CUDA_INTEROP = 1 << 3,
    SCENE_RECORD_MEMORY_ALLOC = 1 << 4
  }

  /// <summary>
  /// Allocates a native object that this wrapper deletes on Dispose.
  /// </summary>
  public WeSceneFlag() : this(WizzardEnginePINVOKE.CSharp_new_WeSceneFlag(), true) {
  }

}

}
