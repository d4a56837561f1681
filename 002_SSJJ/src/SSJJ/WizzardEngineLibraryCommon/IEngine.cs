/*
 * Splits the engine contract into small interfaces that IEngine combines: disposal, tracing
 * against entities, hit boxes and brushes, dynamic entity updates, and walk, air and ladder
 * movement. Movement and traces use BSPLib math and trace types. Init takes the engine data as an
 * untyped object together with a format string.
 */
using System.Collections.Generic;

namespace SSJJ.WizzardEngineLibraryCommon {
    public interface IEDisposable {
        void dispose();
    }

    public interface IEngine : IEDisposable, IEngineTrace, IEngineEntityManager, IEngineEntityMove {
        /// <summary>
        /// format is optional, and leaving it out passes "BSP".
        /// </summary>
        void Init(object egData, string format = "BSP");
    }

    public interface IEngineEntityManager {
        string getNameForEntityShape(int entityId, int shapeId);

        void updateDynamicEntityHitBrush(int opCode, int id, BSPLib.Trace.ClipMoveEntity moveOjbect);

        void updateDynamicEntity(int opCode, int id, BSPLib.Trace.ClipMoveEntity moveEntity);

        /// <summary>
        /// Takes the entity together with its current position and its mins and maxs bounds, all as
        /// BSPLib vectors.
        /// </summary>
        void updateMoveEntity(int opCode, SSJJ.Model.Entity.Entity entity, BSPLib.Math.Vector3 currentPos, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs);
    }

    public interface IEngineEntityMove {
        void walkMove(SSJJ.Model.Move.PMove pmove);

        void airMove(SSJJ.Model.Move.PMove pmove);

        void ladderMove(SSJJ.Model.Move.PMove pmove);
    }

    public interface IEngineTrace {
        void clipMoveToEntities(BSPLib.Trace.MoveClip clip, IList<BSPLib.Trace.ClipMoveEntity> clipMoveEntityList, bool isDetectorTrace, bool traceDeadPlayer);

        void clipMoveToHitBoxes(BSPLib.Trace.MoveClip clip, IList<BSPLib.Trace.ClipMoveEntity> clipMoveEntityList);

        /// <summary>
        /// Traces a box bounded by mins and maxs from start to end and returns the outcome as a
        /// BSPLib Trace.
        /// </summary>
        BSPLib.Trace.Trace getBoxTraceWithFlag(BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs, BSPLib.Model.BSPBrush brush, int brushmask, int entityId, int flag);

        /// <summary>
        /// Returns entity ids as an array; traceDeadPlayer has the same name as the flag on
        /// clipMoveToEntities.
        /// </summary>
        int[] getWalkMoveTraceFilterEntityIdList(SSJJ.Model.Entity.Entity selfEntity, bool traceDeadPlayer);
    }
}
