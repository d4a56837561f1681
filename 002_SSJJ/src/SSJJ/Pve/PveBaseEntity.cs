/*
 * Base PVE enemy: a MonoBehaviour that takes its stats from monster data, drives A* pathing and a
 * state machine, mirrors its position into the BSP collision engine through a ClipMoveEntity, and
 * takes hits from child Bone colliders. initFromXmlData fills the stats and calls ResetPlayerData,
 * which must run before the first Update because Update ticks the state machine it creates. Each
 * frame Update eases the displayed health, pushes position to the engine, ticks the state machine,
 * then calls the subclass hook. BeHit lowers hp, records statistics and, at zero, calls Die and
 * posts a kill event.
 */
using UnityEngine;
using System.Collections.Generic;
using BSPLib.Trace;
using BSPLib.Model;
using SSJJ.WizzardEngineLibraryCommon;
using SSJJ.Data;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Model;
using SSJJ.Model.Move;
using SSJJ.Model.Weapon;
using SSJJ.Util;
using SSJJ.Utility;
using SSJJ.Battle;
using Pathfinding;
using Pathfinding.RVO;

namespace SSJJ.Pve
{
	public class PveBaseEntity : MonoBehaviour {
		/// <summary>
		/// initFromXmlData replaces this default with the data value divided by 1000.
		/// </summary>
		public float attackInterval = 0.5f;
		
        public float death2hideTime = 3;
        public bool hasReachTarget = false;
        public bool isMoving = false;
        /// <summary>
        /// Chooses the hit effect asset in HitEffect; PveHumanEntity sets it during its setup.
        /// </summary>
        public bool isHuman = false;
        public string entityType;
        public string careerName;
        public int maxHp;
        public int moveSpeed;
        public float ATK;
        /// <summary>
        /// Used both as a distance limit and as the sight-ray length in the chase and attack
        /// conditions.
        /// </summary>
        public int atkRange;
        public int turnSpeed;
        

        public int hp;
        public bool isDead;
        

        public StateMachine<PveBaseEntity> stateMachine;
        public StateMachine<PveBaseEntity> StateMachine
        {
            get
            {
                return stateMachine;
            }
        }
        public Animator animator;
        public ClipMoveEntity clipMoveEntity;
        /// <summary>
        /// The engine entity id, available only after createClipMoveEntity has built the
        /// ClipMoveEntity.
        /// </summary>
        public int ID
        {
            get { return clipMoveEntity.entityID; }
        }
        protected BSPBrush normalBrush = null;
        protected BSPBrush duckBrush = null;
        protected BSPBrush duckJumpBrush = null;
        protected BSPBrush detectorBrush = null;

        private Seeker seeker;
        public RVOController rvoController;
        public RichAI aiPath;
        /// <summary>
        /// Health shown trailing the real hp; Update moves it halfway towards hp each frame for the
        /// health bar.
        /// </summary>
        protected float lerpHp;

        #region 初始化
        private void Awake()
        {
            
        }

        /// <summary>
        /// Runs setup in a fixed order: stats first, then pathing components, state machine, engine
        /// entity (whose brushes are keyed by entityType), layers and bone hit hooks.
        /// </summary>
        public void ResetPlayerData()
        {
            initData();
            initPath();
            initStateMachine();
            createClipMoveEntity();
            setEnemyLayer();
            AddBone();
        }

        private void initData()
        {
            // Real and displayed health both restart full, so the bar shows no trailing drain
            // after a reset.
            lerpHp = hp = maxHp;
            isDead = false;
        }

        public virtual void initPath()
        {
            // Components are added only on the first call; later resets reuse them and just
            // reapply the settings below.
            if(aiPath == null)
            {
                rvoController = gameObject.AddComponent<RVOController>();
                seeker = gameObject.AddComponent<Seeker>();
                aiPath = gameObject.AddComponent<RichAI>();
                gameObject.AddComponent<FunnelModifier>();
            }

            aiPath.canMove = true;
            aiPath.canSearch = true;
            aiPath.rotationSpeed = turnSpeed;
            // Ground checks, start/end snapping and RVO obstacles all use only the Map layer.
            aiPath.groundMask = 1 << LayerMask.NameToLayer("Map");
            // Arrival within 70 units fires targetReachedAction; the path is recomputed every 1
            // second.
            aiPath.endReachedDistance = 70;
            aiPath.maxSpeed = moveSpeed;
            aiPath.targetReachedAction += OnTargetReached;
            aiPath.targetMoveAction += OnTargetMove;
            aiPath.repathRate = 1.0f;

            seeker.startEndModifier.exactStartPoint = Pathfinding.StartEndModifier.Exactness.Original;
            seeker.startEndModifier.exactEndPoint = Pathfinding.StartEndModifier.Exactness.ClosestOnNode;
            seeker.startEndModifier.mask = 1 << LayerMask.NameToLayer("Map");

            rvoController.radius = 40;
            rvoController.maxSpeed = moveSpeed;
            rvoController.height = 170;
            rvoController.neighbourDist = 70;
            rvoController.mask = 1 << LayerMask.NameToLayer("Map");
            // Collider centred at half of the 170 height, the same 85 offset the chase and attack
            // sight rays start from.
            rvoController.center = new Vector3(0, 85, 0);
            rvoController.rotationSpeed = turnSpeed * 6; 
         
        }

        public void SetPathType(Seeker.PathType type)
        {
            if (seeker != null)
            {
                seeker.pathType = type;
            }
        }

        public virtual void OnTargetReached()
        {
            hasReachTarget = true;
        }

        public virtual void OnTargetMove(bool hasMove)
        {
            isMoving = hasMove;
        }
        #endregion

        #region HP && Dead
        /// <summary>
        /// Unhooks the bone colliders, removes the pathing components, marks the entity dead and
        /// takes it out of both the collision engine and the client entity list; PvePatrolEntity
        /// extends this.
        /// </summary>
        public virtual void Die()
        {
            var boxList = GetComponentsInChildren<BoxCollider>();
            for(int i = 0,max = boxList.Length; i < max; i++)
            {
                var bone = boxList[i].gameObject.TryGetComponent<Bone>();
                bone.OnBeHit -= BeHit;
            }

            Destroy(gameObject.GetComponent<RVOController>());
            Destroy(gameObject.GetComponent<RichAI>());
            Destroy(gameObject.GetComponent<FunnelModifier>());
            Destroy(gameObject.GetComponent<Seeker>());

            isDead = true;
            EngineProxy.engine.updateDynamicEntity(DynamicEntityHandleType.REMOVE, clipMoveEntity.entityID, clipMoveEntity);
            SSJJ.Manager.ClientEntityManager.Instance._clipMoveEntityList.Remove(clipMoveEntity);
        }

        public void initFromXmlData(tpl_pve_monster data)
        {
            entityType = data.CodeName;
            careerName = data.MonsterName;
            maxHp = data.HP;
            // Integer Random.Range excludes its upper bound, so speed ends up 20 below to 19 above
            // the data value, e.g. 600 gives 580 to 619.
            moveSpeed = data.MoveSpeed + Random.Range(-20,20);
            turnSpeed = data.TurnSpeed;
            ATK = data.ATK;
            atkRange = data.Range;
            // Divided by 1000, so 1500 in the data becomes 1.5.
            attackInterval = data.AttackInterval / 1000.0f;

            ResetPlayerData();
        }
        #endregion

        #region Bone
        /// <summary>
        /// Every BoxCollider under the entity gets a Bone initialised with this entity and routed
        /// to BeHit; Die removes the same handlers.
        /// </summary>
        private void AddBone()
        {
            var boxList = GetComponentsInChildren<BoxCollider>();
            for (int i = 0, max = boxList.Length; i < max; i++)
            {
                var bone = boxList[i].gameObject.TryGetComponent<Bone>();
                bone.Init(this);
                bone.OnBeHit += BeHit;
            }
        }

        public virtual void BeHit(BeingHitData data)
        {
            int damage = data.damage;
            // Hits on a dead entity are ignored entirely: no effect, statistics or health bar
            // update.
            if(isDead) return;

            HitEffect(data.HitPos);
            TrainingUIMgr.Ins.Aim.OnChangeAim(damage, data.HitHead);

            // Damage is counted only up to the remaining hp, so 30 hp hit for 50 adds 30; a
            // one-shot kill needs full hp and damage at least that hp.
            Statistics.Ins.TotalDamage += Mathf.Min(damage, hp);
            if (hp == maxHp && damage >= hp) Statistics.Ins.OneShootKill += 1;

            hp -= damage;
            // At zero the killer is recorded as the local player and the victim as this entity's
            // engine id, then the kill is announced.
            if (hp <= 0f)
            {
                hp = 0;
                Statistics.Ins.KillNum += 1;
                if (data.HitHead) Statistics.Ins.HitHeadTime += 1;
                Die();
                PlayerMgr.Ins.MultiKill++;
                // 玩家击杀事件
                data.HitPlayerID = Manager.MyPlayerManager.Instance.MyEntity.ID;
                data.BeHitPlayerID = ID;
                data.PlayerName = Manager.MyPlayerManager.Instance.MyEntity.PlayerName;
                data.BeKillPlayerName = careerName;
                data.CurKillNum = PlayerMgr.Ins.MultiKill;

                PostKillEvent(data);
            }
			
			// Shows the current hp fraction and the trailing lerpHp fraction, e.g. maxHp 100, hp
			// 40 and lerpHp 70 give 0.4 and 0.7.
			TrainingUIMgr.Ins.TrainingBloorBarUI.Show(careerName, ((float)hp / (float)maxHp), lerpHp / maxHp,PveCharacterController.instance);
        }

        public void PostKillEvent(BeingHitData data)
        {
            KillPlayerInfoData killData = new KillPlayerInfoData();
            killData.KillPlayerName = data.PlayerName;
            killData.BeKillPlayerName = data.BeKillPlayerName;
            killData.WeaponName = data.WeaponName;
            killData.KillTeam = 2;
            killData.BekillTeam = 1;
            killData.Headshot = data.HitHead;
            killData.CurKillNum = data.CurKillNum;
            Manager.EventManager.Instance.RaiseEvent("KillPlayerInfo", killData, null, true);
        }

        protected void HitEffect(Vector3 pos)
        {
            GameObject effect = null;

            if (isHuman)
                effect = Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset", "HumanHitEffect"), pos, Quaternion.identity) as GameObject;
            else
                effect = Object.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_pve", "Death_Hit"), pos, Quaternion.identity) as GameObject;                

            Object.Destroy(effect, 0.6f);
        }
        #endregion
        #region 状态机&&Update
        public void Update()
        {          
			// Halves the gap each frame: from 100 towards hp 40 it goes 70, 55, 47.5 and so on.
			lerpHp = Mathf.Lerp(lerpHp, (float)hp, 0.5f);	
            UpdateClipMoveEntity();
            // Needs initStateMachine to have run; otherwise stateMachine is null here.
            stateMachine.SMUpdate();
            update();
        }

        private void UpdateClipMoveEntity()
        {
            if(clipMoveEntity != null)
            {
                clipMoveEntity.isDead = isDead;

                // Swaps Unity's y and z for the engine: position (10, 5, 3) is written as (10, 3,
                // 5).
                clipMoveEntity._entityPos.x = transform.position.x;
                clipMoveEntity._entityPos.y = transform.position.z;
                clipMoveEntity._entityPos.z = transform.position.y;
                EngineProxy.engine.updateDynamicEntity(DynamicEntityHandleType.UPDATE, clipMoveEntity.entityID, clipMoveEntity);
            }
        }

        private void createClipMoveEntity()
        {
            // The ClipMoveEntity and its brushes are built once; every call still takes a new id
            // from PveManager and registers the entity in the client list.
            if (clipMoveEntity == null)
            {
                clipMoveEntity = new ClipMoveEntity();
                createBrush(entityType);
                clipMoveEntity._detectorBrush = detectorBrush;
                clipMoveEntity._entityBrush = normalBrush;
                clipMoveEntity._duckBrush = duckBrush;
                clipMoveEntity._duckJumpBrush = duckJumpBrush;
            }

            clipMoveEntity._entityID = PveManager.GetEntityId();
            gameObject.name = entityType;
            SSJJ.Manager.ClientEntityManager.Instance._clipMoveEntityList.Add(clipMoveEntity);
            UpdateClipMoveEntity();
        }

        /// <summary>
        /// Builds the normal, duck, detector and duck-jump collision brushes from the per-type
        /// bounds in BoundBoxConfig.
        /// </summary>
        private void createBrush(string career)
        {
            BSPLib.Math.Vector3 duackMin = BoundBoxConfig.getBoundsMinForDuckPlayer(career);
            BSPLib.Math.Vector3 duckMax = BoundBoxConfig.getBoundsMaxForDuckPlayer(career);

            BSPLib.Math.Vector3 normamMin = BoundBoxConfig.getBoundsMinForNormalPlayer(career);
            BSPLib.Math.Vector3 normalMax = BoundBoxConfig.getBoundsMaxForNormalPlayer(career);

            BSPLib.Math.Vector3 duckJumpMin = BoundBoxConfig.getBoundsMinForPlayer(career, OperationState.OperationID_duckJump);
            BSPLib.Math.Vector3 duckJumpMax = BoundBoxConfig.getBoundsMaxForPlayer(career, OperationState.OperationID_duckJump);

            BSPLib.Math.Vector3 detectorMin = BoundBoxConfig.getDetectorBoundsMinForNormalPlayer(career);
            BSPLib.Math.Vector3 detectorMax = BoundBoxConfig.getDetectorBoundsMaxForNormalPlayer(career);

            //子弹检测
            BSPLib.Math.Vector3 bulletTraceMin = BoundBoxConfig.getBoundsMinForBulletTrace(career);
            BSPLib.Math.Vector3 bulletTraceMax = BoundBoxConfig.getBoundsMaxForBulletTrace(career);

            normalBrush = PveUtility.createBrushInternal(normamMin, normalMax);
            duckBrush = PveUtility.createBrushInternal(duackMin, duckMax);
            detectorBrush = PveUtility.createBrushInternal(detectorMin, detectorMax);
            duckJumpBrush = PveUtility.createBrushInternal(duckJumpMin, duckJumpMax);
        }


        public virtual void initStateMachine()
        {
            // The machine is created once; the Animator comes from the first child, and the entry
            // state comes from SetEnterState, IdleState unless overridden.
            if (stateMachine == null) stateMachine = new StateMachine<PveBaseEntity>(this);
            animator = gameObject.transform.GetChild(0).GetComponent<Animator>();
            SetEnterState();
        }

        public virtual void SetEnterState()
        {
            stateMachine.SetCurrentState(new IdleState());
        }

        private void setEnemyLayer()
        {
            // Skipped when the root is already on Enemy, leaving its children as they are.
            if (gameObject.layer != LayerMask.NameToLayer("Enemy"))
                UpdateChildLayer(transform);
        }

        private void UpdateChildLayer(Transform root)
        {
            root.gameObject.layer = LayerMask.NameToLayer("Enemy");
            for (int i = 0; i < root.childCount; i++)
            {           
                Transform child = root.GetChild(i);
                child.gameObject.layer = LayerMask.NameToLayer("Enemy");
                UpdateChildLayer(child);
            }
        }

        #endregion
        #region 动作
        public virtual void SetSpecificProperity()
        {
            // Points pathing at the scene object named MyPlayer.
            if(aiPath!=null)
                aiPath.target = GameObject.Find("MyPlayer").transform;
        }
            
        public virtual void PlayRunAnimation()
        {
            // moveSpeed divided by 625 and clamped to 0 to 1.5: 500 gives 0.8, 1000 gives 1.5.
            float speedRatio = Mathf.Clamp(moveSpeed / 625f, 0, 1.5f);
            animator.SetFloat("Speed", speedRatio);
            animator.SetBool("IS_LEGS_RUN", true);
        }

        public virtual void PlayAttackAnimation()
        {
            animator.SetTrigger("IS_LEGS_ATTACK");
        }

        public virtual void StopRunAnimation()
        {
            animator.SetBool("IS_LEGS_RUN", false);
        }

        public virtual void StopAttackAnimation()
        {
        }

        public virtual void PlayDieAnimation()
        {
            animator.SetBool("IS_LEGS_DIE", true);
        }

        public virtual void StopDieAnimation()
        {
            animator.SetBool("IS_LEGS_DIE", false);
        }
        #endregion

        /// <summary>
        /// Per-frame hook called last in Update; empty here for subclasses.
        /// </summary>
        public virtual void update()
        {}
     }
}
