/*
 * Drives the character-controller side of player movement: walkMove lets the game's own slide move
 * run first and, only when that reports failure, syncs the controller and moves it through the
 * native scene, then writes the result back into the PMove. One native three-float buffer made in
 * init receives positions for both the move and getPosition, so init must run first.
 */
namespace SSJJ.WizzardEngineLibraryCommon
{
    using BSPLib;
    using BSPLib.Math;
    using BSPLib.Trace;
    using SSJJ;
    using SSJJ.Model.Entity;
    using SSJJ.Model.Move;
    using SSJJ.Util;
    using WizzardEngineLibrary;

    internal class WeEntityMove : IEngineEntityMove, IEDisposable
    {
        private WizzardEngineLibrary.SWIGTYPE_p_void _scene;
        private SWIGTYPE_p_float outFFF;
        private IEngine _engine;

        private Vector3 _moveDisp;

        private Vector3 min = new Vector3();
        private Vector3 max = new Vector3();

        private bool isWalk = false;

        public WeEntityMove()
        {
            this._scene = null;
            this._engine = null;
            outFFF = null;
            this._moveDisp = new Vector3();
        }

        public void init(WeEngine eg)
        {
            this._scene = eg.Scene;
            this._engine = eg;
            float[] outFff = new float[3];
            // outFFF is the native buffer reused for every position read.
            outFFF = SwigTools.FloatArray2FloatPtr(outFff, SwigTools.fff_3);
        }

        /// <summary>
        /// 获取实体的min与max
        /// </summary>
        /// <param name="pmove"></param>
        /// <param name="mins"></param>
        /// <param name="maxs"></param>
        private void getEntityMinMax(PMove pmove, Vector3 mins, Vector3 maxs)
        {
            mins.copyFrom(pmove.Min);
            maxs.copyFrom(pmove.Max);
        }

        /// <summary>
        ///  行走系统
        /// </summary>
        /// <param name="pmove"></param>
        /// <param name="velocity"></param>
        /// <param name="endPos"></param>
        private void move(PMove pmove, Vector3 velocity, Vector3 endPos)
        {
            // The displacement is velocity scaled by frame time, so 250 units per second over
            // 0.016 s moves 4 units.
            float frameTime = pmove.FrameTime;
            int id = pmove.PlayerEntityId;

            this._moveDisp.copyFrom(velocity);
            this._moveDisp.scaleBy(frameTime);

            Entity moveEntity = pmove.moveEntity;
            int[] filters = EngineProxy.engine.getWalkMoveTraceFilterEntityIdList(moveEntity, false);

            if(WizzardEngine.weCCTMoveDynamicEntity(this._scene, id, SwigTools.Vector32FloatPtr(this._moveDisp),
                frameTime, 33619969,
                SwigTools.IntArray2IntPtr(filters), filters.Length, outFFF)) {
                // endPos is written only when the engine reports success; otherwise it keeps its
                // incoming value.
                endPos.copyFrom(SwigTools.FloatPtr2Vector3(outFFF));
            }
        }

        /// <summary>
        /// 走动
        /// </summary>
        /// <param name="pmove"></param>
        public void walkMove(PMove pmove)
        {
            // Velocity and position are cloned so that the engine move starts from the state
            // before the slide attempt.
            Vector3 backVelocity = pmove.Velocity.Clone();
            Vector3 position = pmove.Position.Clone();

            if (!pmove.slideMoveNoBump(false)) {
                this.isWalk = true;
                pmove.Velocity = backVelocity;

                getEntityMinMax(pmove, this.min, this.max);
                Entity moveEntity = pmove.moveEntity;
                // Opcode 2 with the pmove bounds lets the engine place and size the controller at
                // the start position before it is moved.
                _engine.updateMoveEntity(2, moveEntity, position, this.min, this.max);
                this.move(pmove, backVelocity, position);

                // If the engine move failed, this assigns back the unchanged start position.
                pmove.Position = position;
            }
        }

        public bool getPosition(int id, Vector3 pos, Vector3 min, Vector3 max)
        {
            bool status = WizzardEngine.weGetCCTPosition(_scene, id, this.outFFF);
            if (status) {
                pos.copyFrom(SwigTools.FloatPtr2Vector3(outFFF));
                // Undoes the mins.z lift applied when positions are sent: engine z 64 with min.z
                // -36 gives 100.
                pos.z -= min.z;
                return true;
            }
            else return false;
        }

        public void dispose()
        {
        }

        /// <summary>
        /// 在空中飘动
        /// </summary>
        /// <param name="pmove"></param>
        public void airMove(PMove pmove)
        {
            // Air movement stays with the game's slide move, and the controller is not moved here.
            pmove.slideMove(true);
        }

        public void ladderMove(PMove pmove)
        {
            this.walkMove(pmove);
        }
    }
}
