/*
 * Declares the bindings from managed code to a native engine library whose exported symbols cover
 * arrays, scenes, entities, shapes, queries and configuration objects, plus a per-thread slot that
 * turns errors reported during native calls into managed exceptions. Each extern method binds one
 * exported symbol through DllImport "__Internal", which resolves symbols inside the application
 * binary itself, so the native library must be statically linked in rather than loaded from a
 * separate file. Callers pass native objects in as HandleRef and receive addresses back as IntPtr
 * from the new_, getter and cast entry points. SWIGExceptionHelper builds exceptions from a
 * message and stores them in SWIGPendingException, where code around a native call can check
 * Pending and call Retrieve to rethrow on the managed side.
 */
using System;
using System.Runtime.InteropServices;

namespace SSJJ.WizzardEngineLibraryIOS {

  /// <summary>
  /// The class has no access modifier, so it is internal to its assembly, and every member is
  /// static; its static constructor runs before the first member is touched and sets up the
  /// exception helper.
  /// </summary>
  class WizzardEnginePINVOKE {
    /// <summary>
    /// The FloatArray entry points follow a pattern repeated for IntArray and UnsignedCharArray:
    /// new_ takes an int and returns a bare IntPtr, delete_ takes a HandleRef back, getitem and
    /// setitem take an int index, and cast and frompointer each take one handle and return an
    /// IntPtr. Nothing on the managed side checks the index, so keeping it in range is the caller's
    /// job.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_new_FloatArray")]
    public static extern IntPtr CSharp_new_FloatArray(int jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_delete_FloatArray")]
    public static extern void CSharp_delete_FloatArray(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_FloatArray_getitem")]
    public static extern float CSharp_FloatArray_getitem(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_FloatArray_setitem")]
    public static extern void CSharp_FloatArray_setitem(HandleRef jarg1, int jarg2, float jarg3);

    [DllImport("__Internal", EntryPoint="CSharp_FloatArray_cast")]
    public static extern IntPtr CSharp_FloatArray_cast(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_FloatArray_frompointer")]
    public static extern IntPtr CSharp_FloatArray_frompointer(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_IntArray")]
    public static extern IntPtr CSharp_new_IntArray(int jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_delete_IntArray")]
    public static extern void CSharp_delete_IntArray(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_IntArray_getitem")]
    public static extern int CSharp_IntArray_getitem(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_IntArray_setitem")]
    public static extern void CSharp_IntArray_setitem(HandleRef jarg1, int jarg2, int jarg3);

    [DllImport("__Internal", EntryPoint="CSharp_IntArray_cast")]
    public static extern IntPtr CSharp_IntArray_cast(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_IntArray_frompointer")]
    public static extern IntPtr CSharp_IntArray_frompointer(HandleRef jarg1);

    /// <summary>
    /// Elements cross the boundary as C# byte, an unsigned 8-bit value from 0 to 255; passing an
    /// int needs an explicit cast that, in an unchecked context, keeps only the low 8 bits, e.g.
    /// 300 becomes 44.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_new_UnsignedCharArray")]
    public static extern IntPtr CSharp_new_UnsignedCharArray(int jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_delete_UnsignedCharArray")]
    public static extern void CSharp_delete_UnsignedCharArray(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_UnsignedCharArray_getitem")]
    public static extern byte CSharp_UnsignedCharArray_getitem(HandleRef jarg1, int jarg2);

    /// <summary>
    /// jarg3 is a byte, so any wider value must already be narrowed before this call.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_UnsignedCharArray_setitem")]
    public static extern void CSharp_UnsignedCharArray_setitem(HandleRef jarg1, int jarg2, byte jarg3);

    [DllImport("__Internal", EntryPoint="CSharp_UnsignedCharArray_cast")]
    public static extern IntPtr CSharp_UnsignedCharArray_cast(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_UnsignedCharArray_frompointer")]
    public static extern IntPtr CSharp_UnsignedCharArray_frompointer(HandleRef jarg1);

    /// <summary>
    /// weCopyFFF takes two handles and no int, while weCopyFn and weCopyIn add an int as a third
    /// argument; none returns a value, so the call itself reports no result to the caller.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weCopyFFF")]
    public static extern void CSharp_weCopyFFF(HandleRef jarg1, HandleRef jarg2);

    /// <summary>
    /// jarg3 is a plain int with no check here, so zero or negative values reach native code
    /// unchanged.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weCopyFn")]
    public static extern void CSharp_weCopyFn(HandleRef jarg1, HandleRef jarg2, int jarg3);

    [DllImport("__Internal", EntryPoint="CSharp_weCopyIn")]
    public static extern void CSharp_weCopyIn(HandleRef jarg1, HandleRef jarg2, int jarg3);

    /// <summary>
    /// Turns a handle into a bare IntPtr; the result is just an address with no managed owner
    /// attached.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weVoidPtr2IntPtr")]
    public static extern IntPtr CSharp_weVoidPtr2IntPtr(HandleRef jarg1);

    /// <summary>
    /// GetConfig and SetConfig each take one handle and return nothing, so whatever they exchange
    /// has to travel through the object behind that handle rather than through a return value.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weGetConfig")]
    public static extern void CSharp_weGetConfig(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_weSetConfig")]
    public static extern void CSharp_weSetConfig(HandleRef jarg1);

    /// <summary>
    /// Open and close take no arguments, so they act on state held inside the native library rather
    /// than on any object the caller passes.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weOpenEngine")]
    public static extern void CSharp_weOpenEngine();

    [DllImport("__Internal", EntryPoint="CSharp_weCloseEngine")]
    public static extern void CSharp_weCloseEngine();

    /// <summary>
    /// Returns an IntPtr built from a handle and an int; as with every IntPtr result here, a zero
    /// address comes back as IntPtr.Zero with no managed check.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weGetResource")]
    public static extern IntPtr CSharp_weGetResource(HandleRef jarg1, int jarg2);

    /// <summary>
    /// The IntPtr returned here has no managed owner; weFreeScene below takes a HandleRef, so the
    /// caller must wrap this address before passing it back.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weCreateScene")]
    public static extern IntPtr CSharp_weCreateScene(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_weFreeScene")]
    public static extern void CSharp_weFreeScene(HandleRef jarg1);

    /// <summary>
    /// A bool return uses the default P/Invoke marshalling for bool, a four-byte value in which any
    /// nonzero result reads as true.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weGetError")]
    public static extern bool CSharp_weGetError(HandleRef jarg1);

    /// <summary>
    /// weQuery and weSimpleQuery share the same parameter list, and HandleRef carries only an
    /// object and an address, so the compiler cannot tell one kind of descriptor handle from
    /// another if a caller passes the wrong one.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weQuery")]
    public static extern bool CSharp_weQuery(HandleRef jarg1, int jarg2, HandleRef jarg3, HandleRef jarg4);

    [DllImport("__Internal", EntryPoint="CSharp_weSimpleQuery")]
    public static extern bool CSharp_weSimpleQuery(HandleRef jarg1, int jarg2, HandleRef jarg3, HandleRef jarg4);

    /// <summary>
    /// Returns an int rather than a bool, so the caller gets a numeric result from the two handles
    /// instead of a yes/no value.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_wePointInsideWaterConvex")]
    public static extern int CSharp_wePointInsideWaterConvex(HandleRef jarg1, HandleRef jarg2);

    /// <summary>
    /// The only return is a bool, so any data produced has to come back through the objects behind
    /// the handle arguments.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weGetWaterSurfaceOrgFromPoint")]
    public static extern bool CSharp_weGetWaterSurfaceOrgFromPoint(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);

    /// <summary>
    /// Parameters are handle, int, handle; the bool result follows the four-byte marshalling noted
    /// above.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weAddEntity")]
    public static extern bool CSharp_weAddEntity(HandleRef jarg1, int jarg2, HandleRef jarg3);

    /// <summary>
    /// Three int arguments in a row are matched only by position, so swapping two of them compiles
    /// without complaint and passes the wrong values to native code.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weSetDynamicEntityShapeContentFlag")]
    public static extern bool CSharp_weSetDynamicEntityShapeContentFlag(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

    [DllImport("__Internal", EntryPoint="CSharp_weSetDynamicEntityAllShapesContentFlag")]
    public static extern bool CSharp_weSetDynamicEntityAllShapesContentFlag(HandleRef jarg1, int jarg2, int jarg3);

    /// <summary>
    /// The EntryPoint string is matched character by character against the exported symbol, so
    /// changing its spelling here alone makes the binding fail to resolve; the C# method name could
    /// be changed independently of it.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weAddShapeToDyanamicEntity")]
    public static extern bool CSharp_weAddShapeToDyanamicEntity(HandleRef jarg1, HandleRef jarg2);

    /// <summary>
    /// Takes two ints after the handle and returns nothing, so the caller gets no indication from
    /// this call of whether anything was removed.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weRemoveShapeFromDynamicEntity")]
    public static extern void CSharp_weRemoveShapeFromDynamicEntity(HandleRef jarg1, int jarg2, int jarg3);

    /// <summary>
    /// The plural removal takes its third argument as uint, while the singular one above takes int;
    /// a negative int cast to uint in an unchecked context arrives as a large value, e.g. -1
    /// becomes 4294967295.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weRemoveShapesFromDynamicEntity")]
    public static extern void CSharp_weRemoveShapesFromDynamicEntity(HandleRef jarg1, int jarg2, uint jarg3);

    [DllImport("__Internal", EntryPoint="CSharp_weSetDynamicEntityShape")]
    public static extern bool CSharp_weSetDynamicEntityShape(HandleRef jarg1, HandleRef jarg2);

    /// <summary>
    /// Takes only a handle and an int id and returns nothing.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weRemoveEntity")]
    public static extern void CSharp_weRemoveEntity(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_weMoveDynamicEntity")]
    public static extern bool CSharp_weMoveDynamicEntity(HandleRef jarg1, int jarg2, HandleRef jarg3);

    /// <summary>
    /// Three resize entry points share the handle-then-int prefix; this one and the height variant
    /// take one float after it, while the extents variant takes two.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weResizeCCTActor")]
    public static extern void CSharp_weResizeCCTActor(HandleRef jarg1, int jarg2, float jarg3);

    [DllImport("__Internal", EntryPoint="CSharp_weResizeCCTActorHeight")]
    public static extern void CSharp_weResizeCCTActorHeight(HandleRef jarg1, int jarg2, float jarg3);

    /// <summary>
    /// The two floats are matched by position, jarg3 then jarg4, so their order must match the
    /// native parameter list exactly.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weResizeCCTActorExtents")]
    public static extern void CSharp_weResizeCCTActorExtents(HandleRef jarg1, int jarg2, float jarg3, float jarg4);

    /// <summary>
    /// The only return value is a bool, so any position data has to come back through the object
    /// behind the third handle.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weGetCCTPosition")]
    public static extern bool CSharp_weGetCCTPosition(HandleRef jarg1, int jarg2, HandleRef jarg3);

    /// <summary>
    /// Setter counterpart of the call above with the same three parameters but no result, so it
    /// reports nothing back.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weSetCCTPosition")]
    public static extern void CSharp_weSetCCTPosition(HandleRef jarg1, int jarg2, HandleRef jarg3);

    /// <summary>
    /// Eight arguments in the order handle, int, handle, float, int, handle, int, handle; ints and
    /// the float go by value and each handle as its inner pointer, so the native parameter list
    /// must match this order and width exactly.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weCCTMoveDynamicEntity")]
    public static extern bool CSharp_weCCTMoveDynamicEntity(HandleRef jarg1, int jarg2, HandleRef jarg3, float jarg4, int jarg5, HandleRef jarg6, int jarg7, HandleRef jarg8);

    [DllImport("__Internal", EntryPoint="CSharp_weGetDynamicEntityPos")]
    public static extern bool CSharp_weGetDynamicEntityPos(HandleRef jarg1, int jarg2, HandleRef jarg3);

    /// <summary>
    /// Two handles follow the int id; as elsewhere, HandleRef cannot tell them apart, so their
    /// order is the caller's to get right.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weUpdateDynamicEntity")]
    public static extern bool CSharp_weUpdateDynamicEntity(HandleRef jarg1, int jarg2, HandleRef jarg3, HandleRef jarg4);

    /// <summary>
    /// Takes no arguments, so the int it returns comes from state inside the native library, not
    /// from any handle the caller holds.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weGetLastErrorCode")]
    public static extern int CSharp_weGetLastErrorCode();

    /// <summary>
    /// Takes two handles and an int and returns an int.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weGetPerfInfo")]
    public static extern int CSharp_weGetPerfInfo(HandleRef jarg1, HandleRef jarg2, int jarg3);

    /// <summary>
    /// ClearPerInfo is the spelling this EntryPoint uses; like every binding here it must match the
    /// export exactly, whatever the C# method is called.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_weClearPerInfo")]
    public static extern void CSharp_weClearPerInfo(HandleRef jarg1);

    /// <summary>
    /// Each WeConfig field has a _set taking the object handle then the value and a _get taking
    /// only the handle; int and float fields move values by copy, while defaultMaterialInfo is set
    /// from another handle and read back as an IntPtr.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_worldEntityId_set")]
    public static extern void CSharp_WeConfig_worldEntityId_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_worldEntityId_get")]
    public static extern int CSharp_WeConfig_worldEntityId_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_maxBodyNum_set")]
    public static extern void CSharp_WeConfig_maxBodyNum_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_maxBodyNum_get")]
    public static extern int CSharp_WeConfig_maxBodyNum_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_maxShapesPerBody_set")]
    public static extern void CSharp_WeConfig_maxShapesPerBody_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_maxShapesPerBody_get")]
    public static extern int CSharp_WeConfig_maxShapesPerBody_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_defaultMaterialInfo_set")]
    public static extern void CSharp_WeConfig_defaultMaterialInfo_set(HandleRef jarg1, HandleRef jarg2);

    /// <summary>
    /// The marshaller brings back only an address here, not the material data behind it.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_defaultMaterialInfo_get")]
    public static extern IntPtr CSharp_WeConfig_defaultMaterialInfo_get(HandleRef jarg1);

    /// <summary>
    /// Float fields such as this one are copied in and out by value, so a later change to the
    /// object is not reflected in a value already read.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_surfaceInflation_set")]
    public static extern void CSharp_WeConfig_surfaceInflation_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_surfaceInflation_get")]
    public static extern float CSharp_WeConfig_surfaceInflation_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_sceneContactOffset_set")]
    public static extern void CSharp_WeConfig_sceneContactOffset_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_sceneContactOffset_get")]
    public static extern float CSharp_WeConfig_sceneContactOffset_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_maxPenetrationDepth_set")]
    public static extern void CSharp_WeConfig_maxPenetrationDepth_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeConfig_maxPenetrationDepth_get")]
    public static extern float CSharp_WeConfig_maxPenetrationDepth_get(HandleRef jarg1);

    /// <summary>
    /// Takes no arguments and returns a bare IntPtr; the address has no managed owner and is only
    /// released if some caller passes it to CSharp_delete_WeConfig.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_new_WeConfig")]
    public static extern IntPtr CSharp_new_WeConfig();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeConfig")]
    public static extern void CSharp_delete_WeConfig(HandleRef jarg1);

    /// <summary>
    /// WeMeshFormat, WeResourceID, WeActorType, WeQueryType, WeHitFlag, WeSceneFlag,
    /// WeSceneQueryFlag, WeShapeQueryResultSelectCond and WeDynamicDescFlag have only constructor
    /// and destructor entry points here, so from C# these objects can be created and freed but
    /// nothing inside them can be read or written through this class.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_new_WeMeshFormat")]
    public static extern IntPtr CSharp_new_WeMeshFormat();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeMeshFormat")]
    public static extern void CSharp_delete_WeMeshFormat(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeResourceID")]
    public static extern IntPtr CSharp_new_WeResourceID();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeResourceID")]
    public static extern void CSharp_delete_WeResourceID(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeActorType")]
    public static extern IntPtr CSharp_new_WeActorType();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeActorType")]
    public static extern void CSharp_delete_WeActorType(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeQueryType")]
    public static extern IntPtr CSharp_new_WeQueryType();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeQueryType")]
    public static extern void CSharp_delete_WeQueryType(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeHitFlag")]
    public static extern IntPtr CSharp_new_WeHitFlag();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeHitFlag")]
    public static extern void CSharp_delete_WeHitFlag(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeSceneFlag")]
    public static extern IntPtr CSharp_new_WeSceneFlag();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeSceneFlag")]
    public static extern void CSharp_delete_WeSceneFlag(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeSceneQueryFlag")]
    public static extern IntPtr CSharp_new_WeSceneQueryFlag();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeSceneQueryFlag")]
    public static extern void CSharp_delete_WeSceneQueryFlag(HandleRef jarg1);

    /// <summary>
    /// Apart from flag, each of the ten WeSimpleQueryDesc fields (start, end, min0, max0, bounds0,
    /// min1, max1, matrix, pos1, bounds1) is set from a handle and read back as an IntPtr.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_flag_set")]
    public static extern void CSharp_WeSimpleQueryDesc_flag_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_flag_get")]
    public static extern int CSharp_WeSimpleQueryDesc_flag_get(HandleRef jarg1);

    /// <summary>
    /// A _set that takes a HandleRef value passes the address of the source object and returns
    /// nothing; whatever the native side does with it is not visible from this signature.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_start_set")]
    public static extern void CSharp_WeSimpleQueryDesc_start_set(HandleRef jarg1, HandleRef jarg2);

    /// <summary>
    /// The getter returns an address, so the marshaller copies no field data, only the pointer.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_start_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_start_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_end_set")]
    public static extern void CSharp_WeSimpleQueryDesc_end_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_end_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_end_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_min0_set")]
    public static extern void CSharp_WeSimpleQueryDesc_min0_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_min0_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_min0_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_max0_set")]
    public static extern void CSharp_WeSimpleQueryDesc_max0_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_max0_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_max0_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_bounds0_set")]
    public static extern void CSharp_WeSimpleQueryDesc_bounds0_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_bounds0_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_bounds0_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_min1_set")]
    public static extern void CSharp_WeSimpleQueryDesc_min1_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_min1_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_min1_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_max1_set")]
    public static extern void CSharp_WeSimpleQueryDesc_max1_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_max1_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_max1_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_matrix_set")]
    public static extern void CSharp_WeSimpleQueryDesc_matrix_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_matrix_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_matrix_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_pos1_set")]
    public static extern void CSharp_WeSimpleQueryDesc_pos1_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_pos1_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_pos1_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_bounds1_set")]
    public static extern void CSharp_WeSimpleQueryDesc_bounds1_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSimpleQueryDesc_bounds1_get")]
    public static extern IntPtr CSharp_WeSimpleQueryDesc_bounds1_get(HandleRef jarg1);

    /// <summary>
    /// Constructor and destructor for WeSimpleQueryDesc pair the same way as every new_/delete_
    /// pair here: IntPtr out, HandleRef back in.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_new_WeSimpleQueryDesc")]
    public static extern IntPtr CSharp_new_WeSimpleQueryDesc();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeSimpleQueryDesc")]
    public static extern void CSharp_delete_WeSimpleQueryDesc(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeShapeQueryResultSelectCond")]
    public static extern IntPtr CSharp_new_WeShapeQueryResultSelectCond();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeShapeQueryResultSelectCond")]
    public static extern void CSharp_delete_WeShapeQueryResultSelectCond(HandleRef jarg1);

    /// <summary>
    /// WeQueryDesc mixes field kinds: flag, entityId, selCond and nQueryId are ints, fdInfo is a
    /// uint, and start, end, min, max, bounds and queryIds are set from handles and read back as
    /// IntPtr.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_flag_set")]
    public static extern void CSharp_WeQueryDesc_flag_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_flag_get")]
    public static extern int CSharp_WeQueryDesc_flag_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_start_set")]
    public static extern void CSharp_WeQueryDesc_start_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_start_get")]
    public static extern IntPtr CSharp_WeQueryDesc_start_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_end_set")]
    public static extern void CSharp_WeQueryDesc_end_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_end_get")]
    public static extern IntPtr CSharp_WeQueryDesc_end_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_min_set")]
    public static extern void CSharp_WeQueryDesc_min_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_min_get")]
    public static extern IntPtr CSharp_WeQueryDesc_min_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_max_set")]
    public static extern void CSharp_WeQueryDesc_max_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_max_get")]
    public static extern IntPtr CSharp_WeQueryDesc_max_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_bounds_set")]
    public static extern void CSharp_WeQueryDesc_bounds_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_bounds_get")]
    public static extern IntPtr CSharp_WeQueryDesc_bounds_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_entityId_set")]
    public static extern void CSharp_WeQueryDesc_entityId_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_entityId_get")]
    public static extern int CSharp_WeQueryDesc_entityId_get(HandleRef jarg1);

    /// <summary>
    /// fdInfo travels as uint here and in WeDynamicShapeDesc, so values at or above 2147483648 pass
    /// through intact; storing one in an int needs an unchecked cast that turns 2147483648 into
    /// -2147483648.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_fdInfo_set")]
    public static extern void CSharp_WeQueryDesc_fdInfo_set(HandleRef jarg1, uint jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_fdInfo_get")]
    public static extern uint CSharp_WeQueryDesc_fdInfo_get(HandleRef jarg1);

    /// <summary>
    /// selCond is typed int even though a WeShapeQueryResultSelectCond object type exists above;
    /// the field carries a plain number, not a handle to such an object.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_selCond_set")]
    public static extern void CSharp_WeQueryDesc_selCond_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_selCond_get")]
    public static extern int CSharp_WeQueryDesc_selCond_get(HandleRef jarg1);

    /// <summary>
    /// nQueryId and queryIds have separate setters, so nothing on this side keeps the two
    /// consistent with each other.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_nQueryId_set")]
    public static extern void CSharp_WeQueryDesc_nQueryId_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_nQueryId_get")]
    public static extern int CSharp_WeQueryDesc_nQueryId_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_queryIds_set")]
    public static extern void CSharp_WeQueryDesc_queryIds_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryDesc_queryIds_get")]
    public static extern IntPtr CSharp_WeQueryDesc_queryIds_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeQueryDesc")]
    public static extern IntPtr CSharp_new_WeQueryDesc();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeQueryDesc")]
    public static extern void CSharp_delete_WeQueryDesc(HandleRef jarg1);

    /// <summary>
    /// Takes no arguments and returns an int, so each read is a separate native call rather than a
    /// compile-time constant.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WE_UNINIT_ID_get")]
    public static extern int CSharp_WE_UNINIT_ID_get();

    /// <summary>
    /// WeQueryResult fields are ints for flag, surfaceFlag, contents, eid and sid, a float for
    /// fraction, and handles in with IntPtr out for end and hitNormal.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_flag_set")]
    public static extern void CSharp_WeQueryResult_flag_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_flag_get")]
    public static extern int CSharp_WeQueryResult_flag_get(HandleRef jarg1);

    /// <summary>
    /// fraction is a single float copied by value in both directions.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_fraction_set")]
    public static extern void CSharp_WeQueryResult_fraction_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_fraction_get")]
    public static extern float CSharp_WeQueryResult_fraction_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_end_set")]
    public static extern void CSharp_WeQueryResult_end_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_end_get")]
    public static extern IntPtr CSharp_WeQueryResult_end_get(HandleRef jarg1);

    /// <summary>
    /// hitNormal follows the same handle-in, address-out pattern as end above.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_hitNormal_set")]
    public static extern void CSharp_WeQueryResult_hitNormal_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_hitNormal_get")]
    public static extern IntPtr CSharp_WeQueryResult_hitNormal_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_surfaceFlag_set")]
    public static extern void CSharp_WeQueryResult_surfaceFlag_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_surfaceFlag_get")]
    public static extern int CSharp_WeQueryResult_surfaceFlag_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_contents_set")]
    public static extern void CSharp_WeQueryResult_contents_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_contents_get")]
    public static extern int CSharp_WeQueryResult_contents_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_eid_set")]
    public static extern void CSharp_WeQueryResult_eid_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_eid_get")]
    public static extern int CSharp_WeQueryResult_eid_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_sid_set")]
    public static extern void CSharp_WeQueryResult_sid_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeQueryResult_sid_get")]
    public static extern int CSharp_WeQueryResult_sid_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeQueryResult")]
    public static extern IntPtr CSharp_new_WeQueryResult();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeQueryResult")]
    public static extern void CSharp_delete_WeQueryResult(HandleRef jarg1);

    /// <summary>
    /// Unlike the other WeSceneDesc accessors, this one takes no handle, so its int result cannot
    /// depend on any particular WeSceneDesc object.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_MAX_FILE_LEN_get")]
    public static extern int CSharp_WeSceneDesc_MAX_FILE_LEN_get();

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_flag_set")]
    public static extern void CSharp_WeSceneDesc_flag_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_flag_get")]
    public static extern int CSharp_WeSceneDesc_flag_get(HandleRef jarg1);

    /// <summary>
    /// gravity is a single float here rather than a handle, so it carries one number, unlike the
    /// vector-like fields in the query descriptors.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_gravity_set")]
    public static extern void CSharp_WeSceneDesc_gravity_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_gravity_get")]
    public static extern float CSharp_WeSceneDesc_gravity_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_staticFriction_set")]
    public static extern void CSharp_WeSceneDesc_staticFriction_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_staticFriction_get")]
    public static extern float CSharp_WeSceneDesc_staticFriction_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_dynamicFriction_set")]
    public static extern void CSharp_WeSceneDesc_dynamicFriction_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_dynamicFriction_get")]
    public static extern float CSharp_WeSceneDesc_dynamicFriction_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_restitution_set")]
    public static extern void CSharp_WeSceneDesc_restitution_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_restitution_get")]
    public static extern float CSharp_WeSceneDesc_restitution_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_bodyStaticFriction_set")]
    public static extern void CSharp_WeSceneDesc_bodyStaticFriction_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_bodyStaticFriction_get")]
    public static extern float CSharp_WeSceneDesc_bodyStaticFriction_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_bodyDynamicFriction_set")]
    public static extern void CSharp_WeSceneDesc_bodyDynamicFriction_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_bodyDynamicFriction_get")]
    public static extern float CSharp_WeSceneDesc_bodyDynamicFriction_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_bodyRestitution_set")]
    public static extern void CSharp_WeSceneDesc_bodyRestitution_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_bodyRestitution_get")]
    public static extern float CSharp_WeSceneDesc_bodyRestitution_get(HandleRef jarg1);

    /// <summary>
    /// meshFormat is typed int even though a WeMeshFormat object type exists above; the field holds
    /// a plain number, not a handle.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_meshFormat_set")]
    public static extern void CSharp_WeSceneDesc_meshFormat_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_meshFormat_get")]
    public static extern int CSharp_WeSceneDesc_meshFormat_get(HandleRef jarg1);

    /// <summary>
    /// rawMeshLen and rawMesh are set by separate calls, and extraDataLen and extraMeshData below
    /// likewise, so nothing on this side keeps each length and its data handle in step.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_rawMeshLen_set")]
    public static extern void CSharp_WeSceneDesc_rawMeshLen_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_rawMeshLen_get")]
    public static extern int CSharp_WeSceneDesc_rawMeshLen_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_rawMesh_set")]
    public static extern void CSharp_WeSceneDesc_rawMesh_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_rawMesh_get")]
    public static extern IntPtr CSharp_WeSceneDesc_rawMesh_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_extraDataLen_set")]
    public static extern void CSharp_WeSceneDesc_extraDataLen_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_extraDataLen_get")]
    public static extern int CSharp_WeSceneDesc_extraDataLen_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_extraMeshData_set")]
    public static extern void CSharp_WeSceneDesc_extraMeshData_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeSceneDesc_extraMeshData_get")]
    public static extern IntPtr CSharp_WeSceneDesc_extraMeshData_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeSceneDesc")]
    public static extern IntPtr CSharp_new_WeSceneDesc();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeSceneDesc")]
    public static extern void CSharp_delete_WeSceneDesc(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeDynamicDescFlag")]
    public static extern IntPtr CSharp_new_WeDynamicDescFlag();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeDynamicDescFlag")]
    public static extern void CSharp_delete_WeDynamicDescFlag(HandleRef jarg1);

    /// <summary>
    /// WeDynamicEntityDesc has one int id, a pos set from a handle, and four float fields: height,
    /// forwardExtent, sideExtent and jumpHeight.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_id_set")]
    public static extern void CSharp_WeDynamicEntityDesc_id_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_id_get")]
    public static extern int CSharp_WeDynamicEntityDesc_id_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_pos_set")]
    public static extern void CSharp_WeDynamicEntityDesc_pos_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_pos_get")]
    public static extern IntPtr CSharp_WeDynamicEntityDesc_pos_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_height_set")]
    public static extern void CSharp_WeDynamicEntityDesc_height_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_height_get")]
    public static extern float CSharp_WeDynamicEntityDesc_height_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_forwardExtent_set")]
    public static extern void CSharp_WeDynamicEntityDesc_forwardExtent_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_forwardExtent_get")]
    public static extern float CSharp_WeDynamicEntityDesc_forwardExtent_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_sideExtent_set")]
    public static extern void CSharp_WeDynamicEntityDesc_sideExtent_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_sideExtent_get")]
    public static extern float CSharp_WeDynamicEntityDesc_sideExtent_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_jumpHeight_set")]
    public static extern void CSharp_WeDynamicEntityDesc_jumpHeight_set(HandleRef jarg1, float jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicEntityDesc_jumpHeight_get")]
    public static extern float CSharp_WeDynamicEntityDesc_jumpHeight_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeDynamicEntityDesc")]
    public static extern IntPtr CSharp_new_WeDynamicEntityDesc();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeDynamicEntityDesc")]
    public static extern void CSharp_delete_WeDynamicEntityDesc(HandleRef jarg1);

    /// <summary>
    /// WeDynamicShapeDesc has int flag, eid and sid, a uint fdInfo, and pos, bounds and matrix set
    /// from handles and read back as IntPtr.
    /// </summary>
    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_flag_set")]
    public static extern void CSharp_WeDynamicShapeDesc_flag_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_flag_get")]
    public static extern int CSharp_WeDynamicShapeDesc_flag_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_eid_set")]
    public static extern void CSharp_WeDynamicShapeDesc_eid_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_eid_get")]
    public static extern int CSharp_WeDynamicShapeDesc_eid_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_sid_set")]
    public static extern void CSharp_WeDynamicShapeDesc_sid_set(HandleRef jarg1, int jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_sid_get")]
    public static extern int CSharp_WeDynamicShapeDesc_sid_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_fdInfo_set")]
    public static extern void CSharp_WeDynamicShapeDesc_fdInfo_set(HandleRef jarg1, uint jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_fdInfo_get")]
    public static extern uint CSharp_WeDynamicShapeDesc_fdInfo_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_pos_set")]
    public static extern void CSharp_WeDynamicShapeDesc_pos_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_pos_get")]
    public static extern IntPtr CSharp_WeDynamicShapeDesc_pos_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_bounds_set")]
    public static extern void CSharp_WeDynamicShapeDesc_bounds_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_bounds_get")]
    public static extern IntPtr CSharp_WeDynamicShapeDesc_bounds_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_matrix_set")]
    public static extern void CSharp_WeDynamicShapeDesc_matrix_set(HandleRef jarg1, HandleRef jarg2);

    [DllImport("__Internal", EntryPoint="CSharp_WeDynamicShapeDesc_matrix_get")]
    public static extern IntPtr CSharp_WeDynamicShapeDesc_matrix_get(HandleRef jarg1);

    [DllImport("__Internal", EntryPoint="CSharp_new_WeDynamicShapeDesc")]
    public static extern IntPtr CSharp_new_WeDynamicShapeDesc();

    [DllImport("__Internal", EntryPoint="CSharp_delete_WeDynamicShapeDesc")]
    public static extern void CSharp_delete_WeDynamicShapeDesc(HandleRef jarg1);
    /// <summary>
    /// Nested helper whose static methods each build one exception type from a message and store it
    /// in SWIGPendingException instead of throwing, so the exception can be raised later on the
    /// managed side.
    /// </summary>
    protected class SWIGExceptionHelper {
      /// <summary>
      /// One-string signature used by every SetPending method except the three argument-exception
      /// ones, which take a parameter name as well.
      /// </summary>
      public delegate void ExceptionDelegate(string message);
      public delegate void ExceptionArgumentDelegate(string message, string paramName);

      /// <summary>
      /// Each SetPending method calls Retrieve before Set, so any exception already pending on this
      /// thread is taken off the slot and becomes the inner exception of the new one; emptying the
      /// slot first keeps Set from hitting its fatal check. Example: a pending IOException followed
      /// by this call leaves one ApplicationException whose InnerException is that IOException.
      /// </summary>
      private static void SetPendingApplicationException(string message) {
        SWIGPendingException.Set(new global::System.ApplicationException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingArithmeticException(string message) {
        SWIGPendingException.Set(new global::System.ArithmeticException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingDivideByZeroException(string message) {
        SWIGPendingException.Set(new global::System.DivideByZeroException(message, SWIGPendingException.Retrieve()));
      }

      /// <summary>
      /// Same chaining as above; only the exception type differs from method to method in this run.
      /// </summary>
      private static void SetPendingIndexOutOfRangeException(string message) {
        SWIGPendingException.Set(new global::System.IndexOutOfRangeException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingInvalidCastException(string message) {
        SWIGPendingException.Set(new global::System.InvalidCastException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingInvalidOperationException(string message) {
        SWIGPendingException.Set(new global::System.InvalidOperationException(message, SWIGPendingException.Retrieve()));
      }

      /// <summary>
      /// The IO exception type lives in System.IO, hence the fully qualified name unlike its
      /// neighbours.
      /// </summary>
      private static void SetPendingIOException(string message) {
        SWIGPendingException.Set(new global::System.IO.IOException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingNullReferenceException(string message) {
        SWIGPendingException.Set(new global::System.NullReferenceException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingOutOfMemoryException(string message) {
        SWIGPendingException.Set(new global::System.OutOfMemoryException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingOverflowException(string message) {
        SWIGPendingException.Set(new global::System.OverflowException(message, SWIGPendingException.Retrieve()));
      }

      private static void SetPendingSystemException(string message) {
        SWIGPendingException.Set(new global::System.SystemException(message, SWIGPendingException.Retrieve()));
      }

      /// <summary>
      /// ArgumentException has a constructor taking message, parameter name and inner exception
      /// together, so the pending exception is chained as InnerException like the one-string cases.
      /// </summary>
      private static void SetPendingArgumentException(string message, string paramName) {
        SWIGPendingException.Set(new global::System.ArgumentException(message, paramName, SWIGPendingException.Retrieve()));
      }

      /// <summary>
      /// ArgumentNullException offers no constructor taking a parameter name together with an inner
      /// exception, so the pending exception's Message is folded into the text and the exception
      /// object itself is dropped. Example: message "null input" with a pending exception whose
      /// Message is "bad" yields "null input Inner Exception: bad".
      /// </summary>
      private static void SetPendingArgumentNullException(string message, string paramName) {
        global::System.Exception e = SWIGPendingException.Retrieve();
        if (e != null) message = message + " Inner Exception: " + e.Message;
        // This constructor takes the parameter name first and the message second, the opposite
        // order from ArgumentException above.
        SWIGPendingException.Set(new global::System.ArgumentNullException(paramName, message));
      }

      /// <summary>
      /// Same folding as the null-argument case: ArgumentOutOfRangeException is built with
      /// parameter name first and message second, and the pending exception survives only as text.
      /// </summary>
      private static void SetPendingArgumentOutOfRangeException(string message, string paramName) {
        global::System.Exception e = SWIGPendingException.Retrieve();
        if (e != null) message = message + " Inner Exception: " + e.Message;
        SWIGPendingException.Set(new global::System.ArgumentOutOfRangeException(paramName, message));
      }

      /// <summary>
      /// Creating an instance forces the type's static field initializers below to run first, if
      /// they have not already.
      /// </summary>
      public SWIGExceptionHelper() {
      }

      /// <summary>
      /// Each static delegate field wraps one SetPending method and lives as long as the type, so a
      /// delegate taken from these fields stays reachable.
      /// </summary>
      private static ExceptionDelegate applicationDelegate = new ExceptionDelegate(SetPendingApplicationException);
      private static ExceptionDelegate arithmeticDelegate = new ExceptionDelegate(SetPendingArithmeticException);
      private static ExceptionDelegate divideByZeroDelegate = new ExceptionDelegate(SetPendingDivideByZeroException);
      private static ExceptionDelegate indexOutOfRangeDelegate = new ExceptionDelegate(SetPendingIndexOutOfRangeException);
      private static ExceptionDelegate invalidCastDelegate = new ExceptionDelegate(SetPendingInvalidCastException);
      private static ExceptionDelegate invalidOperationDelegate = new ExceptionDelegate(SetPendingInvalidOperationException);
      private static ExceptionDelegate ioDelegate = new ExceptionDelegate(SetPendingIOException);
      private static ExceptionDelegate nullReferenceDelegate = new ExceptionDelegate(SetPendingNullReferenceException);
      private static ExceptionDelegate outOfMemoryDelegate = new ExceptionDelegate(SetPendingOutOfMemoryException);
      private static ExceptionDelegate overflowDelegate = new ExceptionDelegate(SetPendingOverflowException);
      private static ExceptionDelegate systemDelegate = new ExceptionDelegate(SetPendingSystemException);

      /// <summary>
      /// The three argument-exception delegates use the two-string signature, message then
      /// parameter name.
      /// </summary>
      private static ExceptionArgumentDelegate argumentDelegate = new ExceptionArgumentDelegate(SetPendingArgumentException);
      private static ExceptionArgumentDelegate argumentNullDelegate = new ExceptionArgumentDelegate(SetPendingArgumentNullException);
      private static ExceptionArgumentDelegate argumentOutOfRangeDelegate = new ExceptionArgumentDelegate(SetPendingArgumentOutOfRangeException);
    }

    /// <summary>
    /// Holds the one helper instance created by the static constructor below.
    /// </summary>
    static protected SWIGExceptionHelper swigExceptionHelper;

    /// <summary>
    /// Runs before any static member of this class is used, and constructing the helper here makes
    /// its delegate fields initialize at the same time.
    /// </summary>
    static WizzardEnginePINVOKE() {
      swigExceptionHelper = new SWIGExceptionHelper();
    }

    /// <summary>
    /// Holds at most one pending exception per thread, plus a count shared by all threads of how
    /// many currently have one; Pending and Retrieve check the count first and return at once when
    /// it is zero.
    /// </summary>
    public class SWIGPendingException {
      /// <summary>
      /// ThreadStatic gives every thread its own slot, so an exception recorded on one thread is
      /// seen only by Pending and Retrieve on that same thread; the null initializer runs once, and
      /// null is also the default every other thread starts with.
      /// </summary>
      [global::System.ThreadStaticAttribute]
      private static global::System.Exception pendingException = null;
      /// <summary>
      /// Shared across threads and changed only under a lock on the WizzardEnginePINVOKE type; the
      /// reads in Pending and Retrieve take no lock, and the per-thread slot decides the result.
      /// </summary>
      private static int numExceptionsPending = 0;

      public static bool Pending {
        get {
          // True only when the shared count is above zero and this thread's slot is non-null; a
          // count raised by another thread alone still gives false here.
          bool pending = false;
          if (numExceptionsPending > 0)
            if (pendingException != null)
              pending = true;
          return pending;
        } 
      }

      /// <summary>
      /// Refuses to overwrite: if this thread already has an exception pending, it throws an
      /// ApplicationException carrying the old one's text with the new one as inner, leaving the
      /// old one in the slot and the count unchanged.
      /// </summary>
      public static void Set(global::System.Exception e) {
        if (pendingException != null)
          throw new global::System.ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed and thus not thrown (" + pendingException.ToString() + ")", e);
        // The slot is written before the count is raised; both happen on the calling thread, so
        // once Set returns, Pending on this thread sees the pair in agreement.
        pendingException = e;
        lock(typeof(WizzardEnginePINVOKE)) {
          numExceptionsPending++;
        }
      }

      /// <summary>
      /// Takes the exception out of this thread's slot, leaving null, and lowers the shared count
      /// by one; with nothing pending it returns null, so two calls after one Set give the
      /// exception and then null.
      /// </summary>
      public static global::System.Exception Retrieve() {
        global::System.Exception e = null;
        if (numExceptionsPending > 0) {
          if (pendingException != null) {
            e = pendingException;
            // Clearing the slot before lowering the count mirrors Set, so on this thread the count
            // never drops while the slot still holds an exception.
            pendingException = null;
            lock(typeof(WizzardEnginePINVOKE)) {
              numExceptionsPending--;
            }
          }
        }
        return e;
      }
    }
	}
}
