/*
 * Exposes a native physics and scene engine to C# as static methods, each of which forwards its
 * arguments to the matching WizzardEnginePINVOKE entry point. Wrapper objects are unwrapped to raw
 * pointers through their getCPtr helpers, and enum arguments are cast to int on the way in. Native
 * pointers coming back are wrapped again, with IntPtr.Zero turned into null. The scene handle
 * returned by weCreateScene is the value that most other methods take as their first argument, and
 * weFreeScene is the matching release call. No state is kept on the C# side, so every call reads
 * or changes only native state.
 */
namespace SSJJ.WizzardEngineLibraryIOS {
using System;

public class WizzardEngine {
  public static void weCopyFFF(SWIGTYPE_p_float dst, SWIGTYPE_p_float src) {
    WizzardEnginePINVOKE.CSharp_weCopyFFF(SWIGTYPE_p_float.getCPtr(dst), SWIGTYPE_p_float.getCPtr(src));
  }

  /// <summary>
  /// The element count n is passed straight through, so dst and src must each have room for at
  /// least n floats on the native side. No bounds check happens here.
  /// </summary>
  public static void weCopyFn(SWIGTYPE_p_float dst, SWIGTYPE_p_float src, int n) {
    WizzardEnginePINVOKE.CSharp_weCopyFn(SWIGTYPE_p_float.getCPtr(dst), SWIGTYPE_p_float.getCPtr(src), n);
  }

  /// <summary>
  /// Integer counterpart of weCopyFn, with n passed through unchecked in the same way.
  /// </summary>
  public static void weCopyIn(SWIGTYPE_p_int dst, SWIGTYPE_p_int src, int n) {
    WizzardEnginePINVOKE.CSharp_weCopyIn(SWIGTYPE_p_int.getCPtr(dst), SWIGTYPE_p_int.getCPtr(src), n);
  }

  /// <summary>
  /// Re-types a void handle as an int handle by asking the native side for the pointer, so the
  /// result can be read through int-based calls.
  /// </summary>
  public static SWIGTYPE_p_int weVoidPtr2IntPtr(SWIGTYPE_p_void ptr) {
    IntPtr cPtr = WizzardEnginePINVOKE.CSharp_weVoidPtr2IntPtr(SWIGTYPE_p_void.getCPtr(ptr));
    // A zero native pointer becomes null rather than a wrapper around address zero, so callers
    // must check for null. The false argument creates the wrapper without it holding the pointer,
    // so releasing the memory stays with native code.
    SWIGTYPE_p_int ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_int(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Both config calls pass only the address of config. The native side reads or writes the struct
  /// through that pointer, and no copy is made here.
  /// </summary>
  public static void weGetConfig(WeConfig config) {
    WizzardEnginePINVOKE.CSharp_weGetConfig(WeConfig.getCPtr(config));
  }

  public static void weSetConfig(WeConfig config) {
    WizzardEnginePINVOKE.CSharp_weSetConfig(WeConfig.getCPtr(config));
  }

  public static void weOpenEngine() {
    WizzardEnginePINVOKE.CSharp_weOpenEngine();
  }

  public static void weCloseEngine() {
    WizzardEnginePINVOKE.CSharp_weCloseEngine();
  }

  /// <summary>
  /// A resource is looked up by integer id within the given scene. A missing result comes back as
  /// null through the same zero-pointer check used in weCreateScene.
  /// </summary>
  public static SWIGTYPE_p_void weGetResource(SWIGTYPE_p_void scene, int id) {
    IntPtr cPtr = WizzardEnginePINVOKE.CSharp_weGetResource(SWIGTYPE_p_void.getCPtr(scene), id);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The returned handle is the scene argument for the query, entity and CCT methods below. A null
  /// return means the native side produced no scene.
  /// </summary>
  public static SWIGTYPE_p_void weCreateScene(WeSceneDesc sceneDesc) {
    IntPtr cPtr = WizzardEnginePINVOKE.CSharp_weCreateScene(WeSceneDesc.getCPtr(sceneDesc));
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// After this call the handle from weCreateScene no longer refers to a live scene, yet the C#
  /// wrapper object still exists, so it must not be passed to any other method.
  /// </summary>
  public static void weFreeScene(SWIGTYPE_p_void scene) {
    WizzardEnginePINVOKE.CSharp_weFreeScene(SWIGTYPE_p_void.getCPtr(scene));
  }

  public static bool weGetError(SWIGTYPE_p_void scene) {
    bool ret = WizzardEnginePINVOKE.CSharp_weGetError(SWIGTYPE_p_void.getCPtr(scene));
    return ret;
  }

  public static bool weQuery(SWIGTYPE_p_void scene, WeQueryType.Enum queryType, WeQueryDesc queryDesc, WeQueryResult queryResult) {
    // queryType is cast to its int value, so the C# enum values must match the native numbering.
    // The outcome is written into queryResult, and the bool reports whether the query succeeded.
    bool ret = WizzardEnginePINVOKE.CSharp_weQuery(SWIGTYPE_p_void.getCPtr(scene), (int)queryType, WeQueryDesc.getCPtr(queryDesc), WeQueryResult.getCPtr(queryResult));
    return ret;
  }

  public static bool weSimpleQuery(SWIGTYPE_p_void scene, WeQueryType.Enum queryType, WeSimpleQueryDesc queryDesc, WeQueryResult queryResult) {
    // Same as weQuery except that it takes the smaller WeSimpleQueryDesc descriptor. Results still
    // land in a WeQueryResult.
    bool ret = WizzardEnginePINVOKE.CSharp_weSimpleQuery(SWIGTYPE_p_void.getCPtr(scene), (int)queryType, WeSimpleQueryDesc.getCPtr(queryDesc), WeQueryResult.getCPtr(queryResult));
    return ret;
  }

  /// <summary>
  /// Returns an int from native code rather than a bool, so callers should treat the value as a
  /// native code and not just as true or false.
  /// </summary>
  public static int wePointInsideWaterConvex(SWIGTYPE_p_void scene, SWIGTYPE_p_float point) {
    int ret = WizzardEnginePINVOKE.CSharp_wePointInsideWaterConvex(SWIGTYPE_p_void.getCPtr(scene), SWIGTYPE_p_float.getCPtr(point));
    return ret;
  }

  /// <summary>
  /// surfacePoint is an output buffer that native code writes into. Its contents only mean
  /// something when the call returns true.
  /// </summary>
  public static bool weGetWaterSurfaceOrgFromPoint(SWIGTYPE_p_void scene, SWIGTYPE_p_float point, SWIGTYPE_p_float surfacePoint) {
    bool ret = WizzardEnginePINVOKE.CSharp_weGetWaterSurfaceOrgFromPoint(SWIGTYPE_p_void.getCPtr(scene), SWIGTYPE_p_float.getCPtr(point), SWIGTYPE_p_float.getCPtr(surfacePoint));
    return ret;
  }

  /// <summary>
  /// actorType is cast to int in the same way as queryType, and the entity is described entirely by
  /// eDesc.
  /// </summary>
  public static bool weAddEntity(SWIGTYPE_p_void scene, WeActorType.Enum actorType, WeDynamicEntityDesc eDesc) {
    bool ret = WizzardEnginePINVOKE.CSharp_weAddEntity(SWIGTYPE_p_void.getCPtr(scene), (int)actorType, WeDynamicEntityDesc.getCPtr(eDesc));
    return ret;
  }

  public static bool weSetDynamicEntityShapeContentFlag(SWIGTYPE_p_void scene, int eid, int sid, int content) {
    bool ret = WizzardEnginePINVOKE.CSharp_weSetDynamicEntityShapeContentFlag(SWIGTYPE_p_void.getCPtr(scene), eid, sid, content);
    return ret;
  }

  public static bool weSetDynamicEntityAllShapesContentFlag(SWIGTYPE_p_void scene, int eid, int content) {
    bool ret = WizzardEnginePINVOKE.CSharp_weSetDynamicEntityAllShapesContentFlag(SWIGTYPE_p_void.getCPtr(scene), eid, content);
    return ret;
  }

  public static bool weAddShapeToDyanamicEntity(SWIGTYPE_p_void scene, WeDynamicShapeDesc sDesc) {
    bool ret = WizzardEnginePINVOKE.CSharp_weAddShapeToDyanamicEntity(SWIGTYPE_p_void.getCPtr(scene), WeDynamicShapeDesc.getCPtr(sDesc));
    return ret;
  }

  public static void weRemoveShapeFromDynamicEntity(SWIGTYPE_p_void scene, int eid, int sid) {
    WizzardEnginePINVOKE.CSharp_weRemoveShapeFromDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), eid, sid);
  }

  /// <summary>
  /// Shapes are picked by filterDataInfo here, which is passed as uint. weCCTMoveDynamicEntity
  /// takes the same-named value as int, so callers converting between the two must keep the bit
  /// pattern.
  /// </summary>
  public static void weRemoveShapesFromDynamicEntity(SWIGTYPE_p_void scene, int eid, uint filterDataInfo) {
    WizzardEnginePINVOKE.CSharp_weRemoveShapesFromDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), eid, filterDataInfo);
  }

  public static bool weSetDynamicEntityShape(SWIGTYPE_p_void scene, WeDynamicShapeDesc sDesc) {
    bool ret = WizzardEnginePINVOKE.CSharp_weSetDynamicEntityShape(SWIGTYPE_p_void.getCPtr(scene), WeDynamicShapeDesc.getCPtr(sDesc));
    return ret;
  }

  public static void weRemoveEntity(SWIGTYPE_p_void scene, int id) {
    WizzardEnginePINVOKE.CSharp_weRemoveEntity(SWIGTYPE_p_void.getCPtr(scene), id);
  }

  public static bool weMoveDynamicEntity(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    bool ret = WizzardEnginePINVOKE.CSharp_weMoveDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
    return ret;
  }

  /// <summary>
  /// The three CCT resize calls take the entity id and new sizes as plain floats. Which dimensions
  /// each one changes is decided entirely on the native side.
  /// </summary>
  public static void weResizeCCTActor(SWIGTYPE_p_void scene, int id, float height) {
    WizzardEnginePINVOKE.CSharp_weResizeCCTActor(SWIGTYPE_p_void.getCPtr(scene), id, height);
  }

  public static void weResizeCCTActorHeight(SWIGTYPE_p_void scene, int id, float height) {
    WizzardEnginePINVOKE.CSharp_weResizeCCTActorHeight(SWIGTYPE_p_void.getCPtr(scene), id, height);
  }

  public static void weResizeCCTActorExtents(SWIGTYPE_p_void scene, int id, float fwdExt, float sideExt) {
    WizzardEnginePINVOKE.CSharp_weResizeCCTActorExtents(SWIGTYPE_p_void.getCPtr(scene), id, fwdExt, sideExt);
  }

  /// <summary>
  /// pos is filled by native code and is valid only when the call returns true.
  /// </summary>
  public static bool weGetCCTPosition(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    bool ret = WizzardEnginePINVOKE.CSharp_weGetCCTPosition(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
    return ret;
  }

  public static void weSetCCTPosition(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    WizzardEnginePINVOKE.CSharp_weSetCCTPosition(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
  }

  /// <summary>
  /// disp is the requested displacement and elapsedTime is passed as given. filterIds points to nId
  /// ints that are read by native code, and endPos receives the resulting position. For example,
  /// nId = 2 means the first two ints at filterIds are read.
  /// </summary>
  public static bool weCCTMoveDynamicEntity(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float disp, float elapsedTime, int filterDataInfo, SWIGTYPE_p_int filterIds, int nId, SWIGTYPE_p_float endPos) {
    bool ret = WizzardEnginePINVOKE.CSharp_weCCTMoveDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(disp), elapsedTime, filterDataInfo, SWIGTYPE_p_int.getCPtr(filterIds), nId, SWIGTYPE_p_float.getCPtr(endPos));
    return ret;
  }

  public static bool weGetDynamicEntityPos(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos) {
    bool ret = WizzardEnginePINVOKE.CSharp_weGetDynamicEntityPos(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos));
    return ret;
  }

  /// <summary>
  /// Updates position and shape in one native call, taking the same WeDynamicShapeDesc used by
  /// weSetDynamicEntityShape.
  /// </summary>
  public static bool weUpdateDynamicEntity(SWIGTYPE_p_void scene, int id, SWIGTYPE_p_float pos, WeDynamicShapeDesc sDesc) {
    bool ret = WizzardEnginePINVOKE.CSharp_weUpdateDynamicEntity(SWIGTYPE_p_void.getCPtr(scene), id, SWIGTYPE_p_float.getCPtr(pos), WeDynamicShapeDesc.getCPtr(sDesc));
    return ret;
  }

  /// <summary>
  /// Takes no scene, so the code reported comes from native state shared across all scenes rather
  /// than from one particular scene.
  /// </summary>
  public static int weGetLastErrorCode() {
    int ret = WizzardEnginePINVOKE.CSharp_weGetLastErrorCode();
    return ret;
  }

  /// <summary>
  /// bufLen tells native code how many bytes it may write into buffer, and the returned int comes
  /// back unchanged from native code.
  /// </summary>
  public static int weGetPerfInfo(SWIGTYPE_p_void scene, SWIGTYPE_p_void buffer, int bufLen) {
    int ret = WizzardEnginePINVOKE.CSharp_weGetPerfInfo(SWIGTYPE_p_void.getCPtr(scene), SWIGTYPE_p_void.getCPtr(buffer), bufLen);
    return ret;
  }

  public static void weClearPerInfo(SWIGTYPE_p_void scene) {
    WizzardEnginePINVOKE.CSharp_weClearPerInfo(SWIGTYPE_p_void.getCPtr(scene));
  }

  /// <summary>
  /// Read from native code on every access rather than cached, so the value always matches what the
  /// native library defines.
  /// </summary>
  public static int WE_UNINIT_ID { get { int ret = WizzardEnginePINVOKE.CSharp_WE_UNINIT_ID_get(); return ret; } } 

}

}
