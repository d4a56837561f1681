// Stand-in for the native engine library behind the SWIG layer (WizzardEnginePINVOKE): its entry points,
// answered by the managed NativeEngine of this folder. Written from the calls of SSJJ/WizzardEngineLibrary.
namespace SSJJ.WizzardEngineLibrary {
  using System;
  using System.Runtime.InteropServices;

  class WizzardEnginePINVOKE {
    public static int WE_UNINIT_ID_get() {
      return NativeEngine.WE_UNINIT_ID;
    }

    public static float WeDynamicEntityDesc_forwardExtent_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("forwardExtent");
    }

    public static void WeDynamicEntityDesc_forwardExtent_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["forwardExtent"] = jarg2;
    }

    public static float WeDynamicEntityDesc_height_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("height");
    }

    public static void WeDynamicEntityDesc_height_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["height"] = jarg2;
    }

    public static int WeDynamicEntityDesc_id_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("id");
    }

    public static void WeDynamicEntityDesc_id_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["id"] = jarg2;
    }

    public static float WeDynamicEntityDesc_jumpHeight_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("jumpHeight");
    }

    public static void WeDynamicEntityDesc_jumpHeight_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["jumpHeight"] = jarg2;
    }

    public static IntPtr WeDynamicEntityDesc_pos_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("pos");
    }

    public static void WeDynamicEntityDesc_pos_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("pos", jarg2, 3);
    }

    public static float WeDynamicEntityDesc_sideExtent_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("sideExtent");
    }

    public static void WeDynamicEntityDesc_sideExtent_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["sideExtent"] = jarg2;
    }

    public static IntPtr WeDynamicShapeDesc_bounds_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("bounds");
    }

    public static void WeDynamicShapeDesc_bounds_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("bounds", jarg2, 3);
    }

    public static int WeDynamicShapeDesc_eid_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("eid");
    }

    public static void WeDynamicShapeDesc_eid_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["eid"] = jarg2;
    }

    public static uint WeDynamicShapeDesc_fdInfo_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<uint>("fdInfo");
    }

    public static void WeDynamicShapeDesc_fdInfo_set(HandleRef jarg1, uint jarg2) {
      NativeEngine.Struct(jarg1)["fdInfo"] = jarg2;
    }

    public static int WeDynamicShapeDesc_flag_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("flag");
    }

    public static void WeDynamicShapeDesc_flag_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["flag"] = jarg2;
    }

    public static IntPtr WeDynamicShapeDesc_matrix_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("matrix");
    }

    public static void WeDynamicShapeDesc_matrix_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("matrix", jarg2, 16);
    }

    public static IntPtr WeDynamicShapeDesc_pos_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("pos");
    }

    public static void WeDynamicShapeDesc_pos_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("pos", jarg2, 3);
    }

    public static int WeDynamicShapeDesc_sid_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("sid");
    }

    public static void WeDynamicShapeDesc_sid_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["sid"] = jarg2;
    }

    public static IntPtr WeQueryDesc_bounds_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("bounds");
    }

    public static void WeQueryDesc_bounds_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("bounds", jarg2, 3);
    }

    public static IntPtr WeQueryDesc_end_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("end");
    }

    public static void WeQueryDesc_end_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("end", jarg2, 3);
    }

    public static int WeQueryDesc_entityId_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("entityId");
    }

    public static void WeQueryDesc_entityId_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["entityId"] = jarg2;
    }

    public static uint WeQueryDesc_fdInfo_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<uint>("fdInfo");
    }

    public static void WeQueryDesc_fdInfo_set(HandleRef jarg1, uint jarg2) {
      NativeEngine.Struct(jarg1)["fdInfo"] = jarg2;
    }

    public static int WeQueryDesc_flag_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("flag");
    }

    public static void WeQueryDesc_flag_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["flag"] = jarg2;
    }

    public static IntPtr WeQueryDesc_max_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("max");
    }

    public static void WeQueryDesc_max_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("max", jarg2, 3);
    }

    public static IntPtr WeQueryDesc_min_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("min");
    }

    public static void WeQueryDesc_min_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("min", jarg2, 3);
    }

    public static int WeQueryDesc_nQueryId_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("nQueryId");
    }

    public static void WeQueryDesc_nQueryId_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["nQueryId"] = jarg2;
    }

    /// <summary>
    /// Unlike a C pointer member, which gives back exactly what was set, a field never set or set
    /// to null gives a zeroed buffer of 16 floats in this stub.
    /// </summary>
    public static IntPtr WeQueryDesc_queryIds_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("queryIds");
    }

    public static void WeQueryDesc_queryIds_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1)["queryIds"] = jarg2.Handle;
    }

    public static int WeQueryDesc_selCond_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("selCond");
    }

    public static void WeQueryDesc_selCond_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["selCond"] = jarg2;
    }

    public static IntPtr WeQueryDesc_start_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("start");
    }

    public static void WeQueryDesc_start_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("start", jarg2, 3);
    }

    public static int WeQueryResult_contents_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("contents");
    }

    public static void WeQueryResult_contents_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["contents"] = jarg2;
    }

    public static int WeQueryResult_eid_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("eid");
    }

    public static void WeQueryResult_eid_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["eid"] = jarg2;
    }

    public static IntPtr WeQueryResult_end_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("end");
    }

    public static void WeQueryResult_end_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("end", jarg2, 3);
    }

    public static int WeQueryResult_flag_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("flag");
    }

    public static void WeQueryResult_flag_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["flag"] = jarg2;
    }

    public static float WeQueryResult_fraction_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("fraction");
    }

    public static void WeQueryResult_fraction_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["fraction"] = jarg2;
    }

    public static IntPtr WeQueryResult_hitNormal_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("hitNormal");
    }

    public static void WeQueryResult_hitNormal_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("hitNormal", jarg2, 3);
    }

    public static int WeQueryResult_sid_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("sid");
    }

    public static void WeQueryResult_sid_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["sid"] = jarg2;
    }

    public static int WeQueryResult_surfaceFlag_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("surfaceFlag");
    }

    public static void WeQueryResult_surfaceFlag_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["surfaceFlag"] = jarg2;
    }

    public static int WeSceneDesc_MAX_FILE_LEN_get() {
      return NativeEngine.MAX_FILE_LEN;
    }

    public static float WeSceneDesc_bodyDynamicFriction_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("bodyDynamicFriction");
    }

    public static void WeSceneDesc_bodyDynamicFriction_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["bodyDynamicFriction"] = jarg2;
    }

    public static float WeSceneDesc_bodyRestitution_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("bodyRestitution");
    }

    public static void WeSceneDesc_bodyRestitution_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["bodyRestitution"] = jarg2;
    }

    public static float WeSceneDesc_bodyStaticFriction_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("bodyStaticFriction");
    }

    public static void WeSceneDesc_bodyStaticFriction_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["bodyStaticFriction"] = jarg2;
    }

    public static float WeSceneDesc_dynamicFriction_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("dynamicFriction");
    }

    public static void WeSceneDesc_dynamicFriction_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["dynamicFriction"] = jarg2;
    }

    public static int WeSceneDesc_extraDataLen_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("extraDataLen");
    }

    public static void WeSceneDesc_extraDataLen_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["extraDataLen"] = jarg2;
    }

    /// <summary>
    /// As with queryIds, a field never set or set to null gives a zeroed 16-float buffer here, not
    /// the null a C pointer member would hold.
    /// </summary>
    public static IntPtr WeSceneDesc_extraMeshData_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("extraMeshData");
    }

    public static void WeSceneDesc_extraMeshData_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1)["extraMeshData"] = jarg2.Handle;
    }

    public static int WeSceneDesc_flag_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("flag");
    }

    public static void WeSceneDesc_flag_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["flag"] = jarg2;
    }

    public static float WeSceneDesc_gravity_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("gravity");
    }

    public static void WeSceneDesc_gravity_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["gravity"] = jarg2;
    }

    public static int WeSceneDesc_meshFormat_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("meshFormat");
    }

    public static void WeSceneDesc_meshFormat_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["meshFormat"] = jarg2;
    }

    public static int WeSceneDesc_rawMeshLen_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("rawMeshLen");
    }

    public static void WeSceneDesc_rawMeshLen_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["rawMeshLen"] = jarg2;
    }

    /// <summary>
    /// As with queryIds, a field never set or set to null gives a zeroed 16-float buffer here, not
    /// the null a C pointer member would hold.
    /// </summary>
    public static IntPtr WeSceneDesc_rawMesh_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("rawMesh");
    }

    public static void WeSceneDesc_rawMesh_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1)["rawMesh"] = jarg2.Handle;
    }

    public static float WeSceneDesc_restitution_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("restitution");
    }

    public static void WeSceneDesc_restitution_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["restitution"] = jarg2;
    }

    public static float WeSceneDesc_staticFriction_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<float>("staticFriction");
    }

    public static void WeSceneDesc_staticFriction_set(HandleRef jarg1, float jarg2) {
      NativeEngine.Struct(jarg1)["staticFriction"] = jarg2;
    }

    public static IntPtr WeSimpleQueryDesc_bounds0_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("bounds0");
    }

    public static void WeSimpleQueryDesc_bounds0_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("bounds0", jarg2, 3);
    }

    public static IntPtr WeSimpleQueryDesc_bounds1_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("bounds1");
    }

    public static void WeSimpleQueryDesc_bounds1_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("bounds1", jarg2, 3);
    }

    public static IntPtr WeSimpleQueryDesc_end_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("end");
    }

    public static void WeSimpleQueryDesc_end_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("end", jarg2, 3);
    }

    public static int WeSimpleQueryDesc_flag_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Get<int>("flag");
    }

    public static void WeSimpleQueryDesc_flag_set(HandleRef jarg1, int jarg2) {
      NativeEngine.Struct(jarg1)["flag"] = jarg2;
    }

    public static IntPtr WeSimpleQueryDesc_matrix_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("matrix");
    }

    public static void WeSimpleQueryDesc_matrix_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("matrix", jarg2, 16);
    }

    public static IntPtr WeSimpleQueryDesc_max0_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("max0");
    }

    public static void WeSimpleQueryDesc_max0_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("max0", jarg2, 3);
    }

    public static IntPtr WeSimpleQueryDesc_max1_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("max1");
    }

    public static void WeSimpleQueryDesc_max1_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("max1", jarg2, 3);
    }

    public static IntPtr WeSimpleQueryDesc_min0_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("min0");
    }

    public static void WeSimpleQueryDesc_min0_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("min0", jarg2, 3);
    }

    public static IntPtr WeSimpleQueryDesc_min1_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("min1");
    }

    public static void WeSimpleQueryDesc_min1_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("min1", jarg2, 3);
    }

    public static IntPtr WeSimpleQueryDesc_pos1_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("pos1");
    }

    public static void WeSimpleQueryDesc_pos1_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("pos1", jarg2, 3);
    }

    public static IntPtr WeSimpleQueryDesc_start_get(HandleRef jarg1) {
      return NativeEngine.Struct(jarg1).Pointer("start");
    }

    public static void WeSimpleQueryDesc_start_set(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.Struct(jarg1).CopyFloats("start", jarg2, 3);
    }

    public static void delete_WeDynamicEntityDesc(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeDynamicShapeDesc(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeHitFlag(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeMeshFormat(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeQueryDesc(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeQueryResult(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeQueryType(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeResourceID(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeSceneDesc(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeSceneFlag(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeSceneQueryFlag(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeShapeQueryResultSelectCond(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static void delete_WeSimpleQueryDesc(HandleRef jarg1) {
      NativeEngine.FreeStruct(jarg1);
    }

    public static IntPtr new_WeDynamicEntityDesc() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeDynamicShapeDesc() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeHitFlag() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeMeshFormat() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeQueryDesc() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeQueryResult() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeQueryType() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeResourceID() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeSceneDesc() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeSceneFlag() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeSceneQueryFlag() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeShapeQueryResultSelectCond() {
      return NativeEngine.NewStruct();
    }

    public static IntPtr new_WeSimpleQueryDesc() {
      return NativeEngine.NewStruct();
    }

    public static bool weAddEntity(HandleRef jarg1, int jarg2, HandleRef jarg3) {
      return NativeEngine.weAddEntity(jarg1, jarg2, jarg3);
    }

    public static bool weAddShapeToDyanamicEntity(HandleRef jarg1, HandleRef jarg2) {
      return NativeEngine.weAddShapeToDyanamicEntity(jarg1, jarg2);
    }

    public static bool weCCTMoveDynamicEntity(HandleRef jarg1, int jarg2, HandleRef jarg3, float jarg4, int jarg5, HandleRef jarg6, int jarg7, HandleRef jarg8) {
      return NativeEngine.weCCTMoveDynamicEntity(jarg1, jarg2, jarg3, jarg4, jarg5, jarg6, jarg7, jarg8);
    }

    public static void weClearPerInfo(HandleRef jarg1) {
      NativeEngine.weClearPerInfo(jarg1);
    }

    public static void weCloseEngine() {
      NativeEngine.weCloseEngine();
    }

    public static void weCopyFFF(HandleRef jarg1, HandleRef jarg2) {
      NativeEngine.weCopyFFF(jarg1, jarg2);
    }

    public static void weCopyFn(HandleRef jarg1, HandleRef jarg2, int jarg3) {
      NativeEngine.weCopyFn(jarg1, jarg2, jarg3);
    }

    public static void weCopyIn(HandleRef jarg1, HandleRef jarg2, int jarg3) {
      NativeEngine.weCopyIn(jarg1, jarg2, jarg3);
    }

    public static IntPtr weCreateScene(HandleRef jarg1) {
      return NativeEngine.weCreateScene(jarg1);
    }

    public static void weFreeScene(HandleRef jarg1) {
      NativeEngine.weFreeScene(jarg1);
    }

    public static bool weGetCCTPosition(HandleRef jarg1, int jarg2, HandleRef jarg3) {
      return NativeEngine.weGetCCTPosition(jarg1, jarg2, jarg3);
    }

    public static void weGetConfig(HandleRef jarg1) {
      NativeEngine.weGetConfig(jarg1);
    }

    public static bool weGetDynamicEntityPos(HandleRef jarg1, int jarg2, HandleRef jarg3) {
      return NativeEngine.weGetDynamicEntityPos(jarg1, jarg2, jarg3);
    }

    public static bool weGetError(HandleRef jarg1) {
      return NativeEngine.weGetError(jarg1);
    }

    public static int weGetLastErrorCode() {
      return NativeEngine.weGetLastErrorCode();
    }

    public static int weGetPerfInfo(HandleRef jarg1, HandleRef jarg2, int jarg3) {
      return NativeEngine.weGetPerfInfo(jarg1, jarg2, jarg3);
    }

    public static IntPtr weGetResource(HandleRef jarg1, int jarg2) {
      return NativeEngine.weGetResource(jarg1, jarg2);
    }

    public static bool weGetWaterSurfaceOrgFromPoint(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) {
      return NativeEngine.weGetWaterSurfaceOrgFromPoint(jarg1, jarg2, jarg3);
    }

    public static bool weMoveDynamicEntity(HandleRef jarg1, int jarg2, HandleRef jarg3) {
      return NativeEngine.weMoveDynamicEntity(jarg1, jarg2, jarg3);
    }

    public static void weOpenEngine() {
      NativeEngine.weOpenEngine();
    }

    public static int wePointInsideWaterConvex(HandleRef jarg1, HandleRef jarg2) {
      return NativeEngine.wePointInsideWaterConvex(jarg1, jarg2);
    }

    public static bool weQuery(HandleRef jarg1, int jarg2, HandleRef jarg3, HandleRef jarg4) {
      return NativeEngine.weQuery(jarg1, jarg2, jarg3, jarg4);
    }

    public static void weRemoveEntity(HandleRef jarg1, int jarg2) {
      NativeEngine.weRemoveEntity(jarg1, jarg2);
    }

    public static void weRemoveShapeFromDynamicEntity(HandleRef jarg1, int jarg2, int jarg3) {
      NativeEngine.weRemoveShapeFromDynamicEntity(jarg1, jarg2, jarg3);
    }

    public static void weRemoveShapesFromDynamicEntity(HandleRef jarg1, int jarg2, uint jarg3) {
      NativeEngine.weRemoveShapesFromDynamicEntity(jarg1, jarg2, jarg3);
    }

    public static void weResizeCCTActor(HandleRef jarg1, int jarg2, float jarg3) {
      NativeEngine.weResizeCCTActor(jarg1, jarg2, jarg3);
    }

    public static void weResizeCCTActorExtents(HandleRef jarg1, int jarg2, float jarg3, float jarg4) {
      NativeEngine.weResizeCCTActorExtents(jarg1, jarg2, jarg3, jarg4);
    }

    public static void weResizeCCTActorHeight(HandleRef jarg1, int jarg2, float jarg3) {
      NativeEngine.weResizeCCTActorHeight(jarg1, jarg2, jarg3);
    }

    public static void weSetCCTPosition(HandleRef jarg1, int jarg2, HandleRef jarg3) {
      NativeEngine.weSetCCTPosition(jarg1, jarg2, jarg3);
    }

    public static void weSetConfig(HandleRef jarg1) {
      NativeEngine.weSetConfig(jarg1);
    }

    public static bool weSetDynamicEntityAllShapesContentFlag(HandleRef jarg1, int jarg2, int jarg3) {
      return NativeEngine.weSetDynamicEntityAllShapesContentFlag(jarg1, jarg2, jarg3);
    }

    public static bool weSetDynamicEntityShape(HandleRef jarg1, HandleRef jarg2) {
      return NativeEngine.weSetDynamicEntityShape(jarg1, jarg2);
    }

    public static bool weSetDynamicEntityShapeContentFlag(HandleRef jarg1, int jarg2, int jarg3, int jarg4) {
      return NativeEngine.weSetDynamicEntityShapeContentFlag(jarg1, jarg2, jarg3, jarg4);
    }

    public static bool weSimpleQuery(HandleRef jarg1, int jarg2, HandleRef jarg3, HandleRef jarg4) {
      return NativeEngine.weSimpleQuery(jarg1, jarg2, jarg3, jarg4);
    }

    public static bool weUpdateDynamicEntity(HandleRef jarg1, int jarg2, HandleRef jarg3, HandleRef jarg4) {
      return NativeEngine.weUpdateDynamicEntity(jarg1, jarg2, jarg3, jarg4);
    }

    public static IntPtr weVoidPtr2IntPtr(HandleRef jarg1) {
      return NativeEngine.weVoidPtr2IntPtr(jarg1);
    }
  }
}
