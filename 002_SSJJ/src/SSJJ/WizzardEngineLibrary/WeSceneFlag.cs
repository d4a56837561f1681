/*
 * Holds scene option bits, from multithreading to memory-allocation recording, in a nested enum.
 * The class also wraps an owned native handle that is disposed like the other wrappers.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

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
          WizzardEnginePINVOKE.delete_WeSceneFlag(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeSceneFlag() : this(WizzardEnginePINVOKE.new_WeSceneFlag(), true) {
  }

  /// <summary>
  /// Every member is a distinct power of two, from 1 to 16. ORing SCENE_MULTI_THREAD (1) with
  /// SCENE_SUPPORT_GPU_PHYSX (4) gives 5, and each bit can be tested back out of that int.
  /// </summary>
  public enum Enum {
    SCENE_MULTI_THREAD = 1,
    SCENE_NO_THREAD = 2,
    SCENE_SUPPORT_GPU_PHYSX = 4,
    SCENE_RENDER_ENABLE_CUDA_INTEROP = 8,
    SCENE_RECORD_MEMORY_ALLOC = 16
  }

}

}
