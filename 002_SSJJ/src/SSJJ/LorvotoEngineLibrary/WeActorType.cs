/*
 * Owns an unmanaged object created by the parameterless constructor, and Dispose deletes it once.
 * The nested Enum lists the actor kinds as fixed ints.
 */
namespace SSJJ.WizzardEngineLibrary {
using System;
using System.Runtime.InteropServices;

public class WeActorType : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeActorType(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeActorType obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeActorType() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LorvotoEnginePINVOKE.delete_WeActorType(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public WeActorType() : this(LorvotoEnginePINVOKE.new_WeActorType(), true) {
  }

  /// <summary>
  /// Numbered 0 to 3. Unkown, as spelled, is the zero value, so a default-initialized Enum reads as
  /// Unkown.
  /// </summary>
  public enum Enum {
    Unkown = 0,
    Dynamic = 1,
    Static = 2,
    Controlled = 3,   
  }
  
}

}
