/*
 * Mirrors game entities into a native physics scene through the WizzardEngine bindings, keeping
 * per-id tables of what is already registered so that repeated calls either add or update. Public
 * update methods take an opcode (0 add, 1 remove, 2 update), each handling only some of them, and
 * route to private op handlers that fall back to one another depending on whether the id is known
 * yet. Body, detector and hit-box shapes all pass through one shared shape descriptor and one
 * shared entity descriptor, so each call refills them before use. Under mech rules a CareerInfo
 * per id records which career each shape set was built for, and a change triggers a rebuild first.
 * init must run before any other call.
 */
namespace SSJJ.WizzardEngineLibraryCommon
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using BSPLib;
    using BSPLib.Math;
    using BSPLib.Model;
    using BSPLib.Trace;
    using SSJJ;
    using SSJJ.Battle;
    using SSJJ.Manager;
    using SSJJ.Model.Entity;
    using SSJJ.Model.Move;
    using WizzardEngineLibrary;

    internal class WeEntityManager : IEngineEntityManager, IEDisposable
    {
        /// <summary>
        /// Selectors for updatePlayerEntityCareerInfo; UPDATE_MOVE_ENTITY (2) is also compared
        /// against the opCode in the dispatch methods, where 0 means add and 1 means remove. The id
        /// tables work like this: _entityList holds 0 once an empty engine entity exists and a
        /// shape count after that; _normalBrushList holds the body brush object last sent;
        /// _hitBrushList holds a two-table array, [0] mapping bone name to shape id and [1] mapping
        /// shape id to bone name; _moveDuckStatusList holds the last duck state and marks a
        /// registered controller.
        /// </summary>
        private const int UPDATE_DYNAMIC_ENTITY = 1;
        private const int UPDATE_MOVE_ENTITY = 2;
        private const int UPDATE_HITBRUSH_ENTITY = 3;
        private const int UPDATE_SCENEITEM_ENTITY = 4;
        private const int UPDATE_LOCALSCENEITEM_ENTITY = 5;

        //存储所有动态实体的id
        private Hashtable _entityList;

        //存储所有动态实体的包围盒id
        private Hashtable _normalBrushList;

        //存储所有动态实体的碰撞包围盒id
        private Hashtable _hitBrushList;

        //存储动态实体的蹲伏状态
        private Hashtable _moveDuckStatusList;

        //存储动态实体职业信息
        private Hashtable _careerInfoMap;

        //场景对象
        private WizzardEngineLibrary.SWIGTYPE_p_void _scene;

        //动态实体创建描述
        private WizzardEngineLibrary.WeDynamicEntityDesc _entityDesc;

        //动态实体包围盒创建描述
        private WizzardEngineLibrary.WeDynamicShapeDesc _shapeDesc;

        //中间变量
        Vector3 _brushPos = new Vector3();
        /// <summary>
        /// Scratch vectors filled by getBrushPosAndBounds and copied into the shape descriptor;
        /// every brush call overwrites them.
        /// </summary>
        Vector3 _brushBounds = new Vector3();
        /// <summary>
        /// getPlayerEntityExtents returns this field itself, so a caller must read the result
        /// before the next call overwrites it.
        /// </summary>
        private Vector3 playerExtents = new Vector3();    //存储玩家实体包围盒半径


        /// <summary>
        /// Scratch position for the character controller, raised by mins.z before it is sent to the
        /// engine.
        /// </summary>
        private Vector3 movePos;

        /// <summary>
        ///  构造引擎实体管理器
        /// </summary>
        public WeEntityManager()
        {
            _entityList = new Hashtable();
            _normalBrushList = new Hashtable();
            _hitBrushList = new Hashtable();
            _moveDuckStatusList = new Hashtable();
            _careerInfoMap = new Hashtable();
            // The scene and both descriptors stay null until init, and every add or update
            // dereferences them, so init has to run first.
            _scene = null;
            _entityDesc = null;
            _shapeDesc = null;
            movePos = new Vector3();
        }

        /// <summary>
        ///  初始化引擎实体管理器
        /// </summary>
        /// <param name="we"></param>
        public void init(WeEngine we)
        {
            // The two descriptors created here are reused for every engine call and are freed in
            // dispose.
            this._scene = we.Scene;
            this._entityDesc = new WizzardEngineLibrary.WeDynamicEntityDesc();
            this._shapeDesc = new WizzardEngineLibrary.WeDynamicShapeDesc();
        }

        /// <summary>
        /// 根据BSPClass包围盒，获取包围盒中心坐标与长宽高
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="pos"></param>
        /// <param name="bounds"></param>
        private void getBrushPosAndBounds(BSPBrush brush, Vector3 pos, Vector3 bounds)
        {
            // Center is the midpoint of the two corners and bounds is the full size, not a half
            // size: corners (-16,-16,0) and (16,16,72) give pos (0,0,36) and bounds (32,32,72).
            var from = brush.bounds[0];
            var to = brush.bounds[1];
            pos.copyFrom((to + from) * 0.5f);
            bounds.copyFrom(to - from);
        }

        /// <summary>
        /// 获取命中包围盒的位置与长宽高
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="pos"></param>
        /// <param name="bounds"></param>
        private void getHitBrushPosAndBounds(BSPBrush brush, Vector3 pos, Vector3 bounds)
        {
            // Takes position and size as they are stored on the brush, without deriving them from
            // corners.
            pos.copyFrom(brush.position);
            bounds.copyFrom(brush.bound);
        }

        /// <summary>
        ///  获取实体的命中包围盒名称
        /// </summary>
        /// <param name="entityId"></param>
        /// <param name="shapeId"></param>
        /// <returns></returns>
        public string getNameForEntityShape(int entityId, int shapeId)
        {
            // No hit-box table means no hit boxes are registered for this entity, so there is no
            // name to return.
            if(_hitBrushList[entityId] == null) return null;
            else
            {
                Hashtable[] list = _hitBrushList[entityId] as Hashtable[];
                // Index 1 is the shape-id-to-bone-name table built when hit boxes are added.
                Hashtable idBT = list[1];
                return idBT[shapeId].ToString();
            }
        }

        /// <summary>
        ///  更新/浏览动态实体的命中包围盒
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="id"></param>
        /// <param name="moveEntity"></param>
        public void updateDynamicEntityHitBrush(int opCode, int id, ClipMoveEntity moveEntity)
        {
            // Only opcode 2 (update) and opcode 0 (add) are handled; any other value does nothing.
            switch (opCode) {
                case UPDATE_MOVE_ENTITY:
                    opUpdateDynamicEntityHitBrush(id, moveEntity);
                    break;

                case 0:
                    opAddDynamicEntityHitBrush(id, moveEntity);
                    break;
            }
        }

        /// <summary>
        ///  更新/浏览移动实体
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="id"></param>
        /// <param name="moveEntity"></param>
        public void updateDynamicEntity(int opCode, int id, ClipMoveEntity moveEntity)
        {
            // Career changes are checked before the opcode dispatch; an entity not yet added has
            // no CareerInfo, so for it this does nothing.
            updatePlayerEntityCareerInfo(UPDATE_DYNAMIC_ENTITY, id, moveEntity);
            switch (opCode) {
                case UPDATE_MOVE_ENTITY:
                    opUpdateDynamicEntity(id, moveEntity);
                    break;

                case 0:
                    opAddDynamicEntity(id, moveEntity);
                    break;

                // Opcode 1 removes the entity; values other than 0, 1 and 2 are ignored.
                case 1:
                    opRemoveDynamicEntity(id, moveEntity);
                    break;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void dispose()
        {
            // Only the native descriptors are released; the id tables and the scene reference are
            // left as they are.
            if(this._entityDesc != null) this._entityDesc.Dispose();
            if(this._shapeDesc != null) this._shapeDesc.Dispose();
        }

        /// <summary>
        /// 添加/浏览动态实体的命中包围盒
        /// </summary>
        /// <param name="id"></param>
        /// <param name="moveEntity"></param>
        private void opAddDynamicEntityHitBrush(int id, ClipMoveEntity moveEntity)
        {
            IList<HitBoxBrush> brushList = moveEntity.hitBoxBrushList;
            // Add and update fall back to each other, but each does so only after checking
            // _hitBrushList the opposite way, so control bounces between them at most once.
            if(_hitBrushList[id] != null && brushList[0] != null) {     //浏览
                opUpdateDynamicEntityHitBrush(id, moveEntity);
                return;
            }
            Hashtable[] hitList = new Hashtable[2];
            Hashtable nameList = new Hashtable();
            Hashtable idList = new Hashtable();
            hitList[0] = nameList;
            hitList[1] = idList;
            if(_entityList[id] == null) {
                // Hit boxes need an engine entity to attach to, so if none exists one is created
                // as a dynamic actor at the origin.
                addEmptyEntity(WeActorType.Enum.Dynamic, id, moveEntity, new Vector3(0, 0, 0));
            }
            int eid = (int)_entityList[id];
            // Shape ids start after 3, so the first hit box gets 4, clear of body shape 1 and
            // detector shape 2; three brushes get ids 4, 5 and 6.
            int sid = 3;
            foreach (HitBoxBrush brush in brushList) {
                // eid counts the added shapes on top of the stored value, so three hit boxes added
                // to an entity holding 2 leave it at 5.
                eid++;
                sid++;
                addHitBrush(id, 31, sid, brush, 1024);
                // Both directions are kept: bone name to id for later updates, and id to bone name
                // for getNameForEntityShape.
                nameList[brush.boneName] = sid;
                idList[sid] = brush.boneName;
            }
            this._hitBrushList[id] = hitList;
            this._entityList[id] = eid;
        }

        /// <summary>
        ///  更新动态实体的命中包围盒
        /// </summary>
        /// <param name="id"></param>
        /// <param name="moveEntity"></param>
        private void opUpdateDynamicEntityHitBrush(int id, ClipMoveEntity moveEntity)
        {
            IList<HitBoxBrush> brushList = moveEntity.hitBoxBrushList;
            if (_hitBrushList[id] == null) {             //实体不存在
                if (brushList[0] != null)
                    opAddDynamicEntityHitBrush(id, moveEntity);
            }
            else {
                // The shot-career check can rebuild the whole hit-box table, so it runs before
                // nameList is read and the lookups below see the new ids.
                updatePlayerEntityCareerInfo(UPDATE_HITBRUSH_ENTITY, id, moveEntity);
                Hashtable[] hitList = _hitBrushList[id] as Hashtable[];
                Hashtable nameList = hitList[0];
                foreach (HitBoxBrush brush in brushList) {
                    // Each brush is matched to its existing shape by bone name and changed in
                    // place with flag 7 rather than added again.
                    setHitBrush(id, 7, (int)nameList[brush.boneName], brush, 1024);
                }
            }
        }

        /// <summary>
        /// 更新动态实体
        /// </summary>
        /// <param name="id"></param>
        /// <param name="moveEntity"></param>
        private void opUpdateDynamicEntity(int id, ClipMoveEntity moveEntity)
        {
            //实体不存在
            if (_entityList[id] == null || _normalBrushList[id] == null) {
                // An entity without a recorded body brush is treated as new, which also retries an
                // earlier add that stopped on a missing brush.
                opAddDynamicEntity(id, moveEntity);
                return;
            }
            //玩家实体更新坐标
            _entityDesc.pos = SwigTools.Vector32FloatPtr(moveEntity.entityPos);

            // _entityDesc.pos is set above even when the brush turns out missing, because
            // setNormalBrush sends that same pointer as the entity position.
            BSPBrush brush = moveEntity.getBrush();
            if (brush == null || brush.bounds[0] == null) return;
            // This is a reference comparison: only a different brush object counts as a change, so
            // a brush mutated in place is moved but not reshaped.
            if ((object)brush == _normalBrushList[id]) 
            {
                //包围盒没有变化，直接移动实体位置
                WizzardEngine.weMoveDynamicEntity(_scene, id, _entityDesc.pos);
            }
            else {
                //包围盒有新增或没有 ， 重新增加包围盒
                _normalBrushList[id] = brush;
                // Replaces body shape 1 and moves the entity in one engine call, using the
                // position set above.
                setNormalBrush(id, 9, 1, brush, 256);
            }
        }

        /// <summary>
        /// 添加动态实体
        /// </summary>
        /// <param name="id"></param>
        /// <param name="moveEntity"></param>
        private void opAddDynamicEntity(int id, ClipMoveEntity moveEntity)
        {
            // An id with both an engine entity and a body brush is already added, so the call
            // becomes an update.
            if (_entityList[id] != null && _normalBrushList[id] != null) {   //浏览
                opUpdateDynamicEntity(id, moveEntity);
                return;
            }
            //无实体，添加一个实体,不添加包围盒
            if (_entityList[id] == null) {
                // Static entities become Static actors and all others become Controlled actors,
                // both placed at the entity's own position.
                if(moveEntity.isStatic)addEmptyEntity(WeActorType.Enum.Static, id, moveEntity, moveEntity._entityPos);
                else         addEmptyEntity(WeActorType.Enum.Controlled, id, moveEntity, moveEntity._entityPos);
            }
            if (_normalBrushList[id] == null) {
                //实体增加包围盒
                int shapeCount = 1;
                BSPBrush brush = moveEntity.getBrush();
                // Returning here leaves _entityList at 0 and no body brush recorded, so the next
                // add or update tries again.
                if (brush == null || brush.bounds[0] == null) return;
                _normalBrushList[id] = brush;
                // Static entities get content mask 1 for their body and all others get 256.
                addNormalBrush(id, 9, 1, brush, (uint)(moveEntity.isStatic? 1 : 256));

                brush = moveEntity.detectorBrush;
                if (brush != null) {
                    shapeCount++;
                    // The detector shape uses sid 2 with mask 512, so it can be removed apart from
                    // the body shape.
                    addNormalBrush(id, 9, 2, brush, 512);
                }
                // Once the shapes are attached, _entityList holds the shape count: 1, or 2 when a
                // detector is present.
                this._entityList[id] = shapeCount;
            }
        }

        /// <summary>
        /// 移除动态实体
        /// </summary>
        /// <param name="id"></param>
        /// <param name="moveEntity"></param>
        private void opRemoveDynamicEntity(int id, ClipMoveEntity moveEntity)
        {
            // Unknown ids are ignored, so removing the same id twice has no further effect.
            if(_entityList[id] == null) return;
            //移除实体
            WizzardEngine.weRemoveEntity(_scene, id);

            // Every table entry for the id is dropped, so a later add rebuilds the entity, its
            // shapes, hit boxes and career info from scratch.
            this._entityList.Remove(id);
            this._normalBrushList.Remove(id);
            this._hitBrushList.Remove(id);
            this._moveDuckStatusList.Remove(id);
            this._careerInfoMap.Remove(id);
        }

        /// <summary>
        /// 更新/走动专用的移动实体
        /// </summary>
        /// <param name="opCode"></param>
        /// <param name="entity"></param>
        /// <param name="currentPos"></param>
        /// <param name="mins"></param>
        /// <param name="maxs"></param>
        public void updateMoveEntity(int opCode, Entity entity, Vector3 currentPos, Vector3 mins, Vector3 maxs)
        {
            if(!(entity is PlayerEntity)) return;
            PlayerEntity playerEntity = entity as PlayerEntity;

            // Only player entities reach this point. The move career is checked before the
            // dispatch, so a resize for a new career sets duck status 3 before the position update
            // compares it. Only opcode 2 is handled.
            updatePlayerEntityCareerInfo(UPDATE_MOVE_ENTITY, entity.ID, playerEntity);
            switch (opCode) {
                case UPDATE_MOVE_ENTITY:
                    opUpdateMovePlayerEntity(playerEntity, currentPos, mins, maxs);
                    break;
            }
        }

        /// <summary>
        /// 更新走动专用的移动实体
        /// </summary>
        /// <param name="Entity"></param>
        /// <param name="currentPos"></param>
        /// <param name="mins"></param>
        /// <param name="maxs"></param>
        private void opUpdateMovePlayerEntity(PlayerEntity playerEntity, Vector3 currentPos, Vector3 mins, Vector3 maxs)
        {
            int id = playerEntity.ID;
            //不在移动实体中，则添加实体
            if (_moveDuckStatusList[id] == null) {
                // No duck status means the controller was never registered through this path.
                opAddMovePlayerEntity(playerEntity, currentPos, mins, maxs);
            }
            else {
                //更新实体位置
                movePos.setTo(currentPos.x, currentPos.y, currentPos.z + mins.z);
                // The engine position is currentPos raised by mins.z: z = 100 with mins.z = -36
                // sends z = 64, and WeEntityMove.getPosition subtracts min.z to get back.
                WizzardEngine.weSetCCTPosition(_scene, playerEntity.ID, SwigTools.Vector32FloatPtr(movePos));
                int duck = playerEntity.DuckState;
                // The stored value is boxed, so Equals compares int values; when the duck state
                // has not changed the height is left alone.
                if (_moveDuckStatusList[id].Equals(duck)) return;
                //旧的蹲伏状态信息与新获取的不相等，更改引擎包围盒大小
                _moveDuckStatusList[id] = duck;
                // The new controller height is the full box height, so mins.z = -36 and maxs.z =
                // 36 give 72.
                float h = maxs.z - mins.z;
                WizzardEngine.weResizeCCTActorHeight(this._scene, id, h);
            }
        }

        ///添加走动专用的移动实体
        private void opAddMovePlayerEntity(PlayerEntity playerEntity, Vector3 currentPos, Vector3 mins, Vector3 maxs)
        {
            int id = playerEntity.ID;
            //实体存在，执行更新过程
            if (_moveDuckStatusList[id] != null) {
                opUpdateMovePlayerEntity(playerEntity, currentPos, mins, maxs);
            }
            else {
                //将该实体加入能蹲伏实体列表
                _moveDuckStatusList[id] = playerEntity.DuckState;

                // The duck state is stored first so that the next call takes the update path; on
                // this path currentPos is used without the mins.z offset that updates apply.
                if (_entityList[id] == null) {
                    //加入空实体，不加入包围盒
                    addEmptyEntity(WeActorType.Enum.Controlled, id, playerEntity, currentPos);
                }
                else {
                    //设置引擎实体的位置
                    WizzardEngine.weSetCCTPosition(_scene, id, SwigTools.Vector32FloatPtr(currentPos));
                }
            }
        }

        /// <summary>
        /// 对场景中的动态实体增加包围盒
        /// </summary>
        /// <param name="id">所属动态实体ID号</param>
        /// <param name="flag">SOLID = 1, CONTENTS = 8,ACTOR = 0x10, HITBOXSRC = 0x20, HITBOXTAR =0x40，角色控制器包围盒等等标记</param>
        /// <param name="sid">新建任意的ID号</param>
        /// <param name="brush">bsp笔刷信息,提供位置和长宽高信息</param>
        /// <param name="contentMask">物理碰撞过程类型标记</param>
        private void addNormalBrush(int id, int flag, int sid, BSPBrush brush, uint contentMask)
        {
            // The shared _shapeDesc keeps the values of the previous call, so each field is
            // refilled here; a null brush adds nothing.
            if(brush != null) {
                _shapeDesc.flag = flag;
                _shapeDesc.eid = id;
                _shapeDesc.sid = sid;
                _shapeDesc.fdInfo = contentMask;
                getBrushPosAndBounds(brush, _brushPos, _brushBounds);
                _shapeDesc.pos = SwigTools.Vector32FloatPtr(_brushPos);
                _shapeDesc.bounds = SwigTools.Vector32FloatPtr(_brushBounds);
                WizzardEngine.weAddShapeToDyanamicEntity(_scene, this._shapeDesc);
            }
        }

        /// <summary>
        /// 设置场景中动态实体的包围盒：设置现存包围盒的边界，材质等
        /// </summary>
        /// <param name="id">所属动态实体ID号</param>
        /// <param name="flag">Bit Change</param>
        /// <param name="sid">包围盒ID号</param>
        /// <param name="brush">bsp笔刷信息,提供位置和长宽高信息</param>
        /// <param name="contentMask">物理材质</param>
        private void setNormalBrush(int id, int flag, int sid, BSPBrush brush, uint contentMask)
        {
            if(brush != null) {
                _shapeDesc.flag = flag;
                _shapeDesc.eid = id;
                _shapeDesc.sid = sid;
                _shapeDesc.fdInfo = contentMask;
                getBrushPosAndBounds(brush, _brushPos, _brushBounds);
                _shapeDesc.pos = SwigTools.Vector32FloatPtr(_brushPos);
                _shapeDesc.bounds = SwigTools.Vector32FloatPtr(_brushBounds);
                
                // Sends the entity position from _entityDesc.pos together with the shape, so the
                // caller must set that pointer first, as opUpdateDynamicEntity does.
                WizzardEngine.weUpdateDynamicEntity(_scene, id, this._entityDesc.pos, this._shapeDesc);
            }
        }
        
        /// <summary>
        /// 增加动态命中包围盒
        /// </summary>
        /// <param name="id"></param>
        /// <param name="flag"></param>
        /// <param name="sid"></param>
        /// <param name="brush"></param>
        /// <param name="contentMask"></param>
        private void addHitBrush(int id, int flag, int sid, BSPBrush brush, uint contentMask)
        {
            if (brush != null) {
                _shapeDesc.flag = flag;
                _shapeDesc.eid = id;
                _shapeDesc.sid = sid;
                _shapeDesc.fdInfo = contentMask;
                getBrushPosAndBounds(brush, _brushPos, _brushBounds);
                _shapeDesc.pos = SwigTools.Vector32FloatPtr(_brushPos);
                _shapeDesc.bounds = SwigTools.Vector32FloatPtr(_brushBounds);

                // Hit boxes also carry the brush rotation as a matrix, while center and size still
                // come from the brush corners.
                _shapeDesc.matrix = SwigTools.Matrix4x42FloatPtr(brush.rotation);
                WizzardEngine.weAddShapeToDyanamicEntity(this._scene, this._shapeDesc);
            }
        }

        /// <summary>
        /// 设置动态实体命中包围盒
        /// </summary>
        /// <param name="id"></param>
        /// <param name="flag"></param>
        /// <param name="sid"></param>
        /// <param name="brush"></param>
        /// <param name="contentMask"></param>
        private void setHitBrush(int id, int flag, int sid, BSPBrush brush, uint contentMask)
        {
            if (brush != null) {
                _shapeDesc.flag = flag;
                _shapeDesc.eid = id;
                _shapeDesc.sid = sid;
                _shapeDesc.fdInfo = contentMask;
                getBrushPosAndBounds(brush, _brushPos, _brushBounds);
                _shapeDesc.pos = SwigTools.Vector32FloatPtr(_brushPos);
                _shapeDesc.bounds = SwigTools.Vector32FloatPtr(_brushBounds);

                _shapeDesc.matrix = SwigTools.Matrix4x42FloatPtr(brush.rotation);
                // Changes an existing shape identified by eid and sid instead of adding a new one.
                WizzardEngine.weSetDynamicEntityShape(this._scene, this._shapeDesc);
            }
        }

        /// <summary>
        /// 增加【玩家实体】的空实体，并且为实体根据input设置包围盒大小
        /// </summary>
        /// <param name="id"></param>
        /// <param name="input"></param>
        private void addEmptyEntity(WeActorType.Enum actorType, int id, PlayerEntity entity, Vector3 currentPos)
        {
            // Extents come from the career's configured bounds, and the CareerInfo records that
            // career for all three shape sets so later checks react only to a change.
            if (entity != null) {
                Vector3 playerExtents = this.getPlayerEntityExtents(entity.Career);
                this._entityDesc.sideExtent = playerExtents.x;
                this._entityDesc.forwardExtent = playerExtents.y;
                this._entityDesc.height = playerExtents.z;
                CareerInfo careerInfo = new CareerInfo();
                careerInfo.normalCareer = careerInfo.moveCareer = careerInfo.shotCareer = entity.Career;
                this._careerInfoMap[id] = careerInfo;
            }
            this._entityDesc.id = id;
            this._entityDesc.pos = SwigTools.Vector32FloatPtr(currentPos);
            WizzardEngine.weAddEntity(this._scene, WeActorType.Enum.Controlled, this._entityDesc);
            // 0 marks an engine entity that has no shapes yet.
            this._entityList[id] = 0;
        }


        /// <summary>
        /// 增加【非玩家】的空实体，并且为实体根据input设置包围盒大小
        /// </summary>
        /// <param name="id"></param>
        /// <param name="input"></param>
        private void addEmptyEntity(WeActorType.Enum actorType, int id, ClipMoveEntity entity, Vector3 currentPos)
        {
            if (entity != null) {
                Vector3 playerExtents = entity._extents;
                // The entity's own extents take precedence, and the career bounds are the
                // fallback.
                if (playerExtents == null) playerExtents = this.getPlayerEntityExtents(entity.Career);
                this._entityDesc.sideExtent = playerExtents.x;
                this._entityDesc.forwardExtent = playerExtents.y;
                this._entityDesc.height = playerExtents.z;
                CareerInfo careerInfo = new CareerInfo();
                careerInfo.normalCareer = careerInfo.moveCareer = careerInfo.shotCareer = entity.Career;
                this._careerInfoMap[id] = careerInfo;
            }
            this._entityDesc.id = id;
            this._entityDesc.pos = SwigTools.Vector32FloatPtr(currentPos);
            WizzardEngine.weAddEntity(this._scene, actorType, this._entityDesc);
            this._entityList[id] = 0;
        }

        public Vector3 getPlayerEntityExtents(string career)
        {
            // Gives the full size along each axis: mins (-16,-16,0) and maxs (16,16,72) give
            // (32,32,72).
            Vector3 mins = BoundBoxConfig.getBoundsMinForNormalPlayer(career);
            Vector3 maxs = BoundBoxConfig.getBoundsMaxForNormalPlayer(career);
            playerExtents.x = maxs.x - mins.x;
            playerExtents.y = maxs.y - mins.y;
            playerExtents.z = maxs.z - mins.z;
            return playerExtents;
        }

        /// <summary>
        ///  当玩家的职业技能改变时执行
        /// </summary>
        /// <param name="careerInfo"></param>
        /// <param name="id"></param>
        /// <param name="moveEntity">玩家实体</param>
        public void updatePlayerEntityNormCareer(CareerInfo careerInfo, int id, ClipMoveEntity moveEntity)
        {
            // Body shape 1 and detector shape 2 are removed and added again from the entity's
            // current brushes; the detector is added back only if the entity has one.
            BSPBrush brush = moveEntity.getBrush();
            _normalBrushList[id] = brush;
            WizzardEngine.weRemoveShapeFromDynamicEntity(_scene, id, 1);
            addNormalBrush(id, 9, 1, brush, 256);
            WizzardEngine.weRemoveShapeFromDynamicEntity(_scene, id, 2);
            if (moveEntity != null) {
                brush = moveEntity.detectorBrush;
                if (brush != null) {
                    addNormalBrush(id, 9, 2, brush, 512);
                }
            }
            // Recording the career makes later checks skip this rebuild until the career changes
            // again.
            careerInfo.normalCareer = moveEntity.Career;
        }

        /// <summary>
        ///  当玩家的职业技能改变时执行
        /// </summary>
        /// <param name="careerInfo"></param>
        /// <param name="id"></param>
        /// <param name="playerEntity">玩家实体</param>
        public void updatePlayerEntityMoveCareer(CareerInfo careerInfo, int id, PlayerEntity playerEntity)
        {
            //职业发生改变，调整引擎包围盒大小
            Vector3 adjustBound = getPlayerEntityExtents(playerEntity.Career);
            // Resizes the width from the career bounds, passing y before x, and then the height
            // from z.
            WizzardEngine.weResizeCCTActorExtents(_scene, id, adjustBound.y, adjustBound.x);
            WizzardEngine.weResizeCCTActorHeight(_scene, id, adjustBound.z);

            // Duck status is forced to 3, so the next move update compares the real duck state
            // against 3 and, unless it equals 3, resizes the height from that frame's mins and
            // maxs.
            _moveDuckStatusList[id] = 3;
            careerInfo.moveCareer = playerEntity.Career;
        }

        /// <summary>
        ///  当玩家的职业技能改变时执行
        /// </summary>
        /// <param name="careerInfo"></param>
        /// <param name="id"></param>
        /// <param name="moveEntity">玩家实体</param>
        public void updatePlayerEntityMoveCareer(CareerInfo careerInfo, int id, ClipMoveEntity moveEntity)
        {
            //职业发生改变，调整引擎包围盒大小
            Vector3 adjustBound = getPlayerEntityExtents(moveEntity.Career);
            // Same steps as the PlayerEntity overload, used when a dynamic-entity update detects
            // the change.
            WizzardEngine.weResizeCCTActorExtents(_scene, id, adjustBound.y, adjustBound.x);
            WizzardEngine.weResizeCCTActorHeight(_scene, id, adjustBound.z);

            _moveDuckStatusList[id] = 3;
            careerInfo.moveCareer = moveEntity.Career;
        }
        /// <summary>
        ///  当玩家的职业技能改变时执行
        /// </summary>
        /// <param name="careerInfo"></param>
        /// <param name="id"></param>
        /// <param name="moveEntity">玩家实体</param>
        public void updatePlayerEntityShotCareer(CareerInfo careerInfo, int id, ClipMoveEntity moveEntity)
        {
            IList<HitBoxBrush> brushList = moveEntity.hitBoxBrushList;
            // The earlier hit boxes are removed, new ones are added with sids starting at 4, and
            // the name tables are replaced.
            Hashtable[] oldList = _hitBrushList[id] as Hashtable[];
            if (oldList != null) {
                // Walks the keys of the id table, so each old hit-box shape is removed from the
                // engine by its id.
                foreach (object oldSid in oldList[1].Keys)
                    WizzardEngine.weRemoveShapeFromDynamicEntity(_scene, id, (int)oldSid);
            }
            Hashtable[] hitList = new Hashtable[2];
            Hashtable nameList = new Hashtable();
            Hashtable idList = new Hashtable();
            hitList[0] = nameList;
            hitList[1] = idList;
            int sid = 3;
            foreach (HitBoxBrush brush in brushList)
            {
                sid++;
                addHitBrush(id, 31, sid, brush, 1024);
                nameList[brush.boneName] = sid;
                idList[sid] = brush.boneName;
            }
            // The new tables replace the old ones, so opUpdateDynamicEntityHitBrush looks up the
            // new ids.
            this._hitBrushList[id] = hitList;
            careerInfo.shotCareer = moveEntity.Career;
        }

        /// <summary>
        /// 更新引擎中玩家实体对应的职业包围盒信息
        /// </summary>
        /// <param name="updateType"></param>
        /// <param name="id"></param>
        /// <param name="entity"></param>
        private void updatePlayerEntityCareerInfo(int updateType, int id, object entity)
        {
            // Career tracking applies only under mech rules, and only to ids that received a
            // CareerInfo from addEmptyEntity; otherwise nothing happens.
            if(Rule.isMechRule(BattleGameManager.Instance.RaceType) && entity != null) {
                if (_careerInfoMap[id] == null) return;
                CareerInfo careerInfo = _careerInfoMap[id] as CareerInfo;
                ClipMoveEntity moveEntity = null;
                switch (updateType) {
                    // A dynamic update checks the body shapes and controller size, a move update
                    // checks only the controller size, and a hit-brush update checks only the hit
                    // boxes; each handler records its own career field.
                    case UPDATE_DYNAMIC_ENTITY:
                        moveEntity = entity as ClipMoveEntity;
                        if(moveEntity.Career != careerInfo.normalCareer)  updatePlayerEntityNormCareer(careerInfo, id, moveEntity);
                        if(moveEntity.Career != careerInfo.moveCareer)    updatePlayerEntityMoveCareer(careerInfo, id, moveEntity);
                        break;
                    case UPDATE_MOVE_ENTITY:
                        PlayerEntity playerEntity = entity as PlayerEntity;
                        if(playerEntity.Career != careerInfo.moveCareer) {
                            updatePlayerEntityMoveCareer(careerInfo, id, playerEntity);
                        }
                        break;
                    case UPDATE_HITBRUSH_ENTITY:
                        moveEntity = entity as ClipMoveEntity;
                        if (moveEntity.Career != careerInfo.shotCareer) {
                            updatePlayerEntityShotCareer(careerInfo, id, moveEntity);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Stores the last career each shape set was built for: body and detector, controller size, and
    /// hit boxes, since these update at different times.
    /// </summary>
    class CareerInfo
    {
        public string normalCareer, moveCareer, shotCareer;
    }
}
