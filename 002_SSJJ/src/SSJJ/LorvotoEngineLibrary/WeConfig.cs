/*
 * Wraps an owned unmanaged configuration object. The parameterless constructor creates it and
 * Dispose deletes it once. Each property getter and setter calls straight through to the unmanaged
 * fields, with no cached copy on this side. A value read back therefore reflects whatever the
 * unmanaged object currently holds, including changes made elsewhere.
 */
namespace SSJJ.WizzardEngineLibrary {
using System;
using System.Runtime.InteropServices;

public class WeConfig : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal WeConfig(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(WeConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~WeConfig() {
    Dispose();
  }

  /// <summary>
  /// Deletes the config only if this wrapper owns it. The ownership flag is cleared first and the
  /// handle zeroed afterwards, so repeat calls do nothing but suppress finalization.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LorvotoEnginePINVOKE.delete_WeConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int worldEntityId {
    set {
      LorvotoEnginePINVOKE.WeConfig_worldEntityId_set(swigCPtr, value);
    } 
    get {
      int ret = LorvotoEnginePINVOKE.WeConfig_worldEntityId_get(swigCPtr);
      return ret;
    } 
  }

  public int maxBodyNum {
    set {
      LorvotoEnginePINVOKE.WeConfig_maxBodyNum_set(swigCPtr, value);
    } 
    get {
      int ret = LorvotoEnginePINVOKE.WeConfig_maxBodyNum_get(swigCPtr);
      return ret;
    } 
  }

  public int maxShapesPerBody {
    set {
      LorvotoEnginePINVOKE.WeConfig_maxShapesPerBody_set(swigCPtr, value);
    } 
    get {
      int ret = LorvotoEnginePINVOKE.WeConfig_maxShapesPerBody_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The getter returns a new non-owning pointer wrapper on each read, or null when the stored
  /// pointer is zero. Setting null passes a zero handle through getCPtr.
  /// </summary>
  public SWIGTYPE_p_float defaultMaterialInfo {
    set {
      LorvotoEnginePINVOKE.WeConfig_defaultMaterialInfo_set(swigCPtr, SWIGTYPE_p_float.getCPtr(value));
    } 
    get {
      IntPtr cPtr = LorvotoEnginePINVOKE.WeConfig_defaultMaterialInfo_get(swigCPtr);
      return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_float(cPtr, false);
    } 
  }

  public float surfaceInflation {
    set {
      LorvotoEnginePINVOKE.WeConfig_surfaceInflation_set(swigCPtr, value);
    } 
    get {
      float ret = LorvotoEnginePINVOKE.WeConfig_surfaceInflation_get(swigCPtr);
      return ret;
    } 
  }

  // 碰撞偏移值
  public float sceneContactOffset {
    set {
      LorvotoEnginePINVOKE.WeConfig_sceneContactOffset_set(swigCPtr, value);
    } 
    get {
      float ret = LorvotoEnginePINVOKE.WeConfig_sceneContactOffset_get(swigCPtr);
      return ret;
    } 
  }

  public float maxPenetrationDepth {
    set {
      LorvotoEnginePINVOKE.WeConfig_maxPenetrationDepth_set(swigCPtr, value);
    } 
    get {
      float ret = LorvotoEnginePINVOKE.WeConfig_maxPenetrationDepth_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The instance made here owns the object, so disposing it frees the configuration.
  /// </summary>
  public WeConfig() : this(LorvotoEnginePINVOKE.new_WeConfig(), true) {
  }
}

}
