/*
 * Lists the mesh formats BSP through UNITY_TRI as a nested enum. The class also wraps an owned
 * native handle, disposed like the other wrappers.
 */
namespace SSJJ.WizzardEngineLibrary {

using System;
using System.Runtime.InteropServices;

public class WeMeshFormat : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeMeshFormat(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeMeshFormat obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeMeshFormat() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          WizzardEnginePINVOKE.delete_WeMeshFormat(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeMeshFormat() : this(WizzardEnginePINVOKE.new_WeMeshFormat(), true) {
  }

  /// <summary>
  /// Members start at 1, so the default value 0 has no name. WeSceneDesc.meshFormat casts the
  /// stored int straight to this type, so an unlisted int comes back as an unnamed value rather
  /// than failing.
  /// </summary>
  public enum Enum {
    BSP = 1,
    MAX3D = 2,
    MAX3D_TRI = 3,
    UNITY_TRI = 4
  }

}

}
