/*
 * Gathers the engine's free functions as static methods that forward straight to native entry
 * points. Each method unwraps its arguments into raw handles, where a null wrapper becomes a zero
 * pointer. Enum arguments are cast to int before the call. Any pointer that comes back is wrapped
 * without ownership, so the managed side never deletes engine-held memory. Scenes are passed
 * around as opaque void pointers from weCreateScene, and the methods keep no state between calls.
 */
namespace SSJJ.WizzardEngineLibrary {
using System;

public class WizzardEngine {
  public static void weCopyFFF(SWIGTYPE_p_float dst, SWIGTYPE_p_float src) {
    WizzardEnginePINVOKE.weCopyFFF(SWIGTYPE_p_float.getCPtr(dst), SWIGTYPE_p_float.getCPtr(src));
  }

  /// <summary>
  /// The count n goes through unchecked, so both buffers must hold at least n floats.
  /// </summary>
  public static void weCopyFn(SWIGTYPE_p_float dst, SWIGTYPE_p_float src, int n) {
    WizzardEnginePINVOKE.weCopyFn(SWIGTYPE_p_float.getCPtr(dst), SWIGTYPE_p_float.getCPtr(src), n);
  }

  public static void weCopyIn(SWIGTYPE_p_int dst, SWIGTYPE_p_int src, int n) {
    WizzardEnginePINVOKE.weCopyIn(SWIGTYPE_p_int.getCPtr(dst), SWIGTYPE_p_int.getCPtr(src), n);
  }

  /// <summary>
  /// This only rewraps the returned address as an int pointer. A zero result gives null, and the
  /// wrapper does not own the memory.
  /// </summary>
  public static SWIGTYPE_p_int weVoidPtr2IntPtr(SWIGTYPE_p_void ptr) {
    IntPtr cPtr = WizzardEnginePINVOKE.weVoidPtr2IntPtr(SWIGTYPE_p_void.getCPtr(ptr));
    SWIGTYPE_p_int ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_int(cPtr, false);
    return ret;
  }

  public static void weGetConfig(WeConfig config) {
    WizzardEnginePINVOKE.weGetConfig(WeConfig.getCPtr(config));
  }

  public static void weSetConfig(WeConfig config) {
    WizzardEnginePINVOKE.weSetConfig(WeConfig.getCPtr(config));
  }

  public static void weOpenEngine() {
    WizzardEnginePINVOKE.weOpenEngine();
  }

  public static void weCloseEngine() {
    WizzardEnginePINVOKE.weCloseEngine();
  }

  /// <summary>
  /// The resource comes back as an opaque, non-owning pointer, and a zero pointer returns null.
  /// </summary>
  public static SWIGTYPE_p_void weGetResource(SWIGTYPE_p_void scene, int id) {
    IntPtr cPtr = WizzardEnginePINVOKE.weGetResource(SWIGTYPE_p_void.getCPtr(scene), id);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// A zero pointer from the native call returns null. Otherwise the scene wrapper is built with
  /// cMemoryOwn false, so disposing or collecting it does not release the scene.
  /// </summary>
  public static SWIGTYPE_p_void weCreateScene(WeSceneDesc sceneDesc) {
    IntPtr cPtr = WizzardEnginePINVOKE.weCreateScene(WeSceneDesc.getCPtr(sceneDesc));
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  public static void weFreeScene(SWIGTYPE_p_void scene) {
    WizzardEnginePINVOKE.weFreeScene(SWIGTYPE_p_void.getCPtr(scene));
  }

  public static bool weGetError(SWIGTYPE_p_void scene) {
    bool ret = WizzardEnginePINVOKE.weGetError(SWIGTYPE_p_void.getCPtr(scene));
    return ret;
  }

  /// <summary>
  /// The query type enum is passed as its int value. The descriptor and result wrappers go by
  /// handle, so the native call can write its output into the caller's WeQueryResult.
  /// </summary>
  public static bool weQuery(SWIGTYPE_p_void scene, WeQueryType.Enum queryType, WeQueryDesc queryDesc, WeQueryResult queryResult) {
    bool ret = WizzardEnginePINVOKE.weQuery(SWIGTYPE_p_void.getCPtr(scene), (int)queryType, WeQueryDesc.getCPtr(queryDesc), WeQueryResult.getCPtr(queryResult));
    return ret;
  }

  /// <summary>
  /// This mirrors weQuery but takes the flattened WeSimpleQueryDesc, whose flag and float-pointer
  /// fields are read from native memory at call time.
  /// </summary>
  public static bool weSimpleQuery(SWIGTYPE_p_void scene, WeQueryType.Enum queryType, WeSimpleQueryDesc queryDesc, WeQueryResult queryResult) {
    bool ret = WizzardEnginePINVOKE.weSimpleQuery(SWIGTYPE_p_void.getCPtr(scene), (int)queryType, WeSimpleQueryDesc.getCPtr(queryDesc), WeQueryResult.getCPtr(queryResult));
    return ret;
  }

  public static int wePointInsideWaterConvex(SWIGTYPE_p_void scene, SWIGTYPE_p_float point) {
    int ret = WizzardEnginePINVOKE.wePointInsideWaterConvex(SWIGTYPE_p_void.getCPtr(scene), SWIGTYPE_p_float.getCPtr(point));
    return ret;
  }

  public static bool weGetWaterSurfaceOrgFromPoint(SWIGTYPE_p_void scene, SWIGTYPE_p_float point, SWIGTYPE_p_float surfacePoint) {
    bool ret = WizzardEnginePINVOKE.weGetWaterSurfaceOrgFromPoint(SWIGTYPE_p_void.getCPtr(scene), SWIGTYPE_p_float.getCPtr(point), SWIGTYPE_p_float.getCPtr(surfacePoint));
    return ret;
  }

  public static bool weAddEntity(SWIGTYPE_p_void scene, WeActorType.Enum actorType, WeDynamicEntityDesc eDesc) {
    bool ret = WizzardEnginePINVOKE.weAddEntity(SWIGTYPE_p_void.getCPtr(scene), (int)actorType, WeDynamicEntityDesc.getCPtr(eDesc));
    return ret;
  }

  public static bool weSetDynamicEntityShapeContentFlag(SWIGTYPE_p_void scene, int eid, int sid, int content) {
    bool ret = WizzardEnginePINVOKE.weSetDynamicEntityShapeContentFlag(SWIGTYPE_p_void.getCPtr(scene), eid, sid, content);
    return ret;
  }

  public static bool weSetDynamicEntityAllShapesContentFlag(SWIGTYPE_p_void scene, int eid, int content) {
    bool ret = WizzardEnginePINVOKE.weSetDynamicEntityAllShapesContentFlag(SWIGTYPE_p_void.getCPtr(scene), eid, content);
    return ret;
  }

  public static bool weAddShapeToDyanamicEntity(SWIGTYPE_p_void scene, WeDynamicShapeDesc sDesc) {
    bool ret = WizzardEnginePINVOKE.weAddShapeToDyanamicEntity(SWIGTYPE_p_void.getCPtr(scene), WeDynamicShapeDesc.getCPtr(sDesc));
    return ret;
  }

  public static void weRemoveShapeFromDynamicEntity(SWIGTYPE_p_void scene, int eid, int sid) {
    WizzardEnginePINVOKE.weRemoveShapeFromDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), eid, sid);
  }

  /// <summary>
  /// The filter value crosses as an unsigned int, unlike the int filterDataInfo taken by
  /// weCCTMoveDynamicEntity.
  /// </summary>
  public static void weRemoveShapesFromDynamicEntity(SWIGTYPE_p_void scene, int eid, uint filterDataInfo) {
    WizzardEnginePINVOKE.weRemoveShapesFromDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), eid, filterDataInfo);
  }

  public static bool weSetDynamicEntityShape(SWIGTYPE_p_void scene, WeDynamicShapeDesc sDesc) {
    bool ret = WizzardEnginePINVOKE.weSetDynamicEntityShape(SWIGTYPE_p_void.getCPtr(scene), WeDynamicShapeDesc.getCPtr(sDesc));
    return ret;
  }

  public static void weRemoveEntity(SWIGTYPE_p_void scene, int id) {
    WizzardEnginePINVOKE.weRemoveEntity(SWIGTYPE_p_void.getCPtr(scene), id);
  }

  public static bool weMoveDynamicEntity(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    bool ret = WizzardEnginePINVOKE.weMoveDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
    return ret;
  }

  public static void weResizeCCTActor(SWIGTYPE_p_void scene, int id, float height) {
    WizzardEnginePINVOKE.weResizeCCTActor(SWIGTYPE_p_void.getCPtr(scene), id, height);
  }

  public static void weResizeCCTActorHeight(SWIGTYPE_p_void scene, int id, float height) {
    WizzardEnginePINVOKE.weResizeCCTActorHeight(SWIGTYPE_p_void.getCPtr(scene), id, height);
  }

  public static void weResizeCCTActorExtents(SWIGTYPE_p_void scene, int id, float fwdExt, float sideExt) {
    WizzardEnginePINVOKE.weResizeCCTActorExtents(SWIGTYPE_p_void.getCPtr(scene), id, fwdExt, sideExt);
  }

  public static bool weGetCCTPosition(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    bool ret = WizzardEnginePINVOKE.weGetCCTPosition(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
    return ret;
  }

  public static void weSetCCTPosition(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    WizzardEnginePINVOKE.weSetCCTPosition(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
  }

  /// <summary>
  /// filterIds points at an int array, and nId is passed as its length, unchecked. disp is read
  /// through its pointer and endPos is passed the same way. The bool result is returned as the
  /// native call gives it.
  /// </summary>
  public static bool weCCTMoveDynamicEntity(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float disp, float elapsedTime, int filterDataInfo, SWIGTYPE_p_int filterIds, int nId, SWIGTYPE_p_float endPos) {
    bool ret = WizzardEnginePINVOKE.weCCTMoveDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(disp), elapsedTime, filterDataInfo, SWIGTYPE_p_int.getCPtr(filterIds), nId, SWIGTYPE_p_float.getCPtr(endPos));
    return ret;
  }

  public static bool weGetDynamicEntityPos(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    bool ret = WizzardEnginePINVOKE.weGetDynamicEntityPos(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
    return ret;
  }

  public static bool weUpdateDynamicEntity(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos, WeDynamicShapeDesc sDesc) {
    bool ret = WizzardEnginePINVOKE.weUpdateDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos), WeDynamicShapeDesc.getCPtr(sDesc));
    return ret;
  }

  /// <summary>
  /// The code is read from native state and not tied to any scene argument.
  /// </summary>
  public static int weGetLastErrorCode() {
    int ret = WizzardEnginePINVOKE.weGetLastErrorCode();
    return ret;
  }

  /// <summary>
  /// The buffer and its length go through as given. The returned int comes back unchanged.
  /// </summary>
  public static int weGetPerfInfo(SWIGTYPE_p_void scene, SWIGTYPE_p_void buffer, int bufLen) {
    int ret = WizzardEnginePINVOKE.weGetPerfInfo(SWIGTYPE_p_void.getCPtr(scene), SWIGTYPE_p_void.getCPtr(buffer), bufLen);
    return ret;
  }

  public static void weClearPerInfo(SWIGTYPE_p_void scene) {
    WizzardEnginePINVOKE.weClearPerInfo(SWIGTYPE_p_void.getCPtr(scene));
  }

  /// <summary>
  /// Each read calls into native code, so the value is never cached on the managed side.
  /// </summary>
  public static int WE_UNINIT_ID {
    get {
      int ret = WizzardEnginePINVOKE.WE_UNINIT_ID_get();
      return ret;
    } 
  }

}

}
