/*
 * Drives a native collision engine through its SWIG bindings. Init opens the engine, creates a
 * scene from mesh bytes, then starts the trace, entity and move helpers, which receive this engine
 * after Scene is set, and applies config limits. Every IEngine call after that is forwarded to one
 * of the three helpers. dispose releases the helpers, the scene, the engine and the SwigTools
 * buffers in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSJJ.Common;
using System;

using BSPLib;
using BSPLib.Trace;
using SSJJ.WizzardEngineLibraryCommon;
using BSPLib.Model;
using BSPLib.Math;
using SSJJ.Manager;

using SSJJ.Model.Move;
using SSJJ.Model.Entity;
using SSJJ.WizzardEngineLibrary;


namespace SSJJ.WizzardEngineLibraryCommon
{
    using Trace = BSPLib.Trace.Trace;
    /// <summary>
    /// SHAPE_* values occupy bits 8 to 10, so they can be combined with each other.
    /// </summary>
    class WeConstant
    {
        public const int SHAPE_NORMAL = 1 << 8;
        public const int SHAPE_DETECTOR = 1 << 9;
        public const int SHAPE_SHOT = 1 << 10;

        /// <summary>
        /// Hit brush ids start at 3, after the normal (1) and detector (2) ids.
        /// </summary>
        public const int NORMAL_BRUSH_ID = 1;
        public const int DETECTOR_BRUSH_ID = 1 << 1;
        public const int HIT_BRUSH_BEGIN_ID = 3;

        public const int BONENAME_ID_DICT = 0;
        public const int ID_BONENAME_DICT = 1;

        /// <summary>
        /// The contact offset, penetration depth, body count and shapes-per-body values are written
        /// into the native config by Init.
        /// </summary>
        public const float CONTACT_OFFSET = 0.4f;
        public const float MAX_PENETRATION_DEPTH = 4.0f;

        public const int MAX_BODY_NUM = 128;
        public const int MAX_SHAPES_PER_BODY = 32;
    }

    class WeEngine : IEngine
    {
        /// <summary>
        /// Native scene handle, created in Init and freed in dispose.
        /// </summary>
        SWIGTYPE_p_void _scene = null;
        public SWIGTYPE_p_void Scene 
        { 
            get { return _scene; }
            set { _scene = value; }
        }
        WeTrace _trace = null;
        internal WeTrace Trace
        {
            get
            {
                return _trace;
            }
            set
            {
                _trace = value;
            }
        }
        WeEntityManager _entityManager = null;
        internal WeEntityManager EntityManager
        {
            get
            {
                return _entityManager;
            }
            set
            {
                _entityManager = value;
            }
        }
        WeEntityMove _entityMove = null;
        internal WeEntityMove EntityMove
        {
            get
            {
                return _entityMove;
            }
            set
            {
                _entityMove = value;
            }
        }

        /// <summary>
        /// The helpers exist from construction but are only usable after Init passes them this
        /// engine.
        /// </summary>
        public WeEngine()
        {
            _trace = new WeTrace();
            _entityManager = new WeEntityManager();
            _entityMove = new WeEntityMove();
            _scene = null;
        }

        public void Init(object egData, string format)
        {
          
            // egData must be an object[] holding the mesh bytes at index 0 and optional extra
            // bytes at index 1. Any other type leaves os null, and os[0] then throws.
            object[] os = egData as object[];
            SwigTools.Init();
            SSJJ.WizzardEngineLibrary.WizzardEngine.weOpenEngine();
            SSJJ.WizzardEngineLibrary.WeSceneDesc desc = new SSJJ.WizzardEngineLibrary.WeSceneDesc();
            desc.staticFriction = 0.5f;
            desc.dynamicFriction = 0.5f;
            desc.restitution = 0.1f;
            desc.bodyStaticFriction = 0.5f;
            desc.bodyDynamicFriction = 0.5f;
            desc.bodyRestitution = 0.1f;
            desc.gravity = 2035.0f;
			desc.flag = 0x00000002;
            byte[] meshData = os[0] as byte[];
            byte[] extraData = null;

            if (os.Length > 1)
            {
                extraData = os[1] as byte[];
            }

            if (extraData != null)
            {
                desc.extraMeshData = SwigTools.ByteArray2BytePtr(extraData);
                desc.extraDataLen = extraData.Length;
                desc.meshFormat = SSJJ.WizzardEngineLibrary.WeMeshFormat.Enum.UNITY_TRI;
            }

			// Checked after the extra-data branch, so "SCE" overrides UNITY_TRI. With neither, the
			// descriptor's default format stands.
			if(format.Equals("SCE")){
				desc.meshFormat = SSJJ.WizzardEngineLibrary.WeMeshFormat.Enum.MAX3D_TRI;
			}

            desc.rawMesh = SwigTools.ByteArray2BytePtr(meshData);
            desc.rawMeshLen = meshData.Length;

            // weCreateScene must follow all descriptor fields, including rawMesh. The log prints
            // whether it returned null.
            this.Scene = SSJJ.WizzardEngineLibrary.WizzardEngine.weCreateScene(desc);
            UnityEngine.Debug.Log(this.Scene == null);
            // The helpers are initialised after Scene is assigned, so they can reach the scene
            // through this engine.
            _trace.init(this);
            _entityManager.init(this);
            _entityMove.init(this);

            SSJJ.WizzardEngineLibrary.WeConfig config = new SSJJ.WizzardEngineLibrary.WeConfig();
            // The current config is read first so that fields not set here keep their engine
            // values.
            SSJJ.WizzardEngineLibrary.WizzardEngine.weGetConfig(config);
            config.worldEntityId = -2;
            config.maxBodyNum = WeConstant.MAX_BODY_NUM;
            config.maxShapesPerBody = WeConstant.MAX_SHAPES_PER_BODY;
            config.sceneContactOffset = WeConstant.CONTACT_OFFSET;
            config.maxPenetrationDepth = WeConstant.MAX_PENETRATION_DEPTH;
            SSJJ.WizzardEngineLibrary.WizzardEngine.weSetConfig(config);
            EngineProxy.hasInit = true;
        }

        /// <summary>
        /// Mirrors Init in reverse: helpers first, then the scene if one was created, then the
        /// engine and the SwigTools buffers.
        /// </summary>
        public void dispose()
        {
            _trace.dispose();
            _entityManager.dispose();
            _entityMove.dispose();
            if (this.Scene != null)
            {
                SSJJ.WizzardEngineLibrary.WizzardEngine.weFreeScene(this.Scene);
            }
            SSJJ.WizzardEngineLibrary.WizzardEngine.weCloseEngine();
            SwigTools.Dispose();
            EngineProxy.hasInit = false;
            UnityEngine.Debug.Log("Close Engine");
        }

        /// <summary>
        /// This and the members below add no logic of their own; each one only forwards to the
        /// helper that handles it.
        /// </summary>
        public void clipMoveToEntities(MoveClip clip, IList<ClipMoveEntity> clipMoveEntityList, bool isDetectorTrace, bool traceDeadPlayer)
        {
            _trace.clipMoveToEntities(clip, clipMoveEntityList, isDetectorTrace, traceDeadPlayer);
        }

        public void clipMoveToHitBoxes(MoveClip clip, IList<ClipMoveEntity> clipMoveEntityList)
        {
            _trace.clipMoveToHitBoxes(clip, clipMoveEntityList);
        }

        public int[] getWalkMoveTraceFilterEntityIdList(Entity selfEntity, bool traceDeadPlayer)
        {
            return _trace.getWalkMoveTraceFilterEntityIdList(selfEntity, traceDeadPlayer);
        }

        public Trace getBoxTrace(BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs, BSPLib.Model.BSPBrush brush, int brushmask)
        {
            return _trace.getBoxTrace(start, end, mins, maxs, brush, brushmask);
        }

        public Trace getBoxTraceWithFlag(BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs, BSPLib.Model.BSPBrush brush, int brushmask, int entityId, int flag)
        {
            return _trace.getBoxTraceWithFlag(start, end, mins, maxs, brush, brushmask, entityId, flag);
        }

        public Trace getBoxTraceWithOverlapRecovery(BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs, BSPLib.Model.BSPBrush brush, int brushmask)
        {
            return _trace.getBoxTraceWithOverlapRecovery(start, end, mins, maxs, brush, brushmask);
        }

        public string getNameForEntityShape(int entityId, int shapeId)
        {
            return _entityManager.getNameForEntityShape(entityId, shapeId);
        }

        public void updateDynamicEntity(int opCode, int id, ClipMoveEntity moveEntity)
        {
            _entityManager.updateDynamicEntity(opCode, id, moveEntity);
        }

        public void updateDynamicEntityHitBrush(int opCode, int id, ClipMoveEntity moveEntity)
        {
            _entityManager.updateDynamicEntityHitBrush(opCode, id, moveEntity);
        }

        public void updateMoveEntity(int opCode, Entity entity, BSPLib.Math.Vector3 currentPos, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs)
        {
            _entityManager.updateMoveEntity(opCode, entity, currentPos, mins, maxs);
        }

        public void walkMove(PMove pmove)
        {
            _entityMove.walkMove(pmove);
        }

        public void airMove(PMove pmove)
        {
            _entityMove.airMove(pmove);
        }

        public void ladderMove(PMove pmove)
        {
            _entityMove.ladderMove(pmove);
        }
    }
}
